using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace SyslogEventsBrowser.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode, CompilerGenerated]
	internal class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(Resources.resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("SyslogEventsBrowser.Properties.Resources", typeof(Resources).Assembly);
					Resources.resourceMan = resourceManager;
				}
				return Resources.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return Resources.resourceCulture;
			}
			set
			{
				Resources.resourceCulture = value;
			}
		}

		internal static string AuditBackupEvents
		{
			get
			{
				return Resources.ResourceManager.GetString("AuditBackupEvents", Resources.resourceCulture);
			}
		}

		internal static string AuditBackupEventsEx
		{
			get
			{
				return Resources.ResourceManager.GetString("AuditBackupEventsEx", Resources.resourceCulture);
			}
		}

		internal static string AuditClearEvents
		{
			get
			{
				return Resources.ResourceManager.GetString("AuditClearEvents", Resources.resourceCulture);
			}
		}

		internal static string AuditCreateQuery
		{
			get
			{
				return Resources.ResourceManager.GetString("AuditCreateQuery", Resources.resourceCulture);
			}
		}

		internal static string AuditDeleteQuery
		{
			get
			{
				return Resources.ResourceManager.GetString("AuditDeleteQuery", Resources.resourceCulture);
			}
		}

		internal static string AuditLocationChangedLog
		{
			get
			{
				return Resources.ResourceManager.GetString("AuditLocationChangedLog", Resources.resourceCulture);
			}
		}

		internal static string AuditLocationChangedQuery
		{
			get
			{
				return Resources.ResourceManager.GetString("AuditLocationChangedQuery", Resources.resourceCulture);
			}
		}

		internal static string AuditRenameQuery
		{
			get
			{
				return Resources.ResourceManager.GetString("AuditRenameQuery", Resources.resourceCulture);
			}
		}

		internal static string AuditType
		{
			get
			{
				return Resources.ResourceManager.GetString("AuditType", Resources.resourceCulture);
			}
		}

		internal static string AuditUpdateQuery
		{
			get
			{
				return Resources.ResourceManager.GetString("AuditUpdateQuery", Resources.resourceCulture);
			}
		}

		internal static string BackupDatabase
		{
			get
			{
				return Resources.ResourceManager.GetString("BackupDatabase", Resources.resourceCulture);
			}
		}

		internal static string ConfirmClearAllEvents
		{
			get
			{
				return Resources.ResourceManager.GetString("ConfirmClearAllEvents", Resources.resourceCulture);
			}
		}

		internal static string DatabaseConnectionFailed
		{
			get
			{
				return Resources.ResourceManager.GetString("DatabaseConnectionFailed", Resources.resourceCulture);
			}
		}

		internal static string DatabaseInfo
		{
			get
			{
				return Resources.ResourceManager.GetString("DatabaseInfo", Resources.resourceCulture);
			}
		}

		internal static string DatabaseInfoSimple
		{
			get
			{
				return Resources.ResourceManager.GetString("DatabaseInfoSimple", Resources.resourceCulture);
			}
		}

		internal static string DatabaseNotConfigured
		{
			get
			{
				return Resources.ResourceManager.GetString("DatabaseNotConfigured", Resources.resourceCulture);
			}
		}

		internal static string Date
		{
			get
			{
				return Resources.ResourceManager.GetString("Date", Resources.resourceCulture);
			}
		}

		internal static string DeleteFilterConfirmation
		{
			get
			{
				return Resources.ResourceManager.GetString("DeleteFilterConfirmation", Resources.resourceCulture);
			}
		}

		internal static Bitmap EventLog32
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("EventLog32", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		internal static Bitmap EventLogFilter32
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject("EventLogFilter32", Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		internal static string events
		{
			get
			{
				return Resources.ResourceManager.GetString("events", Resources.resourceCulture);
			}
		}

		internal static string Facility
		{
			get
			{
				return Resources.ResourceManager.GetString("Facility", Resources.resourceCulture);
			}
		}

		internal static string Filter
		{
			get
			{
				return Resources.ResourceManager.GetString("Filter", Resources.resourceCulture);
			}
		}

		internal static string FindResults
		{
			get
			{
				return Resources.ResourceManager.GetString("FindResults", Resources.resourceCulture);
			}
		}

		internal static string HeaderText
		{
			get
			{
				return Resources.ResourceManager.GetString("HeaderText", Resources.resourceCulture);
			}
		}

		internal static string InternalEventId
		{
			get
			{
				return Resources.ResourceManager.GetString("InternalEventId", Resources.resourceCulture);
			}
		}

		internal static string InWorkHours
		{
			get
			{
				return Resources.ResourceManager.GetString("InWorkHours", Resources.resourceCulture);
			}
		}

		internal static string Message
		{
			get
			{
				return Resources.ResourceManager.GetString("Message", Resources.resourceCulture);
			}
		}

		internal static string MessageOriginDetails
		{
			get
			{
				return Resources.ResourceManager.GetString("MessageOriginDetails", Resources.resourceCulture);
			}
		}

		internal static string NA
		{
			get
			{
				return Resources.ResourceManager.GetString("NA", Resources.resourceCulture);
			}
		}

		internal static string NameMustBeUnique
		{
			get
			{
				return Resources.ResourceManager.GetString("NameMustBeUnique", Resources.resourceCulture);
			}
		}

		internal static string NotEnoughRights
		{
			get
			{
				return Resources.ResourceManager.GetString("NotEnoughRights", Resources.resourceCulture);
			}
		}

		internal static string RawMessage
		{
			get
			{
				return Resources.ResourceManager.GetString("RawMessage", Resources.resourceCulture);
			}
		}

		internal static string RuleName
		{
			get
			{
				return Resources.ResourceManager.GetString("RuleName", Resources.resourceCulture);
			}
		}

		internal static string Severity
		{
			get
			{
				return Resources.ResourceManager.GetString("Severity", Resources.resourceCulture);
			}
		}

		internal static string SourceComputer
		{
			get
			{
				return Resources.ResourceManager.GetString("SourceComputer", Resources.resourceCulture);
			}
		}

		internal static string SourcePid
		{
			get
			{
				return Resources.ResourceManager.GetString("SourcePid", Resources.resourceCulture);
			}
		}

		internal static string SourceProcess
		{
			get
			{
				return Resources.ResourceManager.GetString("SourceProcess", Resources.resourceCulture);
			}
		}

		internal static string StatusBarText
		{
			get
			{
				return Resources.ResourceManager.GetString("StatusBarText", Resources.resourceCulture);
			}
		}

		internal static string StatusBarTextNoEvt
		{
			get
			{
				return Resources.ResourceManager.GetString("StatusBarTextNoEvt", Resources.resourceCulture);
			}
		}

		internal static string SwitchToBackupDatabase
		{
			get
			{
				return Resources.ResourceManager.GetString("SwitchToBackupDatabase", Resources.resourceCulture);
			}
		}

		internal static string SwitchToMainDatabase
		{
			get
			{
				return Resources.ResourceManager.GetString("SwitchToMainDatabase", Resources.resourceCulture);
			}
		}

		internal static string Time
		{
			get
			{
				return Resources.ResourceManager.GetString("Time", Resources.resourceCulture);
			}
		}

		internal static string Type
		{
			get
			{
				return Resources.ResourceManager.GetString("Type", Resources.resourceCulture);
			}
		}

		internal static string Username
		{
			get
			{
				return Resources.ResourceManager.GetString("Username", Resources.resourceCulture);
			}
		}

		internal Resources()
		{
		}
	}
}
