/*
 * Holds shared compile-time constants: a sentinel for unassigned values, the two characters that
 * open and close an extended tag, a SELECT statement template, event and tag table names, and
 * upper-case field names grouped by the kind of event they describe. Because these are const, each
 * value is copied into every assembly that reads it, so changing one means rebuilding those
 * callers.
 */
namespace RuleEvaluation.Helpers
{
  public class Constants
  {
    #region Constants

    /// <summary>
    /// Sentinel meaning no value has been set; because it is negative, it cannot clash with a count
    /// or index that starts at zero.
    /// </summary>
    public const int ValueNotAssigned = -1;

    /// <summary>
    /// Opens an extended tag and pairs with EndingCharExtendedTagSeparator, which closes it.
    /// </summary>
    public const char StartingCharExtendedTagSeparator = '@';

    public const char EndingCharExtendedTagSeparator = '~';

    /// <summary>
    /// Fill {0} with string.Format and a table name: string.Format(SelectAllStatementFormat,
    /// WindowsEventsTableName) yields SELECT * FROM events. The name goes in unquoted, so it must
    /// be a plain identifier.
    /// </summary>
    public const string SelectAllStatementFormat = "SELECT * FROM {0}";

    /// <summary>
    /// Table names meant for SelectAllStatementFormat; extended tags for Windows events and extra
    /// W3C fields are kept in their own tables.
    /// </summary>
    public const string WindowsEventsTableName = "events";

    public const string SnmpTrapsEventsTableName = "snmp_traps";

    public const string SqlServerAuditEventsTableName = "sql_server_audit";

    public const string SyslogEventsTableName = "syslog_messages";

    public const string WindowsExtendedTagsTableName = "tags";

    public const string W3CEventsTableName = "w3celf_entries";

    public const string W3CExtendedTagsTableName = "w3celf_extra_fields";


    /// <summary>
    /// Every field name below is upper-case except WindowsExtraFieldName, so a case-sensitive
    /// comparison against them needs matching input.
    /// </summary>
    public const string EventIDFieldName = "EVENTID";

    public const string TypeFieldName = "TYPE";

    public const string ComputerFieldName = "COMPUTER";

    public const string EventDateFieldName = "EVENT_DATE";

    public const string EventTimeFieldName = "EVENT_TIME";

    public const string CategoryFieldName = "CATEGORY";

    public const string SourceFieldName = "SOURCE";

    public const string UserNameFieldName = "USERNAME";

    public const string LogNameFieldName = "LOG_NAME";

    public const string InWorkHoursFieldName = "IN_WORK_HOURS";

    public const string ExtendedTagsFieldName = "EXT_TAGS";

    public const string RelativeExtendedTagsFieldName = "REL_EXT_TAGS";

    public const string WindowsExtraFieldName = "Field";

    public const string CIPFieldName = "C-IP";

    public const string SPortFieldName = "S-PORT";

    public const string CsUserNameFieldName = "CS-USERNAME";

    public const string CsMethodFieldName = "CS-METHOD";

    public const string CsUriStemFieldName = "CS-URI-STEM";

    public const string CsUriQueryFieldName = "CS-URI-QUERY";

    public const string ScStatusFieldName = "SC-STATUS";

    public const string CsUserAgentFieldName = "CS(USER-AGENT)";

    public const string FileNameFieldName = "FILE_NAME";

    public const string ExtraFieldsFieldName = "EXTRA_FIELDS";


    /// <summary>
    /// SNMP trap fields.
    /// </summary>
    public const string TrapOidFieldName = "TRAP_OID";

    public const string SourceComputerFieldName = "SOURCE_COMPUTER";

    public const string CommunityStringFieldName = "COMMUNITY_STRING";

    public const string SnmpVersionFieldName = "SNMP_VERSION";


    public const string TrapDataFieldName = "TRAP_DATA";


    /// <summary>
    /// Syslog message fields.
    /// </summary>
    public const string MessageFieldName = "MESSAGE";

    public const string FacilityFieldName = "FACILITY";

    public const string SeverityFieldName = "SEVERITY";

    public const string SourcePidFieldName = "SOURCE_PID";

    public const string SourceProcessFieldName = "SOURCE_PROCESS";

    public const string RawMessageFieldName = "RAW_MESSAGE";


    /// <summary>
    /// SQL Server audit fields.
    /// </summary>
    public const string IDFieldName = "ID";

    public const string DateFieldName = "DATE";

    public const string TimeFieldName = "TIME";

    public const string ServerFieldName = "SERVER";

    public const string EventClassFieldName = "EVENT_CLASS";

    public const string TextDataFieldName = "TEXT_DATA";

    public const string ApplicationNameFieldName = "APPLICATION_NAME";

    public const string NTUserNameFieldName = "NT_USER_NAME";

    public const string LoginNameFieldName = "LOGIN_NAME";

    public const string ClientPidFieldName = "CLIENT_PID";

    public const string SpidFieldName = "SPID";

    public const string StartTimeFieldName = "START_TIME";

    public const string DurationFieldName = "DURATION";

    public const string DatabaseIDFieldName = "DATABASE_ID";

    public const string DatabaseNameFieldName = "DATABASE_NAME";

    public const string TransactionIDFieldName = "TRANSACTION_ID";

    public const string ErrorFieldName = "ERROR";

    #endregion
  }
}
