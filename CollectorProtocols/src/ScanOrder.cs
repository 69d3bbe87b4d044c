/// <summary>
/// Mutable settings for one scan of a machine: which logs, how many events to collect (default
/// 1000), whether to resume from the last collected event, delete or archive events, and a
/// notification text and level for scan start. The constructor sets these defaults, while
/// MachineName, MachineIP and JobIDs stay null and ArchiveAll stays false.
/// </summary>
public class ScanOrder
{
    public ScanOrder()
    {
        NumberOfEventsToCollect = DEFAULT_EVENTS_NUMBER_TO_COLLECT;
        ResumeFromTheLastCollectedEvent = true;
        ScanLogs = null;
        DeleteEventAfterCollection = false;
        OnStartScanningNotification = "";
        OnStartScanningNotificationLevel = 0;
        ArchiveToFiles = false;
        RealtimeScanRequired = false;
    }

    public string MachineName;

    public const ulong DEFAULT_EVENTS_NUMBER_TO_COLLECT = 1000;

    public System.Collections.ArrayList ScanLogs;
    public System.Collections.ArrayList JobIDs;
    public ulong NumberOfEventsToCollect;
    public bool ResumeFromTheLastCollectedEvent;
    public bool DeleteEventAfterCollection;
    public bool ArchiveAll;
    public bool RealtimeScanRequired;
    public string OnStartScanningNotification;
    public int OnStartScanningNotificationLevel;
    public bool ArchiveToFiles;
    public string MachineIP;
};
