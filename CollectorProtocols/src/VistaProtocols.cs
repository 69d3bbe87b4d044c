/// <summary>
/// Holds two command-name strings, one for reading settings and scanning, one for stopping a scan.
/// </summary>
public class VistaProtocols
{
    public VistaProtocols()
    {
    }

    public const string READ_SETTINGS_AND_SCAN = "ReadSettingsAndScan";

    public const string STOP_SCAN = "StopScan";
};
