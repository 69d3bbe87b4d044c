/*
 * Edits the audit settings through a property page with one switch that enables auditing and one
 * box for the path of the audit log file. On load, Initialize copies the shared settings object
 * into the controls and then clears IsDirty. Editing either control sets IsDirty again.
 * ValidateData and SaveData act on the path only while the path box is enabled, and unchecking the
 * switch disables that box.
 */
namespace ConfigAudit {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using CalvaTro;
    using CommonUtils;
    using CommonUtils.PropertyPage;
    using selmcrmi;
    /// <summary>
	/// Summary description for DAuditProperties.
	/// </summary>
	public class DAuditProperties : PropertyPageBase {
        /// <summary>
        /// Default log file name, used under Config.DebugFolder when no path is stored.
        /// </summary>
        private const string auditLogName = "esmaudit.csv";
        
		/// <summary> 
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components = null;
        private TabPage tabPageGeneral;
        private PropertyPageHeader propertyPageHeader;
        private CheckBox chkAudit;
        private Label lblDescription;
        private Label lblLogPath;
        private TextBox edLogPath;
        private Button btnBrowse;
        private SaveFileDialog saveFileDialog;

        public DAuditProperties() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        #region Private Functions
        private void Initialize() {
            try {
                chkAudit.Checked = NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.Enable;
                // A null or empty stored path falls back to the debug folder plus the default
                // name, so a folder D gives "D\esmaudit.csv".
                edLogPath.Text = !String.IsNullOrEmpty(NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.Path)
                    ? NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.Path : String.Format("{0}\\{1}", Config.DebugFolder, auditLogName);
                // Seeds the save dialog so that Browse opens at the current file's folder with its
                // name filled in.
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(edLogPath.Text);
                saveFileDialog.FileName = Path.GetFileName(edLogPath.Text);

                // Setting Checked and Text above can fire handlers that set IsDirty, so the flag
                // is cleared last to mark the loaded values as unchanged.
                IsDirty = false;
            } catch(Exception e) {
                LANDETROLog.LogError("Exception: {0}", e.Message);
            }
        }

        private void DisableControls(bool disable) {
            // The parameter is inverted here because the Enabled properties take the opposite
            // sense.
            bool enabled = !disable;
            lblLogPath.Enabled = enabled;
            edLogPath.Enabled = enabled;
            btnBrowse.Enabled = enabled;
        }
        #endregion

        #region Events
        private void DAuditProperties_Load(object sender, EventArgs e) {
            Initialize();
        }

        private void DAuditProperties_SaveData(bool isNew, PropertyPageBase sender) {
            try {
                NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.Enable = chkAudit.Checked;
                // The path is stored and the audit reset only while the path box is enabled; a
                // disabled box leaves the stored path as it was.
                if(edLogPath.Enabled) {
                    NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.Path = edLogPath.Text;
                    // Reset Audit to reflect last changes...
                    EventsManagerAudit.Audit.Reset();
                }
                EventsManagerAudit.AuditOperation.LogInfo("Audit : Check State", (chkAudit.Checked ? "Enabled" : "Dislabed"));
            } catch(Exception ex) {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        private bool DAuditProperties_ValidateData() {
            try {
                // Writing the trimmed text back can raise TextChanged and so mark the page dirty.
                edLogPath.Text = edLogPath.Text.Trim();
                if(edLogPath.Enabled) {
                    // Only the folder must exist, not the file. A bare name such as "log.csv" has
                    // an empty directory part and is rejected.
                    if(String.IsNullOrEmpty(edLogPath.Text) ||
                        !Directory.Exists(Path.GetDirectoryName(edLogPath.Text))) {
                        MsgBox.Show(Properties.Resources.InvalidPath, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        edLogPath.Focus();
                        return false;
                    }
                }
                return true;
            }
            catch (Exception e) {
                LANDETROLog.LogError("Exception: {0}", e.Message);
                // Any exception counts as failed validation and is only logged.
                return false;
            }
        }
        
        private void OnChange(object sender, EventArgs e) {
            IsDirty = true;
        }

        private void chkAudit_CheckedChanged(object sender, EventArgs e) {
            // Keeps the path controls usable only while auditing is checked.
            DisableControls(!chkAudit.Checked);
            OnChange(sender, e);
        }

        private void btnBrowse_Click(object sender, EventArgs e) {
            if(saveFileDialog.ShowDialog() == DialogResult.OK) {
                // Setting the text raises TextChanged, which marks the page dirty.
                edLogPath.Text = saveFileDialog.FileName;
            }
        }
		#endregion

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

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DAuditProperties));
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.edLogPath = new System.Windows.Forms.TextBox();
            this.chkAudit = new System.Windows.Forms.CheckBox();
            this.propertyPageHeader = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblLogPath = new System.Windows.Forms.Label();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.tabProperties.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageGeneral);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.btnBrowse);
            this.tabPageGeneral.Controls.Add(this.edLogPath);
            this.tabPageGeneral.Controls.Add(this.chkAudit);
            this.tabPageGeneral.Controls.Add(this.propertyPageHeader);
            this.tabPageGeneral.Controls.Add(this.lblDescription);
            this.tabPageGeneral.Controls.Add(this.lblLogPath);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // edLogPath
            // 
            resources.ApplyResources(this.edLogPath, "edLogPath");
            this.edLogPath.Name = "edLogPath";
            this.edLogPath.TextChanged += new System.EventHandler(this.OnChange);
            // 
            // chkAudit
            // 
            resources.ApplyResources(this.chkAudit, "chkAudit");
            this.chkAudit.Name = "chkAudit";
            this.chkAudit.UseVisualStyleBackColor = true;
            this.chkAudit.CheckedChanged += new System.EventHandler(this.chkAudit_CheckedChanged);
            // 
            // propertyPageHeader
            // 
            resources.ApplyResources(this.propertyPageHeader, "propertyPageHeader");
            this.propertyPageHeader.Image = global::ConfigAudit.Properties.Resources.Logging32;
            this.propertyPageHeader.Name = "propertyPageHeader";
            this.propertyPageHeader.TabStop = false;
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // lblLogPath
            // 
            resources.ApplyResources(this.lblLogPath, "lblLogPath");
            this.lblLogPath.Name = "lblLogPath";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.FileName = "esmaudit.csv";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // DAuditProperties
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Name = "DAuditProperties";
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DAuditProperties_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DAuditProperties_ValidateData);
            this.Load += new System.EventHandler(this.DAuditProperties_Load);
            this.tabProperties.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion        
	}
}
