/*
 * Runs a modal dialog that exports profile data to an XML text file or imports it from one,
 * through the ProfilesManager assigned to CrmiProfiles. OK validates the path, swaps the file
 * controls for a progress bar and starts one of two BackgroundWorkers. The worker does the file
 * and manager work off the UI thread and writes its outcome into shared fields. The completion
 * handler then reads those fields on the UI thread, shows a result message and closes the dialog.
 * During an import, the manager's confirmation callback is marshalled back to the UI thread to ask
 * the user before overwriting.
 */
#region Using directives
using System;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CommonUtils;
#endregion

namespace ScanningProfiles
{
	public class DExportImport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Label lblAction;
		private System.Windows.Forms.ProgressBar pbProgress;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.TextBox edFile;
		private System.ComponentModel.BackgroundWorker backgroundWorkerExport;
		private System.ComponentModel.BackgroundWorker backgroundWorkerImport;
		private System.Windows.Forms.Timer timerProgress;

		private bool isImport;
		private bool scopeAll;
		private bool scopeFolder;
		private bool scopeRuleSet;
		/// <summary>
		/// Identifier handed to the manager as the folder or profile to export or import into; it
		/// is ignored when scopeAll is set.
		/// </summary>
		private int id;
		/// <summary>
		/// Must be assigned through CrmiProfiles before OK is pressed, because both workers call
		/// into it.
		/// </summary>
		private selmcrmi.ProfilesSettings.ProfilesManager crmiProfiles;
		/// <summary>
		/// Written by the worker thread and read only in the RunWorkerCompleted handlers, which run
		/// after DoWork has returned.
		/// </summary>
		private bool operationCompletedState;
		/// <summary>
		/// Incremented from the confirmation callback during an import and reported once the import
		/// finishes.
		/// </summary>
		private int importedRulesCount;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DExportImport));
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.lblAction = new System.Windows.Forms.Label();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblLocation = new System.Windows.Forms.Label();
            this.edFile = new System.Windows.Forms.TextBox();
            this.backgroundWorkerExport = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerImport = new System.ComponentModel.BackgroundWorker();
            this.timerProgress = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // lblAction
            // 
            this.lblAction.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.lblAction, "lblAction");
            this.lblAction.Name = "lblAction";
            // 
            // pbProgress
            // 
            resources.ApplyResources(this.pbProgress, "pbProgress");
            this.pbProgress.Name = "pbProgress";
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblLocation
            // 
            this.lblLocation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.lblLocation, "lblLocation");
            this.lblLocation.Name = "lblLocation";
            // 
            // edFile
            // 
            resources.ApplyResources(this.edFile, "edFile");
            this.edFile.Name = "edFile";
            // 
            // backgroundWorkerExport
            // 
            this.backgroundWorkerExport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerExport_DoWork);
            this.backgroundWorkerExport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerExport_RunWorkerCompleted);
            // 
            // backgroundWorkerImport
            // 
            this.backgroundWorkerImport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerImport_DoWork);
            this.backgroundWorkerImport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerImport_RunWorkerCompleted);
            // 
            // timerProgress
            // 
            this.timerProgress.Tick += new System.EventHandler(this.timerProgress_Tick);
            // 
            // DExportImport
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.edFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DExportImport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DExportImport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The scope flags are checked in order rather than as exclusive choices; for example,
		/// ExportData tests scopeAll first, then scopeFolder, and otherwise exports the single
		/// profile.
		/// </summary>
		public DExportImport(bool isImport, bool scopeAll, bool scopeFolder, bool scopeRuleSet, int id)
		{
			InitializeComponent();

			this.isImport   = isImport;
			this.scopeAll   = scopeAll;
			this.scopeFolder= scopeFolder;
			this.scopeRuleSet= scopeRuleSet;
			this.id         = id;
			this.importedRulesCount= 0;
		}


		private void DExportImport_Load(object sender, System.EventArgs e)
		{
			AcceptButton = this.btnOK;
			CancelButton = this.btnCancel;

			UpdateText();
		}

		public selmcrmi.ProfilesSettings.ProfilesManager CrmiProfiles
		{
			get { return crmiProfiles; }
			set { this.crmiProfiles = value; }
		}

		/// <summary>
		/// Any export result of zero length counts as failure, and the &amp;&amp; skips SaveData so
		/// no file is written.
		/// </summary>
		void ExportData()
		{
			string xmlData= "";
			if (scopeAll)
				xmlData= crmiProfiles.ExportEveryting();
			else if (scopeFolder)
				xmlData= crmiProfiles.ExportProfileFolder(id);
			else
				xmlData= crmiProfiles.ExportProfile(id);

			operationCompletedState= (xmlData.Length > 0) && SaveData(xmlData);
			// Holds the worker for five seconds after the work, so the completion message appears
			// at least that long after OK.
			Thread.Sleep(5000);
		}

		/// <summary>
		/// An unreadable file and an empty file both end as failure without calling the manager;
		/// manager calls that return normally count as success, whatever they imported.
		/// </summary>
		void ImportData()
		{
			string xmlData= "";
			if (LoadData(out xmlData) && (xmlData.Length > 0))
			{
				if (scopeAll)
					crmiProfiles.ImportEverything(xmlData, new selmcrmi.ProfilesSettings.ConfirmationCallback(ImportConfirmationCallback));
				else if (scopeFolder)
					crmiProfiles.ImportProfileFolder(xmlData, new selmcrmi.ProfilesSettings.ConfirmationCallback(ImportConfirmationCallback), id);
				else
					crmiProfiles.ImportProfile(xmlData, new selmcrmi.ProfilesSettings.ConfirmationCallback(ImportConfirmationCallback), 0, id);

				operationCompletedState= true;
			}
			else
			{
				operationCompletedState= false;
			}
			Thread.Sleep(5000);
		}


		private delegate selmcrmi.ProfilesSettings.ActionType ImportConfirmationDelegate(string info, string question);

		/// <summary>
		/// Called by the manager during import, from the worker thread. For the three "already
		/// exists" cases, Invoke runs ImportConfirmation on the UI thread and blocks until the user
		/// answers. eImportedRuleSet only counts the event, and it and any other type return eNone.
		/// </summary>
		public selmcrmi.ProfilesSettings.ActionType ImportConfirmationCallback(selmcrmi.ProfilesSettings.ConfirmType type, string name)
		{
			selmcrmi.ProfilesSettings.ActionType action= selmcrmi.ProfilesSettings.ActionType.eNone;
			switch (type)
			{
				case selmcrmi.ProfilesSettings.ConfirmType.eConfirmRuleExists:
					action= (selmcrmi.ProfilesSettings.ActionType)this.Invoke(new ImportConfirmationDelegate(ImportConfirmation), new object[] { string.Format("The rule \"{0}\" already exists", name), "Do you want to overwrite the existing rule?" });
					break;
				case selmcrmi.ProfilesSettings.ConfirmType.eConfirmRuleSetExists:
					action= (selmcrmi.ProfilesSettings.ActionType)this.Invoke(new ImportConfirmationDelegate(ImportConfirmation), new object[] { string.Format("The rule set \"{0}\" already exists", name), "Do you want to overwrite the existing rule set?" });
					break;
				case selmcrmi.ProfilesSettings.ConfirmType.eConfirmFolderExists:
					action= (selmcrmi.ProfilesSettings.ActionType)this.Invoke(new ImportConfirmationDelegate(ImportConfirmation), new object[] { string.Format("The folder \"{0}\" already exists", name), "Do you want to overwrite the existing folder?" });
					break;
					
				case selmcrmi.ProfilesSettings.ConfirmType.eImportedRuleSet:
					importedRulesCount++;
					break;
			}

			return action;
		}

		selmcrmi.ProfilesSettings.ActionType ImportConfirmation(string info, string question)
		{
			// The progress timer is paused while the confirmation box is open and restarted
			// afterwards.
			timerProgress.Enabled= false;
			selmcrmi.ProfilesSettings.ActionType action= DConfirmation.Show(info, question);
			timerProgress.Enabled= true;

			return action;
		}

		//
		// File IO
		//
		bool SaveData(string xmlData)
		{
			// Writes the XML with a trailing line break; any exception is logged and reported as
			// false rather than thrown to the worker.
			try
			{
				using (TextWriter textWriter = new StreamWriter(edFile.Text))
				{
					textWriter.WriteLine(xmlData);
					textWriter.Flush();
					textWriter.Close();
				}
				
				return true;
			}
			catch (Exception e)
			{
				GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.eException, e.Message);
				return false;
			}
		}

		/// <summary>
		/// On any failure xmlData stays empty, and the exception message is logged.
		/// </summary>
		bool LoadData(out string xmlData)
		{
			xmlData= "";

			try
			{
				using (TextReader textReader = new StreamReader(edFile.Text))
				{
					xmlData= textReader.ReadToEnd();
				}

				return true;
			}
			catch (Exception e)
			{
				GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.eException, e.Message);
				return false;
			}
		}

		//
		// Miscellaneous
		//
		void UpdateText()
		{
			// Import always uses one title. For export, the title follows folder, then rule set,
			// then all; if no flag is set, the designer's title is kept.
			if (isImport)
			{
				this.Text = Properties.Resources.ImportRules;
			}
			else
			{
				if (scopeFolder)    this.Text= Properties.Resources.ExportFolder;
				else if (scopeRuleSet) this.Text= Properties.Resources.ExportRuleSet;
				else if (scopeAll) this.Text= Properties.Resources.ExportAllRuleSets;

				lblLocation.Text = Properties.Resources.ExportSaveAs;
			}
		}

		/// <summary>
		/// Hides the path input and disables OK, so a second worker cannot be started from this
		/// dialog.
		/// </summary>
		void UpdateDialog()
		{
			lblLocation.Visible= false;
			edFile.Visible= false;
			btnOK.Enabled= false;
			btnBrowse.Visible= false;

			lblAction.Visible= true;
			pbProgress.Visible= true;
			pbProgress.Value= 0;

			if (isImport)
				lblAction.Text = Properties.Resources.ImportingRules;
			else
				lblAction.Text = Properties.Resources.ExportingRules;
		}

		bool ValidataData()
		{
			// Trims the text back into the box, so the workers read the trimmed path.
			edFile.Text= edFile.Text.Trim();

			// Import requires an existing file, while export only needs a non-empty name; whether
			// the target folder exists is left to SaveData.
			if (isImport)
			{
				if (!File.Exists(this.edFile.Text))
				{
					MsgBox.Show(Properties.Resources.FileDoesntExist, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					this.edFile.Focus();
					return false;
				}
			}
			else
			{
				if (this.edFile.Text.Length == 0)
				{
					MsgBox.Show(Properties.Resources.FileNameEmpty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					this.edFile.Focus();
					return false;
				}
			}

			return true;
		}


		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			// The current text seeds the open dialog whichever mode is active; the save dialog is
			// not seeded.
			openFileDialog.FileName = edFile.Text;
			if (!isImport)
			{
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					edFile.Text= saveFileDialog.FileName;
				}
			}
			else
			{
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					edFile.Text = openFileDialog.FileName;
				}
			}
		}

		/// <summary>
		/// Does nothing until validation passes, so the dialog stays open for another try.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (ValidataData())
			{
				UpdateDialog();
				timerProgress.Enabled= true;

				if (isImport)
					backgroundWorkerImport.RunWorkerAsync();
				else
					backgroundWorkerExport.RunWorkerAsync();
			}
		}

		private void backgroundWorkerExport_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			ExportData();
		}

		/// <summary>
		/// Success and failure both end by setting DialogResult to OK, which closes the modal
		/// dialog.
		/// </summary>
		private void backgroundWorkerExport_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			timerProgress.Enabled= false;
			pbProgress.Value= 100;

			if (operationCompletedState)
			{
				MsgBox.Show(Properties.Resources.ConfigurationsExported, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MsgBox.Show(Properties.Resources.OperationFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
			DialogResult= DialogResult.OK;
		}

		private void backgroundWorkerImport_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			ImportData();
		}

		private void backgroundWorkerImport_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			this.timerProgress.Enabled= false;
			this.pbProgress.Value= 100;

			if (!operationCompletedState)
			{
				MsgBox.Show(Properties.Resources.OperationFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				// A successful import that reported no eImportedRuleSet events still counts as
				// success, but gets its own message.
				if (importedRulesCount > 0)
				{
					MsgBox.Show(string.Format(Properties.Resources.RulesImported, importedRulesCount), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MsgBox.Show(Properties.Resources.NoRulesImported, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			
			DialogResult= DialogResult.OK;
		}

		/// <summary>
		/// The timer stops itself on each tick and restarts only while the bar is below 99. Below
		/// 50 each tick adds 1, so from 0 the bar reaches 50 after 50 ticks. From 50 on, a tick
		/// does not advance the bar; it only sets the interval to 500 ms.
		/// </summary>
		private void timerProgress_Tick(object sender, System.EventArgs e)
		{
			timerProgress.Enabled= false;

			if (pbProgress.Value < 50)
			{
				pbProgress.Value += 1;
			}
			else if (pbProgress.Value < 90)
			{
				timerProgress.Interval= 500;
			}

			if (pbProgress.Value < 99)
				timerProgress.Enabled= true;
		}
	}
}
