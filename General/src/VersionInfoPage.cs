using System;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.Services;
using selmcrmi;

namespace General
{
	/// <summary>
	/// The "Version Information" view of the General page (modelled on DVersionInformation):
	/// product, version, build and copyright, the newer-build check and the start-up check option.
	/// </summary>
	public class VersionInfoPage : UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkCheckForNewerBuilds;
		private System.Windows.Forms.Button btnCheckUpdate;
		private System.Windows.Forms.Label lblBuild;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.RichTextBox txProduct;
		private System.Windows.Forms.Label lblProduct;

		private Branding brandInfo;
		private string productName;
		private string[] statusLines;
		private bool isReadOnly;
		private bool loading;

		private CheckForUpdatesService updatesCheckingService;
		private IFramework framework;

		private selmcrmi.GlobalConfig globalConfig;

		public VersionInfoPage()
		{
			InitializeComponent();

			brandInfo = new Branding();
			// Three entries, matching the product, blank and status lines.
			statusLines = new string[3];
			globalConfig = new selmcrmi.GlobalConfig();
		}

		public CheckForUpdatesService UpdatesCheckingService
		{
			get { return updatesCheckingService; }
			set { updatesCheckingService = value; }
		}

		public IFramework Framework
		{
			get { return framework; }
			set { framework = value; }
		}

		/// <summary>
		/// Set from the "CheckForUpdates" right: a read-only user can neither check nor change the option.
		/// </summary>
		public bool IsReadOnly
		{
			get { return isReadOnly; }
			set
			{
				isReadOnly = value;
				btnCheckUpdate.Enabled = !isReadOnly;
				chkCheckForNewerBuilds.Enabled = !isReadOnly;
			}
		}

		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkCheckForNewerBuilds = new System.Windows.Forms.CheckBox();
			this.btnCheckUpdate = new System.Windows.Forms.Button();
			this.lblBuild = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.txProduct = new System.Windows.Forms.RichTextBox();
			this.lblProduct = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.Location = new System.Drawing.Point(16, 16);
			this.lblProduct.Size = new System.Drawing.Size(440, 20);
			this.lblProduct.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
			this.lblProduct.Name = "lblProduct";
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(16, 40);
			this.lblVersion.Size = new System.Drawing.Size(440, 18);
			this.lblVersion.Name = "lblVersion";
			// 
			// lblBuild
			// 
			this.lblBuild.Location = new System.Drawing.Point(16, 60);
			this.lblBuild.Size = new System.Drawing.Size(440, 18);
			this.lblBuild.Name = "lblBuild";
			// 
			// lblCopyright
			// 
			this.lblCopyright.Location = new System.Drawing.Point(16, 80);
			this.lblCopyright.Size = new System.Drawing.Size(440, 18);
			this.lblCopyright.Name = "lblCopyright";
			// 
			// txProduct
			// 
			this.txProduct.BackColor = System.Drawing.SystemColors.ControlLight;
			this.txProduct.Location = new System.Drawing.Point(16, 108);
			this.txProduct.Size = new System.Drawing.Size(440, 64);
			this.txProduct.Name = "txProduct";
			this.txProduct.ReadOnly = true;
			// 
			// btnCheckUpdate
			// 
			this.btnCheckUpdate.Location = new System.Drawing.Point(16, 182);
			this.btnCheckUpdate.Size = new System.Drawing.Size(180, 24);
			this.btnCheckUpdate.Name = "btnCheckUpdate";
			this.btnCheckUpdate.Text = "Check for newer builds";
			this.btnCheckUpdate.Click += new System.EventHandler(this.btnCheckUpdate_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkCheckForNewerBuilds);
			this.groupBox1.Location = new System.Drawing.Point(16, 216);
			this.groupBox1.Size = new System.Drawing.Size(440, 52);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Text = "Startup";
			this.groupBox1.TabStop = false;
			// 
			// chkCheckForNewerBuilds
			// 
			this.chkCheckForNewerBuilds.Location = new System.Drawing.Point(12, 20);
			this.chkCheckForNewerBuilds.Size = new System.Drawing.Size(400, 22);
			this.chkCheckForNewerBuilds.Name = "chkCheckForNewerBuilds";
			this.chkCheckForNewerBuilds.Text = "Check for newer builds at startup";
			this.chkCheckForNewerBuilds.CheckedChanged += new System.EventHandler(this.chkCheckForNewerBuilds_CheckedChanged);
			// 
			// VersionInfoPage
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnCheckUpdate);
			this.Controls.Add(this.txProduct);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.lblBuild);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblProduct);
			this.Name = "VersionInfoPage";
			this.Load += new System.EventHandler(this.VersionInfoPage_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void VersionInfoPage_Load(object sender, System.EventArgs e)
		{
			productName = brandInfo.GetProperty("ProductNameLong");
			lblCopyright.Text = brandInfo.GetProperty("Copyright");
			lblProduct.Text = productName;
			txProduct.Text = productName;

			lblBuild.Text = General.Properties.Resources.Build + globalConfig.BuildNumber;
			lblVersion.Text = General.Properties.Resources.Version + " "
							  + brandInfo.GetProperty("ProductMajorVer")
							  + "." + brandInfo.GetProperty("ProductMinorVer");

			// The option the console reads at start-up (LogMonitor GetCheckForNewerBuilds).
			loading = true;
			// loading stops CheckedChanged from writing back the value being loaded.
			chkCheckForNewerBuilds.Checked = NSESMSettings.NSAdvancedSettings.NSInitializer.O_Initializer.CheckVersionAtStartup;
			loading = false;
		}

		private void btnCheckUpdate_Click(object sender, System.EventArgs e)
		{
			CheckLatestVersion();
		}

		/// <summary>
		/// Asks the updates service for the latest build; the answer replaces the status line.
		/// </summary>
		public void CheckLatestVersion()
		{
			// With no service assigned, or for a read-only user, nothing happens.
			if (UpdatesCheckingService != null && !isReadOnly)
			{
				// Re-enabled only by the BuildData callback, so the button cannot start another
				// check while one is pending.
				btnCheckUpdate.Enabled = false;
				// Unsubscribing first keeps a single subscription across repeated checks. Removing
				// a delegate that is not subscribed does nothing.
				UpdatesCheckingService.BuildData -= new CheckForUpdatesService.BuildDataDelegate(UpdatesCheckingService_BuildData);
				UpdatesCheckingService.BuildData += new CheckForUpdatesService.BuildDataDelegate(UpdatesCheckingService_BuildData);
				txProduct.Clear();
				statusLines[0] = productName;
				statusLines[1] = "";
				statusLines[2] = General.Properties.Resources.CheckForNewerBuild;
				txProduct.Lines = statusLines;
				// The evaluation flag is part of the request.
				UpdatesCheckingService.GetBuildNumberAsync(brandInfo.GetProperty("ProductSignature"), globalConfig.LanguageId, IsEvaluation());
			}
		}

		private bool IsEvaluation()
		{
			// Any failure while reading the license reports the product as an evaluation.
			bool isEvaluation = true;
			try
			{
				selmcrmi.Licensing configValues = new selmcrmi.Licensing();
				LicenseValidator licenceValidator = new LicenseValidator(configValues.LicenseKey);
				isEvaluation = licenceValidator.IsEvaluation;
			}
			catch { }
			return isEvaluation;
		}

		private void UpdatesCheckingService_BuildData(int buildNumber, Exception error)
		{
			// The service answers on a worker thread.
			if (InvokeRequired)
			{
				// This re-enters on the UI thread with the same arguments. The return keeps the
				// update from also running on the worker thread.
				BeginInvoke(new CheckForUpdatesService.BuildDataDelegate(UpdatesCheckingService_BuildData), buildNumber, error);
				return;
			}
			if (error == null)
			{
				// Only a strictly higher build counts as new.
				if (buildNumber > Convert.ToInt32(globalConfig.BuildNumber))
					statusLines[2] = General.Properties.Resources.NewBuildAvailable + buildNumber.ToString();
				else
					statusLines[2] = General.Properties.Resources.NoNewBuild;
			}
			else
			{
				statusLines[2] = string.Format(General.Properties.Resources.InternalError, error.Message);
			}
			txProduct.Lines = statusLines;
			// Read-only is checked again, because it may have changed while the request was
			// pending.
			btnCheckUpdate.Enabled = !isReadOnly;
		}

		private void chkCheckForNewerBuilds_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only user changes are saved, not the value set during Load.
			if (!loading)
				NSESMSettings.NSAdvancedSettings.NSInitializer.O_Initializer.CheckVersionAtStartup = chkCheckForNewerBuilds.Checked;
		}
	}
}
