/*
 * Runs a database change for a main database and its backup on a background worker, in a dialog
 * that shows each step in a tree and a progress bar. The worker stops the service, waits for or
 * kills a lingering process, checks the SQL Server version, then for each database checks, creates
 * or updates it through DbMaintenancePlugin, saves settings on the owning form's thread and
 * restarts the service. Each step sends a StatusNotification through ReportProgress, and the UI
 * thread turns it into a tree node under a main or backup root. Dialogs needed mid-run are
 * marshalled to the UI thread with Invoke, and the public DoWork repeats the main-then-backup
 * change synchronously without the service, version and settings steps.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;
using System.ServiceProcess;
using System.Diagnostics;

using DbMaintenanceDataProtocols;

namespace ConfigDatabase
{
	public partial class DChangeDatabase : Form
	{
		/// <summary>
		/// Connection request for the main database; the worker receives this same object, so
		/// appending the backup suffix there also renames this field, and later CreateDatabase,
		/// UpdateDatabase and audit calls that read it then see the backup name.
		/// </summary>
		private CheckDatabase checkDatabase;
		private bool result;
		/// <summary>
		/// Owning form: settings are saved through its Invoke, and when it is non-null the
		/// completion handler shows extra messages and closes this dialog.
		/// </summary>
		private DDatabaseMaintenance dbMaintenance;
		/// <summary>
		/// Root tree nodes for main and backup steps, created lazily by GetParentNodes on the first
		/// notification of each kind.
		/// </summary>
		private TreeNode tvnMainDatabase;
		private TreeNode tvnBackupDatabase;
		private bool isValidation;
		private SaveDbSettingsDelegate saveDbSettings;
		/// <summary>
		/// Set on the UI thread by OnSaveDbSettings and read by the worker right after the
		/// synchronous Invoke in SaveDbSettings returns.
		/// </summary>
		private bool settingsSaveFailed;
		/// <summary>
		/// Holds the choice from the most recent ChangeDatabase call that found an existing
		/// database with an invalid structure; the completion handler uses it to pick the success
		/// message.
		/// </summary>
		private bool updateStructure;

		/// <summary>
		/// Controls the service whose name is read from the branding settings, stopped before and
		/// restarted after the change.
		/// </summary>
		private ServiceController serviceEngine;
		private bool engineWasRunning;
		/// <summary>
		/// Static, so the constructor and the worker reset it to true before each run; only
		/// StopService clears it.
		/// </summary>
		private static bool ServiceStopped = true;
		#region Properties

		public bool IsValidation
		{
			get { return isValidation; }
			set { isValidation = value; }
		}
		public DChangeDatabase(CheckDatabase checkDb)
		{
			InitializeComponent();
			checkDatabase = checkDb;
			ServiceStopped = true;

			// The service name comes from the "ServiceName" branding property.
			selmcrmi.Branding appBrandingSettings = new selmcrmi.Branding();
			serviceEngine = new ServiceController(appBrandingSettings.GetProperty("ServiceName"));

			saveDbSettings = new SaveDbSettingsDelegate(OnSaveDbSettings);
		}
		internal DDatabaseMaintenance DbMaintenance
		{
			get { return dbMaintenance; }
			set { dbMaintenance = value; }
		}
		#endregion

		/// <summary>
		/// Runs on the UI thread through Invoke; returns true when the user answers Yes, which
		/// ChangeDatabase treats as permission to update the structure.
		/// </summary>
		private bool DatabaseNotValidShowWarning() 
		{
			bool notChanged = false;
			if (DialogResult.Yes == CommonUtils.MsgBox.Show(Properties.Resources.QuestionUpdateDB, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
				notChanged = true;
			return notChanged;		
		}
		/// <summary>
		/// Returns true when the user answers Yes, letting the change continue on an unsupported
		/// SQL Server version.
		/// </summary>
		private bool SqlNotSupportedShowWarning()
		{
			bool sqlSupported = false;				
			if (DialogResult.Yes == CommonUtils.MsgBox.Show(Properties.Resources.SqlNotSupported, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
				sqlSupported = true;

			return sqlSupported;
		}
		/// <summary>
		/// Always returns false after the warning, so a version check that hit an error stops the
		/// run.
		/// </summary>
		private bool SqlAuthLoginFailedShowWarning()
		{
			CommonUtils.MsgBox.Show(Properties.Resources.FailedToConnect, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}
		

		#region public Methods
		
		public bool Result
		{
			get { return result; }
			set { result = value; }
		}		

		#endregion

		/// <summary>
		/// DbConnInfo is read, changed and written back through the manager property, so the new
		/// Unicode flag is stored in DbConnsMgr rather than only on a local copy.
		/// </summary>
		private void UpdateDatabaseType(bool isBackup, bool isUnicode)
		{
			if (isBackup)
			{
				selmcrmi.DbConnections.DbConnInfo conn = selmcrmi.DbConnections.DbConnsMgr.BackupDatabaseConnection;
				conn.IsUnicode = isUnicode;
				selmcrmi.DbConnections.DbConnsMgr.BackupDatabaseConnection = conn;
			}
			else
			{
				selmcrmi.DbConnections.DbConnInfo conn = selmcrmi.DbConnections.DbConnsMgr.MainDatabaseConnection;
				conn.IsUnicode = isUnicode;
				selmcrmi.DbConnections.DbConnsMgr.MainDatabaseConnection = conn;
			}
		}
		
		#region background operations

		/// <summary>
		/// Worker thread. Order matters: the service and the lingering process must be gone before
		/// the databases change, settings are saved only after both databases succeed, and the
		/// service is restarted whether or not the change succeeded, but not when it failed to
		/// stop.
		/// </summary>
		private void backgroundWorkerChangeDatabase_DoWork(object sender, DoWorkEventArgs e)
		{
			ServiceStopped = true;
			StopService();
			if (!ServiceStopped)
			{
				e.Result = false;
			}
			else if (!WaitAndKillProcess())
			{
				backgroundWorkerChangeDatabase.ReportProgress(100, new StatusNotification(Properties.Resources.ServiceNotRestarted, StatusType.Error));
				e.Result = false;
			}
			else
			{
				backgroundWorkerChangeDatabase.ReportProgress(10, new StatusNotification(Properties.Resources.ServiceStopped, StatusType.Complete));

				if (CheckSqlVersion())
				{
					LANDETROLog.LogInfo("Change main database...");
					bool canContinue = ChangeDatabase(e.Argument as CheckDatabase, false);
					if (canContinue)
					{
						LANDETROLog.LogInfo("Change backup database...");
						CheckDatabase backupDb = (e.Argument as CheckDatabase);
						// For the backup, the same request is reused with "Bkp" appended, e.g.
						// "Crm" becomes "CrmBkp".
						backupDb.DatabaseName = backupDb.DatabaseName + "Bkp";
						bool backupOk = ChangeDatabase(backupDb, true);
						e.Result = backupOk;
					}
					else
					{
						e.Result = false;
					}
				}
				else
				{
					e.Result = false;
				}

				// Settings are saved only when both databases succeeded; a save failure then turns
				// the result false.
				if ((bool)e.Result)
				{
					settingsSaveFailed = false;
					SaveDbSettings();
					e.Result = !settingsSaveFailed;
				}

				StartService();
			}
		}
		/// <summary>
		/// Asks the user only when the version is unsupported: an error shows the connection
		/// warning and returns false, otherwise a Yes/No prompt decides.
		/// </summary>
		private bool CheckSqlVersion()
		{
			DbMaintenancePlugin.DbMaintenancePlugin plugin = new DbMaintenancePlugin.DbMaintenancePlugin();
			backgroundWorkerChangeDatabase.ReportProgress(5, new StatusNotification("Check Microsoft Sql Server version...", StatusType.Run));
			GetSqlServerVersionReturn sqlVersion = GetSqlVersion(plugin, checkDatabase, false);
			if (!sqlVersion.Supported)
			{
				bool supported = false;
				if (sqlVersion.ErrorEncountered)
					supported = (bool)Invoke(new SqlNotSuported(SqlAuthLoginFailedShowWarning));
				else if (!sqlVersion.Supported)
					supported = (bool)Invoke (new SqlNotSuported(SqlNotSupportedShowWarning));
				return supported;
			}
			return true;
		}
		/// <summary>
		/// Runs on the owning form's thread through SaveDbSettings; any exception is logged and
		/// recorded in settingsSaveFailed instead of reaching the worker.
		/// </summary>
		private void OnSaveDbSettings()
		{
			try
			{
				DbMaintenance.SaveSettings();
				SQLServerCli.Init();
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError(ex.Message);
				settingsSaveFailed = true;
			}
		}
		private void SaveDbSettings()
		{
			if (DbMaintenance != null)
			{
				DbMaintenance.Invoke (saveDbSettings);
			}
		}
		/// <summary>
		/// Checks one database, then creates it if missing, updates it if its structure is wrong,
		/// or reports the error. Returns true only on a created, valid or updated database. If the
		/// plugin returns another type, the `as` cast yields null, the next access throws, and the
		/// catch reports an error and returns false.
		/// </summary>
		private bool ChangeDatabase(MaintenanceDPBase dbCheck, bool isBackup)
		{
			bool result = false;
			try
			{
				LANDETROLog.LogInfo(">>");
				
				DbMaintenancePlugin.DbMaintenancePlugin plugin = new DbMaintenancePlugin.DbMaintenancePlugin();
				backgroundWorkerChangeDatabase.ReportProgress(10, new StatusNotification(Properties.Resources.CheckDatabaseExists, StatusType.Run, isBackup));
				//CHECK THE DATABASE
				CheckDatabaseReturn checkReturn = CheckDatabase(plugin, dbCheck, isBackup);
				// The Unicode flag is stored from the check result before any branch, and replaced
				// by the settings value when the database is then created.
				UpdateDatabaseType (isBackup, checkReturn.DatabaseType == DatabaseType.Unicode);

				// Only a warning; the change goes on even when the server is in the scan list.
				if (IsServerInScanList() && !isBackup)
				{
					backgroundWorkerChangeDatabase.ReportProgress(10, new StatusNotification(Properties.Resources.ServerInListShort, StatusType.Warning, isBackup));
				}

				//DATABASE DOESN'T EXIST
				if(!checkReturn.ErrorEncountered && !checkReturn.DatabaseExists)
				{
					backgroundWorkerChangeDatabase.ReportProgress(20, new StatusNotification(Properties.Resources.DatabaseDoesntExist, StatusType.Warning, isBackup));
					backgroundWorkerChangeDatabase.ReportProgress(30, new StatusNotification(Properties.Resources.CreatingDatabase, StatusType.Run, isBackup));					
					CreateDatabaseReturn createReturn = CreateDatabase(plugin, checkDatabase, isBackup);

					if (!createReturn.ErrorEncountered)
					{
						UpdateDatabaseType(isBackup, NSESMSettings.NSAdvancedSettings.NSDbMaintenance.O_DbMaintenance.UnicodeDatabase == "1");
						backgroundWorkerChangeDatabase.ReportProgress(40, new StatusNotification(Properties.Resources.DatabaseCreated, StatusType.Complete, isBackup));
						result = true;										
					}
					else
					{
						ReportError(createReturn.ErrorType, isBackup);
					}
				}
				//DATABASE EXIST AND THE STRUCTURE IS CHECK
				else if(!checkReturn.ErrorEncountered && checkReturn.DatabaseExists && checkReturn.StructureOk)
				{
					backgroundWorkerChangeDatabase.ReportProgress(40, new StatusNotification(Properties.Resources.DatabaseExistCorrect, StatusType.Complete, isBackup));
					result = true;										
				}
				//DATABASE EXIST AND THE STRUCTURE IS NOT VALID
				else if(!checkReturn.ErrorEncountered && checkReturn.DatabaseExists && !checkReturn.StructureOk)
				{
					// Only the main database can ask the user, and only in validation mode; the
					// backup is always updated.
					updateStructure = true;
					if (!isBackup && isValidation)
					{
						updateStructure = (bool)Invoke (new DatabaseNotValid(DatabaseNotValidShowWarning));
					}

					if (updateStructure)
					{
						backgroundWorkerChangeDatabase.ReportProgress(20, new StatusNotification(Properties.Resources.DatabaseExistsIncorrect, StatusType.Warning, isBackup));
						backgroundWorkerChangeDatabase.ReportProgress(30, new StatusNotification(Properties.Resources.UpdatingDatabase, StatusType.Run, isBackup));					
						UpdateDatabaseReturn updateReturn = UpdateDatabase(plugin, checkDatabase, isBackup);					
						if (!updateReturn.ErrorEncountered)
						{
							backgroundWorkerChangeDatabase.ReportProgress(40, new StatusNotification(Properties.Resources.DatabaseUpdated, StatusType.Complete, isBackup));
							result = true;										
						}
						else
						{
							ReportError(updateReturn.ErrorType, isBackup);
						}
					}
					else
					{
						backgroundWorkerChangeDatabase.ReportProgress(80, new StatusNotification(Properties.Resources.StuctureInvalidCanceled, StatusType.Warning));
						// A declined update fails the main database, so the backup is not touched.
						result = false;
					}	
				}
				//PROBLEM ENCOUNTERED
				else 
				{				
					ReportError(checkReturn.ErrorType, isBackup);
				}

				// Only a successful main database change is audited; the audit connection is built
				// from checkDatabase before the backup suffix is added.
				if (result && !isBackup)
				{
					EventsManagerAudit.Audit.ChangeDB(ReturnSqlConnAudit());
				}
			}
			catch (Exception ex)
			{
				backgroundWorkerChangeDatabase.ReportProgress(100, new StatusNotification(Properties.Resources.ErrorEncounter, StatusType.Error, isBackup));
				LANDETROLog.LogError(ex.Message);
			}

			LANDETROLog.LogInfo("<< {0}", result);
			return result;
		}
		/// <summary>
		/// UI thread. e.Result comes from the worker's branches; the message shown depends on
		/// validation mode, updateStructure and whether the service failed to stop.
		/// </summary>
		private void backgroundWorkerChangeDatabase_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			Result = (bool)e.Result;
			progressBar.Value = 100;
			if (IsValidation)
			{
				if(Result)
				{
					lblStatus.Text = Properties.Resources.CompletedSuccessfully;
					if (updateStructure)
					{
						CommonUtils.MsgBox.Show(this, Properties.Resources.DatabaseChangedSuccessfully, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						CommonUtils.MsgBox.Show(this, Properties.Resources.DbValid, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
				{
					lblStatus.Text = Properties.Resources.CompletedWithErrors;
				}
			}
			else
			{				
				if(Result)
				{
					lblStatus.Text = Properties.Resources.CompletedSuccessfully;
					if (dbMaintenance != null)
					{
						CommonUtils.MsgBox.Show(this, Properties.Resources.DatabaseChangedSuccessfully, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
				{
					lblStatus.Text = Properties.Resources.CompletedWithErrors;	
					if (!ServiceStopped)
					{
						CommonUtils.MsgBox.Show(this, Properties.Resources.ServiceNotStopped, MessageBoxButtons.OK, MessageBoxIcon.Stop);						
					}
					else if (dbMaintenance != null 
						&& DialogResult.Yes == CommonUtils.MsgBox.Show(this, string.Format(Properties.Resources.FailedToChangeTheDatabase, "\n\n"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
					{
						Process.Start("http://support.example/showarticle.asp?id=KBID002855");					
					}
				}
			}

			// Without an owning form the dialog stays open after the run; FormClosing blocks
			// closing only while the worker is busy.
			if (dbMaintenance != null)
			{
				Close();
			}
		}
		/// <summary>
		/// Run notifications also update the status label. Backup steps are shifted by 50 on the
		/// bar, so a backup step at 40 shows 90, and a backup error at 100 is capped at the bar's
		/// maximum.
		/// </summary>
		private void backgroundWorkerChangeDatabase_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.UserState != null)
			{
				StatusNotification notification = e.UserState as StatusNotification;
				if(notification.Type == StatusType.Run)
				{
					lblStatus.Text = notification.Message;
				}

				LANDETROLog.LogInfo((notification.IsBackupDatabase ? "BackupDatabase: " : "MainDatabase: ") + notification.Message);
				TreeNodeCollection nodes = GetParentNodes(notification);
				TreeNode tvn = nodes.Add(notification.Message);
				tvn.ImageIndex = GetImageIndex(notification);
				tvn.SelectedImageIndex = tvn.ImageIndex;
				tvn.EnsureVisible();
				tvStatus.SelectedNode = tvn;
				if (tvn.Parent != null)
				{
					tvn.Parent.Expand();
				}
				progressBar.Value = Math.Min(e.ProgressPercentage + (notification.IsBackupDatabase ? 50 : 0), progressBar.Maximum);
			}
			else
			{
				progressBar.Value = e.ProgressPercentage;
			}
		}
		/// <summary>
		/// Main-status notifications go to the tree root; per-database ones go under a lazily
		/// created main or backup node using image 4.
		/// </summary>
		private TreeNodeCollection GetParentNodes(StatusNotification status)
		{
			TreeNodeCollection nodes = tvStatus.Nodes;

			if (!status.IsMainStatus)
			{
				if (!status.IsBackupDatabase)
				{
					if (tvnMainDatabase == null)
					{
						tvnMainDatabase = tvStatus.Nodes.Add(Properties.Resources.MainDatabase);
						tvnMainDatabase.ImageIndex = 4;
						tvnMainDatabase.SelectedImageIndex = 4;
					}
					nodes = tvnMainDatabase.Nodes;
				}
				else 
				{
					if (tvnBackupDatabase == null)
					{
						tvnBackupDatabase = tvStatus.Nodes.Add(Properties.Resources.BackupDatabase);
						tvnBackupDatabase.ImageIndex = 4;
						tvnBackupDatabase.SelectedImageIndex = 4;
					}
					nodes = tvnBackupDatabase.Nodes;
				}
			}

			return nodes;
		}
		/// <summary>
		/// Indexes match the image list keys: 0 run arrow, 1 check, 2 error, 3 the unnamed key for
		/// warnings; any other type gets -1.
		/// </summary>
		private int GetImageIndex(StatusNotification status)
		{
			switch (status.Type)
			{
				case StatusType.Complete:
					return 1;
				case StatusType.Error:
					return 2;
				case StatusType.Run:
					return 0;
				case StatusType.Warning:
					return 3;
				default:
					return -1;
			}

		}
		/// <summary>
		/// Copies the five connection fields of the check request into a create request; the two
		/// converters below do the same for update and version requests.
		/// </summary>
		private CreateDatabase ConvertToCreateDatabase(MaintenanceDPBase dbCheck)
		{
			CreateDatabase dbCreate = new CreateDatabase();
			dbCreate.ServerName = dbCheck.ServerName;
			dbCreate.AuthenticationType = dbCheck.AuthenticationType;
			dbCreate.DatabaseName = dbCheck.DatabaseName;
			dbCreate.UserName = dbCheck.UserName;
			dbCreate.Password = dbCheck.Password;

			return dbCreate;
		}
		private UpdateDatabase ConvertToUpdateDatabase(MaintenanceDPBase dbCheck)
		{
			UpdateDatabase dbUpdate = new UpdateDatabase();
			dbUpdate.ServerName = dbCheck.ServerName;
			dbUpdate.AuthenticationType = dbCheck.AuthenticationType;
			dbUpdate.DatabaseName = dbCheck.DatabaseName;
			dbUpdate.UserName = dbCheck.UserName;
			dbUpdate.Password = dbCheck.Password;						

			return dbUpdate;
		}
		private GetSQLServerVersion ConvertToGetSqlVersion(MaintenanceDPBase dbCheck)
		{
			GetSQLServerVersion getSqlServerVersion = new GetSQLServerVersion();
			getSqlServerVersion.AuthenticationType = dbCheck.AuthenticationType;
			getSqlServerVersion.DatabaseName = dbCheck.DatabaseName;
			getSqlServerVersion.Password = dbCheck.Password;
			getSqlServerVersion.ServerName = dbCheck.ServerName;
			getSqlServerVersion.UserName = dbCheck.UserName;

			return getSqlServerVersion;
		}
		/// <summary>
		/// The check request is passed as is; the other plugin calls convert it into their own
		/// request type first.
		/// </summary>
		private CheckDatabaseReturn CheckDatabase(DbMaintenancePlugin.DbMaintenancePlugin plugin, MaintenanceDPBase dbCheck, bool isBackup)
		{
			return plugin.ProcessData("CheckDatabase", dbCheck, true, "dbConfig", false) as CheckDatabaseReturn;
		}
		private CreateDatabaseReturn CreateDatabase(DbMaintenancePlugin.DbMaintenancePlugin plugin, MaintenanceDPBase dbCreate, bool isBackup)
		{
			return plugin.ProcessData("CreateDatabase", ConvertToCreateDatabase(dbCreate), true, "dbConfig", false) as CreateDatabaseReturn;
		}
		private UpdateDatabaseReturn UpdateDatabase(DbMaintenancePlugin.DbMaintenancePlugin plugin, MaintenanceDPBase dbUpdate, bool isBackup)
		{					
			return plugin.ProcessData("UpdateDatabase", ConvertToUpdateDatabase(dbUpdate), true, "dbConfig", false) as UpdateDatabaseReturn;
		}
		private GetSqlServerVersionReturn GetSqlVersion(DbMaintenancePlugin.DbMaintenancePlugin plugin, MaintenanceDPBase dbCheckSql, bool isBackup)
		{
			return plugin.ProcessData("GetSQLServerVersion", ConvertToGetSqlVersion(dbCheckSql), true, "dbConfig", false) as GetSqlServerVersionReturn;
		}
		/// <summary>
		/// Maps connection and update errors to their own messages and any other error to a generic
		/// message with the error name; always returns false.
		/// </summary>
		private bool ReportError(ErrorType errorType, bool isBackup)
		{
			switch (errorType)
			{
				case ErrorType.ErrorConnection:
					backgroundWorkerChangeDatabase.ReportProgress(100, new StatusNotification(Properties.Resources.FailedToConnect, StatusType.Error, isBackup));
					break;
				case ErrorType.ErrorUpdatingDatabase:
					backgroundWorkerChangeDatabase.ReportProgress(100, new StatusNotification(Properties.Resources.FailedToUpdate, StatusType.Error, isBackup));
					break;				
				default:
					backgroundWorkerChangeDatabase.ReportProgress(100, new StatusNotification(Properties.Resources.ErrorEncounter + " (" + errorType.ToString () + ")", StatusType.Error, isBackup));
					break;
			}
			return false;			
		}
		#endregion


		/// <summary>
		/// Stops the service only when it is running or start pending, then waits up to a minute if
		/// it is still stop pending.
		/// </summary>
		public void StopService()
		{
			LANDETROLog.LogInfo("Stopping service (if started)...");

			bool engineWasStartedSucessfully = false;

			try
			{
				//update status
				serviceEngine.Refresh();

				engineWasStartedSucessfully = serviceEngine.Status == ServiceControllerStatus.Running || serviceEngine.Status == ServiceControllerStatus.StartPending;
				if (engineWasStartedSucessfully)
				{
					engineWasRunning = true;
					backgroundWorkerChangeDatabase.ReportProgress(0, new StatusNotification(Properties.Resources.StoppingService, StatusType.Run));
					serviceEngine.Stop();
				}

				//update status
				serviceEngine.Refresh();

				// A service still StopPending after a minute counts as failing to stop.
				if (serviceEngine.Status == ServiceControllerStatus.StopPending)
					serviceEngine.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
			}
			catch (Exception ex)
			{
				// A missing service only logs here; a running one that fails to stop clears
				// ServiceStopped. "Service stopped." is still logged.
				LANDETROLog.LogError("Exception ({0}). Possible cause the service is not installed properly.", ex.Message);
				if (engineWasStartedSucessfully)
				{
					ServiceStopped = false;
				}
			}					

			LANDETROLog.LogInfo("Service stopped.");
		}
		/// <summary>
		/// Settings are flushed before starting, so the service reads the new database settings.
		/// Starts only when stopped or stop pending, without waiting for Running; errors are logged
		/// and do not change the worker result.
		/// </summary>
		public void StartService()
		{
			try
			{
				LANDETROLog.LogInfo("Flushing settings...");

				selmcrmi.ConfigMgr.FlushSettings();

				LANDETROLog.LogInfo("Settings flushed.");
				LANDETROLog.LogInfo("Starting service...");

				//update status
				serviceEngine.Refresh();

				bool serviceStopped = serviceEngine.Status == ServiceControllerStatus.Stopped || serviceEngine.Status == ServiceControllerStatus.StopPending;
				if (serviceStopped)
				{
					backgroundWorkerChangeDatabase.ReportProgress(90, new StatusNotification(Properties.Resources.StartingService, StatusType.Run));

					serviceEngine.Start();

					backgroundWorkerChangeDatabase.ReportProgress(100, new StatusNotification(Properties.Resources.ServiceStarted, StatusType.Complete));
				}
				LANDETROLog.LogInfo("Service started.");
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Exception ({0}). Possible cause the service is not installed properly.", ex.Message);
			}		
		}

		#region Change Database synch

		/// <summary>
		/// Synchronous version of the main-then-backup change. It mutates checkDatabase, so after a
		/// call the field holds the backup name and each later call appends another suffix.
		/// </summary>
		public bool DoWork()
		{
			bool canContinue = ChangeDatabase(checkDatabase, false);
			if (canContinue)
			{
				LANDETROLog.LogInfo("Change backup database...");
				checkDatabase.DatabaseName = checkDatabase.DatabaseName + "Bkp";
				return ChangeDatabase(checkDatabase, true);
			}
			return false;
		}

		#endregion

		#region Form events

		private void DChangeDatabase_Load(object sender, EventArgs e)
		{
			// Passes checkDatabase as the worker argument, which is why the worker's rename also
			// affects the field.
			backgroundWorkerChangeDatabase.RunWorkerAsync(checkDatabase);
		}

		private void DChangeDatabase_FormClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = backgroundWorkerChangeDatabase.IsBusy;
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Checks up to three times, sleeping five seconds between checks, so it waits at most 15
		/// seconds. The loop condition looks up the process once more after the third sleep; if it
		/// is still found it is killed, and a failed kill returns false.
		/// </summary>
		private bool WaitAndKillProcess()
		{
			Process osqlProc = null;
			int retries = 0;
			while ((osqlProc = ProcessOpened("esmproc")) != null && retries < 3)
			{
				LANDETROLog.LogInfo("EsmProc still running . Sleep 5 seconds");
				System.Threading.Thread.Sleep(5000);
				retries++;
			}
				
			if (retries >= 3 && osqlProc != null)
			{
				try
				{
					osqlProc.Kill();
				}
				catch (Exception ex)
				{
					LANDETROLog.LogException(ex);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Null connection fields become empty strings; Windows authentication uses integrated
		/// security, otherwise user name and password. The connection is only built, not opened,
		/// and is handed to the audit call.
		/// </summary>
		private System.Data.SqlClient.SqlConnection ReturnSqlConnAudit()
		{
			System.Data.SqlClient.SqlConnectionStringBuilder connBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder();
			System.Data.SqlClient.SqlConnection myConnection = null;

			connBuilder.DataSource = checkDatabase.ServerName ?? "";
			connBuilder.InitialCatalog = checkDatabase.DatabaseName ?? "";
			if (checkDatabase.AuthenticationType == AuthenticationType.Windows)
			{
				connBuilder.IntegratedSecurity = true;
			}
			else
			{
				connBuilder.UserID = checkDatabase.UserName ?? "";
				connBuilder.Password = checkDatabase.Password ?? "";
			}
			connBuilder.MultipleActiveResultSets = true;
			myConnection = new System.Data.SqlClient.SqlConnection(connBuilder.ConnectionString);

			return myConnection;
		}


		/// <summary>
		/// Returns the first process whose name contains the given text, using an ordinal,
		/// case-sensitive substring match, or null when none does.
		/// </summary>
		public Process ProcessOpened(string name)
		{
			foreach (Process clsProcess in Process.GetProcesses())
			{
				if (clsProcess.ProcessName.Contains(name))
					return clsProcess;
			}
			return null;
		}

		/// <summary>
		/// Compares the server name exactly and case-sensitively against every server of every
		/// group, leaving both loops at the first match.
		/// </summary>
		private bool IsServerInScanList()
		{
			bool isServerInScanList = false;
			selmcrmi.SQLServerAudit.SQLServerAuditSettings setting = selmcrmi.SQLServerAudit.SQLServerAuditSettingsMgr.LoadSettings();
			foreach (selmcrmi.SQLServerAudit.SQLGroupInfo groupInfo in setting.Groups)
			{
				foreach (selmcrmi.SQLServerAudit.SQLServerInfo serInfo in groupInfo.Servers)
				{
					if (serInfo.Name.Equals(checkDatabase.ServerName))
					{
						isServerInScanList = true;
						break;
					}
				}
				if (isServerInScanList)
				{
					break;
				}
			}
			return isServerInScanList;
		}
		#endregion

		#region internal classes

		private enum StatusType { Run, Complete, Warning, Error };
		/// <summary>
		/// Progress payload. The three-argument constructor marks a per-database step; the
		/// two-argument one marks a main status shown at the tree root, with IsBackupDatabase left
		/// false.
		/// </summary>
		private class StatusNotification
		{
			public string Message;
			public StatusType Type;
			public bool IsBackupDatabase;
			public bool IsMainStatus;

			public StatusNotification(string message, StatusType type, bool isBackup)
			{
				Message = message;
				Type = type;
				IsBackupDatabase = isBackup;
				IsMainStatus = false;
			}	

			public StatusNotification(string message, StatusType type)
			{
				Message = message;
				Type = type;
				IsMainStatus = true;
			}		
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Used with Control.Invoke to run dialogs and the settings save on the UI thread; Invoke
		/// returns object, which callers cast to bool.
		/// </summary>
		private delegate bool SqlNotSuported();
		private delegate bool DatabaseNotValid();
		private delegate void SaveDbSettingsDelegate();


		#endregion
	}
}
