/// <summary>
/// Serializable record of a machine name and a hashtable that the constructor creates empty.
/// </summary>
[System.Serializable]
public class ScanState
{
    public ScanState()
    {
        LastScannedEventOnLog = new System.Collections.Hashtable();
    }

    public string MachineName;

    public System.Collections.Hashtable LastScannedEventOnLog;
};
