namespace OracleEventsBrowser.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("OracleEventsBrowser.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Action {
            get {
                return ResourceManager.GetString("Action", resourceCulture);
            }
        }

        internal static string ActionName {
            get {
                return ResourceManager.GetString("ActionName", resourceCulture);
            }
        }

        internal static string AdminOption {
            get {
                return ResourceManager.GetString("AdminOption", resourceCulture);
            }
        }

        internal static string ApplicationName {
            get {
                return ResourceManager.GetString("ApplicationName", resourceCulture);
            }
        }

        internal static string AuditBackupEvents {
            get {
                return ResourceManager.GetString("AuditBackupEvents", resourceCulture);
            }
        }

        internal static string AuditBackupEventsEx {
            get {
                return ResourceManager.GetString("AuditBackupEventsEx", resourceCulture);
            }
        }

        internal static string AuditClearEvents {
            get {
                return ResourceManager.GetString("AuditClearEvents", resourceCulture);
            }
        }

        internal static string AuditCreateQuery {
            get {
                return ResourceManager.GetString("AuditCreateQuery", resourceCulture);
            }
        }

        internal static string AuditDeleteQuery {
            get {
                return ResourceManager.GetString("AuditDeleteQuery", resourceCulture);
            }
        }

        internal static string AuditExportQuery {
            get {
                return ResourceManager.GetString("AuditExportQuery", resourceCulture);
            }
        }

        internal static string AuditID {
            get {
                return ResourceManager.GetString("AuditID", resourceCulture);
            }
        }

        internal static string AuditLocationChangedLog {
            get {
                return ResourceManager.GetString("AuditLocationChangedLog", resourceCulture);
            }
        }

        internal static string AuditLocationChangedQuery {
            get {
                return ResourceManager.GetString("AuditLocationChangedQuery", resourceCulture);
            }
        }

        internal static string AuditOption {
            get {
                return ResourceManager.GetString("AuditOption", resourceCulture);
            }
        }

        internal static string AuditRenameQuery {
            get {
                return ResourceManager.GetString("AuditRenameQuery", resourceCulture);
            }
        }

        internal static string AuditType {
            get {
                return ResourceManager.GetString("AuditType", resourceCulture);
            }
        }

        internal static string AuditUpdateQuery {
            get {
                return ResourceManager.GetString("AuditUpdateQuery", resourceCulture);
            }
        }

        internal static string AuthPrivileges {
            get {
                return ResourceManager.GetString("AuthPrivileges", resourceCulture);
            }
        }

        internal static string Client_ID {
            get {
                return ResourceManager.GetString("Client_ID", resourceCulture);
            }
        }

        internal static string ClientPID {
            get {
                return ResourceManager.GetString("ClientPID", resourceCulture);
            }
        }

        internal static string CommentText {
            get {
                return ResourceManager.GetString("CommentText", resourceCulture);
            }
        }

        internal static string CommunityString {
            get {
                return ResourceManager.GetString("CommunityString", resourceCulture);
            }
        }

        internal static string ConfirmClearAllEvents {
            get {
                return ResourceManager.GetString("ConfirmClearAllEvents", resourceCulture);
            }
        }

        internal static string DatabaseConnectionFailed {
            get {
                return ResourceManager.GetString("DatabaseConnectionFailed", resourceCulture);
            }
        }

        internal static string DatabaseID {
            get {
                return ResourceManager.GetString("DatabaseID", resourceCulture);
            }
        }

        internal static string DatabaseInfo {
            get {
                return ResourceManager.GetString("DatabaseInfo", resourceCulture);
            }
        }

        internal static string DatabaseInfoSimple {
            get {
                return ResourceManager.GetString("DatabaseInfoSimple", resourceCulture);
            }
        }

        internal static string DatabaseName {
            get {
                return ResourceManager.GetString("DatabaseName", resourceCulture);
            }
        }

        internal static string DatabaseNotConfigured {
            get {
                return ResourceManager.GetString("DatabaseNotConfigured", resourceCulture);
            }
        }

        internal static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }

        internal static string DBID {
            get {
                return ResourceManager.GetString("DBID", resourceCulture);
            }
        }

        internal static string DeleteFilterConfirmation {
            get {
                return ResourceManager.GetString("DeleteFilterConfirmation", resourceCulture);
            }
        }

        internal static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }

        internal static string EContext_ID {
            get {
                return ResourceManager.GetString("EContext_ID", resourceCulture);
            }
        }

        internal static string EntryID {
            get {
                return ResourceManager.GetString("EntryID", resourceCulture);
            }
        }

        internal static string ErrorCode {
            get {
                return ResourceManager.GetString("ErrorCode", resourceCulture);
            }
        }

        internal static string EsmInstanceID {
            get {
                return ResourceManager.GetString("EsmInstanceID", resourceCulture);
            }
        }

        internal static string EventClass {
            get {
                return ResourceManager.GetString("EventClass", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap EventLog32 {
            get {
                object obj = ResourceManager.GetObject("EventLog32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap EventLogFilter32 {
            get {
                object obj = ResourceManager.GetObject("EventLogFilter32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string EventOriginDetails {
            get {
                return ResourceManager.GetString("EventOriginDetails", resourceCulture);
            }
        }

        internal static string ExtendedTimeStamp {
            get {
                return ResourceManager.GetString("ExtendedTimeStamp", resourceCulture);
            }
        }

        internal static string ExtFields {
            get {
                return ResourceManager.GetString("ExtFields", resourceCulture);
            }
        }

        internal static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }

        internal static string FindResults {
            get {
                return ResourceManager.GetString("FindResults", resourceCulture);
            }
        }

        internal static string GlobalUID {
            get {
                return ResourceManager.GetString("GlobalUID", resourceCulture);
            }
        }

        internal static string Grantee {
            get {
                return ResourceManager.GetString("Grantee", resourceCulture);
            }
        }

        internal static string HeaderText {
            get {
                return ResourceManager.GetString("HeaderText", resourceCulture);
            }
        }

        internal static string InstanceNo {
            get {
                return ResourceManager.GetString("InstanceNo", resourceCulture);
            }
        }

        internal static string InternalEventID {
            get {
                return ResourceManager.GetString("InternalEventID", resourceCulture);
            }
        }

        internal static string InWorkHours {
            get {
                return ResourceManager.GetString("InWorkHours", resourceCulture);
            }
        }

        internal static string LoginName {
            get {
                return ResourceManager.GetString("LoginName", resourceCulture);
            }
        }

        internal static string LogoffDLock {
            get {
                return ResourceManager.GetString("LogoffDLock", resourceCulture);
            }
        }

        internal static string LogoffLRead {
            get {
                return ResourceManager.GetString("LogoffLRead", resourceCulture);
            }
        }

        internal static string LogoffLWrite {
            get {
                return ResourceManager.GetString("LogoffLWrite", resourceCulture);
            }
        }

        internal static string LogoffPRead {
            get {
                return ResourceManager.GetString("LogoffPRead", resourceCulture);
            }
        }

        internal static string LogoffTime {
            get {
                return ResourceManager.GetString("LogoffTime", resourceCulture);
            }
        }

        internal static string NA {
            get {
                return ResourceManager.GetString("NA", resourceCulture);
            }
        }

        internal static string NameMustBeUnique {
            get {
                return ResourceManager.GetString("NameMustBeUnique", resourceCulture);
            }
        }

        internal static string NewName {
            get {
                return ResourceManager.GetString("NewName", resourceCulture);
            }
        }

        internal static string NewOwner {
            get {
                return ResourceManager.GetString("NewOwner", resourceCulture);
            }
        }

        internal static string NotEnoughRights {
            get {
                return ResourceManager.GetString("NotEnoughRights", resourceCulture);
            }
        }

        internal static string NtUserName {
            get {
                return ResourceManager.GetString("NtUserName", resourceCulture);
            }
        }

        internal static string ObjCreator {
            get {
                return ResourceManager.GetString("ObjCreator", resourceCulture);
            }
        }

        internal static string ObjEditionName {
            get {
                return ResourceManager.GetString("ObjEditionName", resourceCulture);
            }
        }

        internal static string ObjLabel {
            get {
                return ResourceManager.GetString("ObjLabel", resourceCulture);
            }
        }

        internal static string ObjName {
            get {
                return ResourceManager.GetString("ObjName", resourceCulture);
            }
        }

        internal static string ObjPrivilege {
            get {
                return ResourceManager.GetString("ObjPrivilege", resourceCulture);
            }
        }

        internal static string OSProcess {
            get {
                return ResourceManager.GetString("OSProcess", resourceCulture);
            }
        }

        internal static string OSUserName {
            get {
                return ResourceManager.GetString("OSUserName", resourceCulture);
            }
        }

        internal static string Owner {
            get {
                return ResourceManager.GetString("Owner", resourceCulture);
            }
        }

        internal static string PCAlertLevel {
            get {
                return ResourceManager.GetString("PCAlertLevel", resourceCulture);
            }
        }

        internal static string PrivUsed {
            get {
                return ResourceManager.GetString("PrivUsed", resourceCulture);
            }
        }

        internal static string ProxySID {
            get {
                return ResourceManager.GetString("ProxySID", resourceCulture);
            }
        }

        internal static string ReturnCode {
            get {
                return ResourceManager.GetString("ReturnCode", resourceCulture);
            }
        }

        internal static string RuleName {
            get {
                return ResourceManager.GetString("RuleName", resourceCulture);
            }
        }

        internal static string SCN {
            get {
                return ResourceManager.GetString("SCN", resourceCulture);
            }
        }

        internal static string Server {
            get {
                return ResourceManager.GetString("Server", resourceCulture);
            }
        }

        internal static string SESActions {
            get {
                return ResourceManager.GetString("SESActions", resourceCulture);
            }
        }

        internal static string SESLabel {
            get {
                return ResourceManager.GetString("SESLabel", resourceCulture);
            }
        }

        internal static string SessionCPU {
            get {
                return ResourceManager.GetString("SessionCPU", resourceCulture);
            }
        }

        internal static string SessionID {
            get {
                return ResourceManager.GetString("SessionID", resourceCulture);
            }
        }

        internal static string SESTID {
            get {
                return ResourceManager.GetString("SESTID", resourceCulture);
            }
        }

        internal static string Severity {
            get {
                return ResourceManager.GetString("Severity", resourceCulture);
            }
        }

        internal static string SNMPVersion {
            get {
                return ResourceManager.GetString("SNMPVersion", resourceCulture);
            }
        }

        internal static string SourceComputer {
            get {
                return ResourceManager.GetString("SourceComputer", resourceCulture);
            }
        }

        internal static string Spare1 {
            get {
                return ResourceManager.GetString("Spare1", resourceCulture);
            }
        }

        internal static string Spare2 {
            get {
                return ResourceManager.GetString("Spare2", resourceCulture);
            }
        }

        internal static string SPID {
            get {
                return ResourceManager.GetString("SPID", resourceCulture);
            }
        }

        internal static string SqlBind {
            get {
                return ResourceManager.GetString("SqlBind", resourceCulture);
            }
        }

        internal static string SqlText {
            get {
                return ResourceManager.GetString("SqlText", resourceCulture);
            }
        }

        internal static string StartTime {
            get {
                return ResourceManager.GetString("StartTime", resourceCulture);
            }
        }

        internal static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }

        internal static string StatementID {
            get {
                return ResourceManager.GetString("StatementID", resourceCulture);
            }
        }

        internal static string StatusBarText {
            get {
                return ResourceManager.GetString("StatusBarText", resourceCulture);
            }
        }

        internal static string StatusBarTextNoEvt {
            get {
                return ResourceManager.GetString("StatusBarTextNoEvt", resourceCulture);
            }
        }

        internal static string SysPrivilege {
            get {
                return ResourceManager.GetString("SysPrivilege", resourceCulture);
            }
        }

        internal static string Terminal {
            get {
                return ResourceManager.GetString("Terminal", resourceCulture);
            }
        }

        internal static string TextData {
            get {
                return ResourceManager.GetString("TextData", resourceCulture);
            }
        }

        internal static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }

        internal static string TimeStamp {
            get {
                return ResourceManager.GetString("TimeStamp", resourceCulture);
            }
        }

        internal static string TransactionId {
            get {
                return ResourceManager.GetString("TransactionId", resourceCulture);
            }
        }

        internal static string TrapOID {
            get {
                return ResourceManager.GetString("TrapOID", resourceCulture);
            }
        }

        internal static string TypeGeneric {
            get {
                return ResourceManager.GetString("TypeGeneric", resourceCulture);
            }
        }

        internal static string TypeSpecific {
            get {
                return ResourceManager.GetString("TypeSpecific", resourceCulture);
            }
        }

        internal static string UserGUID {
            get {
                return ResourceManager.GetString("UserGUID", resourceCulture);
            }
        }

        internal static string UserHost {
            get {
                return ResourceManager.GetString("UserHost", resourceCulture);
            }
        }

        internal static string UserID {
            get {
                return ResourceManager.GetString("UserID", resourceCulture);
            }
        }

        internal static string UserName {
            get {
                return ResourceManager.GetString("UserName", resourceCulture);
            }
        }

        internal static string XID {
            get {
                return ResourceManager.GetString("XID", resourceCulture);
            }
        }
    }
}
