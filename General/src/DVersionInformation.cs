using CalvaTro.Services;

using selmcrmi;

namespace General
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using CommonUtils.PropertyPage;
	using System.Collections.Generic;

	public class DVersionInformation : PropertyPageBase
	{
		private System.Windows.Forms.TabPage tabPage1;
		private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkCheckForNewerBuilds;
		private System.Windows.Forms.Button btnCheckUpdate;
		private System.Windows.Forms.Label lblBuild;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.RichTextBox txProduct;
		private System.Windows.Forms.Label lblProduct;

		/// <summary>
		/// When true, the load handler starts an update check immediately after filling in the
		/// labels.
		/// </summary>
		private bool checkForUpdates;
		private Branding brandInfo;
		private string productName;
		/// <summary>
		/// Lines shown in txProduct: product name, a blank line, then the check status; only index
		/// 2 changes once a check completes.
		/// </summary>
		private string[] statusLines;

		private CheckForUpdatesService updatesCheckingService;

		private selmcrmi.GlobalConfig globalConfig;

		private System.ComponentModel.IContainer components = null;

		public DVersionInformation()
		{
			InitializeComponent();

			brandInfo = new Branding();
			statusLines = new string[3];
			globalConfig = new selmcrmi.GlobalConfig();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public bool CheckForUpdates
		{
			get { return checkForUpdates; }
			set { checkForUpdates = value; }
		}


		public CheckForUpdatesService UpdatesCheckingService
		{
			get { return updatesCheckingService; }
			set { updatesCheckingService = value; }
		}


		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DVersionInformation));
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkCheckForNewerBuilds = new System.Windows.Forms.CheckBox();
			this.btnCheckUpdate = new System.Windows.Forms.Button();
			this.lblBuild = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.txProduct = new System.Windows.Forms.RichTextBox();
			this.lblProduct = new System.Windows.Forms.Label();
			this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
			this.tabProperties.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabProperties
			// 
			this.tabProperties.Controls.Add(this.tabPage1);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Controls.Add(this.btnCheckUpdate);
			this.tabPage1.Controls.Add(this.lblBuild);
			this.tabPage1.Controls.Add(this.lblVersion);
			this.tabPage1.Controls.Add(this.lblCopyright);
			this.tabPage1.Controls.Add(this.txProduct);
			this.tabPage1.Controls.Add(this.lblProduct);
			this.tabPage1.Controls.Add(this.propertyPageHeader1);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkCheckForNewerBuilds);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// chkCheckForNewerBuilds
			// 
			resources.ApplyResources(this.chkCheckForNewerBuilds, "chkCheckForNewerBuilds");
			this.chkCheckForNewerBuilds.Name = "chkCheckForNewerBuilds";
			this.chkCheckForNewerBuilds.CheckedChanged += new System.EventHandler(this.chkCheckForNewerBuilds_CheckedChanged);
			// 
			// btnCheckUpdate
			// 
			resources.ApplyResources(this.btnCheckUpdate, "btnCheckUpdate");
			this.btnCheckUpdate.Name = "btnCheckUpdate";
			this.btnCheckUpdate.Click += new System.EventHandler(this.btnCheckUpdate_Click);
			// 
			// lblBuild
			// 
			resources.ApplyResources(this.lblBuild, "lblBuild");
			this.lblBuild.Name = "lblBuild";
			// 
			// lblVersion
			// 
			resources.ApplyResources(this.lblVersion, "lblVersion");
			this.lblVersion.Name = "lblVersion";
			// 
			// lblCopyright
			// 
			resources.ApplyResources(this.lblCopyright, "lblCopyright");
			this.lblCopyright.Name = "lblCopyright";
			// 
			// txProduct
			// 
			this.txProduct.BackColor = System.Drawing.SystemColors.ControlLight;
			resources.ApplyResources(this.txProduct, "txProduct");
			this.txProduct.Name = "txProduct";
			this.txProduct.ReadOnly = true;
			// 
			// lblProduct
			// 
			resources.ApplyResources(this.lblProduct, "lblProduct");
			this.lblProduct.Name = "lblProduct";
			// 
			// propertyPageHeader1
			// 
			resources.ApplyResources(this.propertyPageHeader1, "propertyPageHeader1");
			this.propertyPageHeader1.Image = ((System.Drawing.Image)(resources.GetObject("propertyPageHeader1.Image")));
			this.propertyPageHeader1.Name = "propertyPageHeader1";
			this.propertyPageHeader1.TabStop = false;
			// 
			// DVersionInformation
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Name = "DVersionInformation";
			this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DVersionInformation_SaveData);
			this.Load += new System.EventHandler(this.DVersionInformation_Load);
			this.tabProperties.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		private void btnCheckUpdate_Click(object sender, System.EventArgs e)
		{
			StartUpdatesCheck();
		}

		private void DVersionInformation_Load(object sender, System.EventArgs e)
		{
			this.Icon = null;


			productName = brandInfo.GetProperty("ProductNameLong");
			lblCopyright.Text = brandInfo.GetProperty("Copyright");
			lblProduct.Text = productName;
			txProduct.Text = productName;

			lblBuild.Text = General.Properties.Resources.Build + globalConfig.BuildNumber;
			lblVersion.Text = General.Properties.Resources.Version + " " 
							  + brandInfo.GetProperty("ProductMajorVer") 
							  + "." + brandInfo.GetProperty("ProductMinorVer");

			if (checkForUpdates)
			{
				StartUpdatesCheck();
			}

			// Check if it should check for new builds at startup
			ConfigNVPs configNVPs = new ConfigNVPs();
			Dictionary<string, string>	nvps = configNVPs.GetConfigNVPsForModule("versionInfo");
			// A missing key defaults to checked; any stored value other than "1" leaves the box
			// unchecked.
			if( nvps.ContainsKey( "checkAtStartup" ) )
				chkCheckForNewerBuilds.Checked = (nvps["checkAtStartup"] == "1");
			else
				chkCheckForNewerBuilds.Checked = true;

			// Mark this Page as being clean
			IsDirty = false;
		}


		private void StartUpdatesCheck()
		{
			if (UpdatesCheckingService != null)
			{
				GlobalConfig globalConfig = new GlobalConfig();

				// The button stays disabled until UpdatesCheckingService_BuildData re-enables it.
				btnCheckUpdate.Enabled = false;
				UpdatesCheckingService.BuildData += new CheckForUpdatesService.BuildDataDelegate(UpdatesCheckingService_BuildData);
				// The request carries the product signature, the configured language id and
				// whether the license is an evaluation.
				UpdatesCheckingService.GetBuildNumberAsync(brandInfo.GetProperty("ProductSignature"), globalConfig.LanguageId, IsEvaluation());
				txProduct.Clear();
				statusLines[0] = productName;
				statusLines[1] = "";
				statusLines[2] = General.Properties.Resources.CheckForNewerBuild;
				txProduct.Lines = statusLines;
			}
		}

		private bool IsEvaluation()
		{
			// Defaults to evaluation; any exception while reading or validating the license key
			// leaves it true.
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

		/// <summary>
		/// Example: with a configured build of "1200", a reported 1205 shows NewBuildAvailable
		/// followed by 1205, while 1200 or lower shows NoNewBuild. A non-null error shows
		/// InternalError formatted with its message.
		/// </summary>
		private void UpdatesCheckingService_BuildData(int buildNumber, Exception error)
		{
			bool x;

			x = error == null;
			if (x)
			{
				x = buildNumber > Convert.ToInt32(globalConfig.BuildNumber);
				if (x)
				{

					statusLines[2] = General.Properties.Resources.NewBuildAvailable 
						+ buildNumber.ToString();
				}
				else
				{
					statusLines[2] = General.Properties.Resources.NoNewBuild;
				}
			}
			else
			{
				statusLines[2] = string.Format(General.Properties.Resources.InternalError, error.Message);
			}
			// Reassigning the whole array makes the box show all three lines, not just the changed
			// one.
			txProduct.Lines = statusLines;
			btnCheckUpdate.Enabled = true;
	
		}


		#region PropertyPage Members

		private void chkCheckForNewerBuilds_CheckedChanged(object sender, System.EventArgs e)
		{
			// Any toggle, including the one made by the load handler, marks the page as having
			// unsaved changes.
			IsDirty = true;
		}

		private void DVersionInformation_SaveData(bool isNew, PropertyPageBase sender)
		{
			// Save the checkbox state on whether to check for new builds or not
			ConfigNVPs configNVPs = new ConfigNVPs();
			// Stored as "1" or "0", the same values the load handler reads back.
			configNVPs.SetValue( "versionInfo", "checkAtStartup",
				chkCheckForNewerBuilds.Checked ? "1" : "0" );
		}
		#endregion
	}
}
