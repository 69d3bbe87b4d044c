/// <summary>
/// Shared constants for the collector: a batch size of events per turn, a scan-state tag with line
/// indices and time markers, status codes, a message separator, and XML tag prefixes for alerts and
/// monitors.
/// </summary>
public class Constants
{
    public const uint NUMBER_OF_COLLECTED_EVENTS_PER_TURN = 1000;
    public const string SCAN_STATE_TAG = "SCAN_STATE";
    public const uint DEFAULT_LAST_SCANNED_EVENT_TIME = 0;
    /// <summary>
    /// Set to uint.MaxValue, so it stays distinct from DEFAULT_LAST_SCANNED_EVENT_TIME, which is 0.
    /// </summary>
    public const uint NO_LAST_SCANNED_EVENT_TIME = 0xFFFFFFFF;
    /// <summary>
    /// The four line indices run from 0 to 3, so each names a different line.
    /// </summary>
    public const ulong LAST_SCANNED_EVENT_TIME_LINE = 0;
    public const ulong LAST_SCANNED_EVENT_IDX_LINE = 1;
    public const ulong TOTAL_EVENTS_NO_LINE = 2;
    public const ulong IGNORED_EVENTS_NO_LINE = 3;
    public const ulong ARCHIVE_ALL_SCAN_PENDING = 1;
    public const ulong PROCESSING_DONE = 2;
    public const ulong EXTRACTOR_FAILED = 0x80004005;
    /// <summary>
    /// Three characters: '@', '~' and a newline.
    /// </summary>
    public const string MESSAGE_SEPARATOR = "@~\n"; 
    public const string ALERT_START_TAG = "<alert";
    public const string MONITOR_START_TAG = "<monitor";
    public const string ALERT_EMAIL_TAG = "<alert type=\"email\">";
    public const string ALERT_SMS_TAG = "<alert type=\"sms\">";
    public const string ALERT_NET_TAG = "<alert type=\"network\">";
}
