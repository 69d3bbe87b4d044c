/// <summary>
/// Serializable pair of last event ID and timestamp; the ID starts at -1, the timestamp at 0.
/// </summary>
[System.Serializable]
public class StateDetails
{
    public StateDetails()
    {
        LastEventID = -1;
    }
    public long LastEventID;

    public long LastEventTimeStamp;
};
