/*
 * Lets the user view and edit the syslog server settings kept in
 * NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings: a TCP switch and port, and a
 * UDP switch and port. IsSyslogsEnable must be set before Load runs. When it is true, Load copies
 * the stored values into the controls and shows the settings panel. When it is false, Load shows
 * the featureDisabled notice instead, whose links open extra info pages. Every edit to the four
 * input controls sets IsDirty through OnChange, and the base class's ValidateData and SaveData
 * events are handled here to check the enabled ports, then write all four values back and record
 * audit entries.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using CommonUtils;
using CommonUtils.PropertyPage;
using Microsoft.Win32;
using Logger;
using EventsManagerAudit;
using ConfigSyslog.Properties;



namespace ConfigSyslog
{
	/// <summary>
	/// Property page for the syslog server settings.
	/// </summary>
	public class DSyslogProperties : PropertyPageBase
	{
        /// <summary>
        /// This is read by Load, so it must be set before the page loads. While false, nothing is
        /// loaded or saved.
        /// </summary>
        private bool isSyslogsEnable;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TabPage tabPageGeneral;
		private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkEnableTcp;
		private System.Windows.Forms.TextBox edPortTcp;
		private System.Windows.Forms.GroupBox groupBox;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.PictureBox pictureBox;
        private Panel panelSyslog;
        /// <summary>
        /// Shown in place of panelSyslog when IsSyslogsEnable is false; its two link events are
        /// wired in InitializeComponent.
        /// </summary>
        private FeatureDisabled featureDisabled;
        private CheckBox chkEnableUdp;
        private TextBox edPortUdp;

		public DSyslogProperties()
		{
			// Builds the controls and wires every event handler; the stored settings are read
			// later, in Load, not here.
			InitializeComponent();		
		}

        /// <summary>
        /// Plain accessor over isSyslogsEnable; setting it after Load has run neither reloads the
        /// controls nor switches which panel is visible.
        /// </summary>
        public bool IsSyslogsEnable
        {
            get
            {
                return this.isSyslogsEnable;
            }
            set
            {
                this.isSyslogsEnable = value;
            }
        }

		/// <summary>
		/// Handler for the base ValidateData event; it checks TCP before UDP and stops at the first
		/// bad port, showing a message and focusing that box before returning false.
		/// </summary>
		private bool DSyslogProperties_ValidateData()
		{
			// The trimmed text is written back to the box so that SaveData later parses the same
			// value that passed validation.
			edPortTcp.Text = edPortTcp.Text.Trim();
            // Ports are only checked when their protocol is enabled. A disabled protocol may keep
            // an empty or invalid port, and that text still reaches SaveData.
            if(chkEnableTcp.Checked)
            {
				// An empty box gets its own check here, though Convert.ToInt32 on empty text would
				// also throw into the catch below and show the same message.
				if (edPortTcp.Text.Length == 0)
				{
					CommonUtils.MsgBox.Show(Resources.InvalidPort,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					edPortTcp.Focus();
					return false;
				}
				try
				{
					int tPort = Convert.ToInt32(edPortTcp.Text);
					// The accepted range is 1 to 65535. Convert.ToInt32 throws on non-numeric text
					// or values beyond Int32 (for example "99999999999"), and those cases land in
					// the same catch as out-of-range values like "70000" or "0", so all of them
					// show one message.
					if (tPort <= 0 || tPort > 0xFFFF)
						throw new Exception();
				}
				catch
				{
					MsgBox.Show(Resources.InvalidPort, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					edPortTcp.Focus();
					return false;
				} 
				        
            }
            edPortUdp.Text = edPortUdp.Text.Trim();
            if (chkEnableUdp.Checked)
            {
                if (edPortUdp.Text.Length == 0)
                {
                    CommonUtils.MsgBox.Show(Resources.InvalidPort, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    edPortUdp.Focus();
                    return false;
                }
                try
                {
                    // Same 1 to 65535 rule as for TCP, so "0", "65536" and text too long for Int32
                    // all show Resources.InvalidPort.
                    int tPort = Convert.ToInt32(edPortUdp.Text);
                    if (tPort <= 0 || tPort > 0xFFFF)
                        throw new Exception();
                }
                catch
                {
                    MsgBox.Show(Resources.InvalidPort, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    edPortUdp.Focus();
                    return false;
                }

            }
			return true;
		}

		/// <summary>
		/// Handler for the base SaveData event; neither isNew nor sender is used.
		/// </summary>
		private void DSyslogProperties_SaveData(bool isNew, PropertyPageBase sender)
		{
            // Without the feature, the settings stay untouched and no audit entries are written.
            if (this.IsSyslogsEnable)
            {
                NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.TCPEnabled = chkEnableTcp.Checked;
                int port = 0;
                // If the TCP text does not parse, for example when it is empty while TCP is
                // disabled, the previously stored TCPPort is kept rather than being set to zero.
                if (int.TryParse(edPortTcp.Text, out port))
                {
                    NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.TCPPort = port;
                }
                // UDP on or off is stored as the string "1" or "0", and Load treats only "1" as
                // enabled, so any other stored value loads as unchecked.
                NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Enabled = this.chkEnableUdp.Checked ? "1" : "0";
                // The UDP port is stored as raw text, unparsed, so an unchecked UDP box can save
                // an empty string.
                NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Port = edPortUdp.Text;
                // These audit records are written on each call, whether or not the values differ
                // from the ones already stored.
                Audit.LogInfo(Resources.AuditUpdateSyslogServer);
                Audit.LogInfoDB(EventsManagerAudit.ActionType.Update, Resources.AuditUpdateSyslogServer);
                // The audit detail records only the enabled states, not the port values.
                AuditOperation.LogInfo("Syslog : Edit properties", string.Format("Tcp : {0}- Udp : {1}", chkEnableTcp.Checked ? "Enabled" : "Disabled", chkEnableUdp.Checked ? "Enabled" : "Disabled"));
            }
		}

		private void DSyslogProperties_Load(object sender, System.EventArgs e)
		{
            if (this.IsSyslogsEnable)
            {
                chkEnableTcp.Checked = NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.TCPEnabled;
                // TCPPort is numeric and is shown through ToString, while the UDP port below is
                // already stored as text.
                edPortTcp.Text = NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.TCPPort.ToString();
                this.chkEnableUdp.Checked = NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Enabled == "1";
                this.edPortUdp.Text = NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Port;
            }
			// Filling the controls above raises TextChanged and CheckedChanged, which set IsDirty,
			// so it is cleared only after loading.
			IsDirty = false;
            // Exactly one of the settings panel and the licence notice is visible.
            this.panelSyslog.Visible = this.IsSyslogsEnable;
            this.featureDisabled.Visible = !this.IsSyslogsEnable;
		}

	
		/// <summary>
		/// Shared by both checkboxes' CheckedChanged and both port boxes' TextChanged, so any
		/// change marks the page dirty, including Load's own filling and a trim in
		/// DSyslogProperties_ValidateData that actually removes spaces.
		/// </summary>
		private void OnChange(object sender, System.EventArgs e)
		{
			IsDirty =  true;
		}
	
		/// <summary>
		/// Filters keys typed into edPortTcp: digits pass, control characters (code 31 or lower,
		/// such as backspace) pass, and anything else is swallowed with a beep. Pasted text is not
		/// checked here, so ValidateData still has to parse the port.
		/// </summary>
		private void edPort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            if ((e.KeyChar >= '0') && (e.KeyChar <= '9'))
            {
                //good
            }
            else if(e.KeyChar > 31)//not backspace
            {
                 e.Handled = true;
                 MsgBox.MessageBeep(int.MaxValue); 	
            }

		}

        /// <summary>
        /// Same filter as edPort_KeyPress, wired to edPortUdp.
        /// </summary>
        private void edPortUdp_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0') && (e.KeyChar <= '9'))
            {
                //good
            }
            else if (e.KeyChar > 31)//not backspace
            {
                e.Handled = true;
                MsgBox.MessageBeep(int.MaxValue); 	
            }
        }

        private void featureDisabled_UpdateLicenseLinkClicked(object sender, EventArgs e)
        {
            // Passes the key "UpdateLicense" to SyslogPage.OpenExtraInfoHtml; the More Details
            // link below passes "SyslogLink".
            SyslogPage.OpenExtraInfoHtml("UpdateLicense");
        }

        private void featureDisabled_MoreDetailsLinkClicked(object sender, EventArgs e)
        {
            SyslogPage.OpenExtraInfoHtml("SyslogLink");
        }

	
        #region CODE
 


		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on the explicit Dispose path, in line with the standard
			// dispose pattern, while base.Dispose runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSyslogProperties));

			this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.panelSyslog = new System.Windows.Forms.Panel();
            this.chkEnableUdp = new System.Windows.Forms.CheckBox();
            this.edPortUdp = new System.Windows.Forms.TextBox();
            this.chkEnableTcp = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.edPortTcp = new System.Windows.Forms.TextBox();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.featureDisabled = new CommonUtils.PropertyPage.FeatureDisabled();
            this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabProperties.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.panelSyslog.SuspendLayout();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageGeneral);
            resources.ApplyResources(this.btnApply, "btnApply");
            resources.ApplyResources(this.btnOK, "btnOK");
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.panelSyslog);
            this.tabPageGeneral.Controls.Add(this.featureDisabled);
            this.tabPageGeneral.Controls.Add(this.propertyPageHeader1);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // panelSyslog
            // 
            this.panelSyslog.Controls.Add(this.chkEnableUdp);
            this.panelSyslog.Controls.Add(this.edPortUdp);
            this.panelSyslog.Controls.Add(this.chkEnableTcp);
            this.panelSyslog.Controls.Add(this.label1);
            this.panelSyslog.Controls.Add(this.edPortTcp);
            this.panelSyslog.Controls.Add(this.groupBox);
            resources.ApplyResources(this.panelSyslog, "panelSyslog");
            this.panelSyslog.Name = "panelSyslog";
            // 
            // chkEnableUdp
            // 
            resources.ApplyResources(this.chkEnableUdp, "chkEnableUdp");
            this.chkEnableUdp.Name = "chkEnableUdp";
            this.chkEnableUdp.UseVisualStyleBackColor = true;
            this.chkEnableUdp.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // edPortUdp
            // 
            resources.ApplyResources(this.edPortUdp, "edPortUdp");
            this.edPortUdp.Name = "edPortUdp";
            this.edPortUdp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edPortUdp_KeyPress);
            this.edPortUdp.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // chkEnableTcp
            // 
            resources.ApplyResources(this.chkEnableTcp, "chkEnableTcp");
            this.chkEnableTcp.Name = "chkEnableTcp";
            this.chkEnableTcp.UseVisualStyleBackColor = true;
            this.chkEnableTcp.CheckedChanged += new System.EventHandler(this.OnChange);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // edPortTcp
            // 
            resources.ApplyResources(this.edPortTcp, "edPortTcp");
            this.edPortTcp.Name = "edPortTcp";
            this.edPortTcp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edPort_KeyPress);
            this.edPortTcp.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.lblDescription);
            this.groupBox.Controls.Add(this.pictureBox);
            resources.ApplyResources(this.groupBox, "groupBox");
            this.groupBox.Name = "groupBox";
            this.groupBox.TabStop = false;
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.AutoEllipsis = true;
            this.lblDescription.Name = "lblDescription";
            // 
            // pictureBox
            // 
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // featureDisabled
            // 
            resources.ApplyResources(this.featureDisabled, "featureDisabled");
            this.featureDisabled.Name = "featureDisabled";
            this.featureDisabled.UpdateLicenseLinkClicked += new System.EventHandler(this.featureDisabled_UpdateLicenseLinkClicked);
            this.featureDisabled.MoreDetailsLinkClicked += new System.EventHandler(this.featureDisabled_MoreDetailsLinkClicked);
            // 
            // propertyPageHeader1
            // 
            resources.ApplyResources(this.propertyPageHeader1, "propertyPageHeader1");
            this.propertyPageHeader1.Image = global::ConfigSyslog.Properties.Resources.syslog32;
            this.propertyPageHeader1.Name = "propertyPageHeader1";
            this.propertyPageHeader1.TabStop = false;
            // 
            // DSyslogProperties
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Name = "DSyslogProperties";
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DSyslogProperties_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DSyslogProperties_ValidateData);
            this.Load += new System.EventHandler(this.DSyslogProperties_Load);
            this.tabProperties.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.panelSyslog.ResumeLayout(false);
            this.panelSyslog.PerformLayout();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
        #endregion
	}

}
