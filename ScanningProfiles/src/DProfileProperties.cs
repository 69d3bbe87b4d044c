/*
 * A property page for editing a profile's name and description. The profile object is the one held
 * in the base class's DataObject. On Load it fills the text boxes from the profile and sets the
 * window title, and any edit to the name, description or type combo marks the page dirty. Before
 * saving, validation trims the name, rejects an empty one, and asks the profiles manager whether
 * another profile of the same ProfileType already has that name. Save then copies the name,
 * description and ProfileType back onto the profile. ProfilesManager must be set before validation
 * runs.
 */
using System;
using System.Windows.Forms;
using CommonUtils.PropertyPage;

namespace ScanningProfiles
{
    /// <summary>
    /// Summary description for DProfileProperties.
    /// </summary>
    public class DProfileProperties : CommonUtils.PropertyPage.PropertyPageBase
    {
        /// <summary>
        /// Set through the write-only ProfilesManager property and used only for the duplicate-name
        /// lookup.
        /// </summary>
        private selmcrmi.ProfilesSettings.ProfilesManager crmiProfilesManager;
        /// <summary>
        /// Supplied by the caller; it scopes the duplicate-name lookup and is written to the
        /// profile on save.
        /// </summary>
        private selmcrmi.ProfilesSettings.ProfileType profileType;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader1;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox edDescription;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edName;
        private System.Windows.Forms.Label label1;

        #region public methods
        public DProfileProperties()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }  

        #endregion

        #region private methods
        private void DProfileProperties_Load(object sender, System.EventArgs e)
        {
            // DataObject must hold a Profile here, because the as-cast yields null otherwise and
            // the next line would fail.
            selmcrmi.ProfilesSettings.Profile actionProfile = this.DataObject as selmcrmi.ProfilesSettings.Profile;

            this.edName.Text = actionProfile.Name;
            this.edDescription.Text = actionProfile.Description;
            
            if(this.IsNew)
            {
                this.Text = Properties.Resources.NewProfile;
            }
            else
            {
                this.Text = actionProfile.Name + " " + Properties.Resources.Properties;
                // Filling the text boxes above raises TextChanged, which sets IsDirty through
                // ValueChanged, so an existing profile is reset to clean here while a new one
                // stays dirty.
                this.IsDirty = false;
            }
            
            // Selecting the whole name lets the user's first keystroke replace it.
            edName.SelectAll();
        }

        #endregion

        #region public properties
        public selmcrmi.ProfilesSettings.ProfilesManager ProfilesManager
        {
            set{ this.crmiProfilesManager = value; }
        }
        
        public selmcrmi.ProfilesSettings.ProfileType ProfileType
        {
            get{ return this.profileType; }
            set{ this.profileType = value; }
        }
        #endregion

        #region events

        private void DProfileProperties_SaveData(bool isNew, CommonUtils.PropertyPage.PropertyPageBase sender)
        {
            // save data
            selmcrmi.ProfilesSettings.Profile profile = DataObject as selmcrmi.ProfilesSettings.Profile;
            
            profile.Name = this.edName.Text;
            profile.Description = this.edDescription.Text;
            profile.Type = ProfileType;
        }

        private bool DProfileProperties_ValidateData()
        {
            // The trimmed name is written back so both this check and SaveData see it, for example
            // "  Scan A " becomes "Scan A". The write can itself mark the page dirty.
            this.edName.Text = this.edName.Text.Trim();

            // validate data            
            if( this.edName.Text.Length == 0 )
            {
                CommonUtils.MsgBox.Show(Properties.Resources.InvalidProfileName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.edName.Focus();
                return false;
            }

            // Make sure that the profile name is not already used
            selmcrmi.ProfilesSettings.Profile profile = this.crmiProfilesManager.GetProfileByName(this.edName.Text, ProfileType);

            // A match with the same Id is the profile being edited, so keeping its own name
            // passes, and only a different profile with that name and type is rejected.
            if(profile != null && profile.Id != (DataObject as selmcrmi.ProfilesSettings.Profile).Id)
            {
                CommonUtils.MsgBox.Show(Properties.Resources.ProfileExists, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.edName.Focus();
                return false;
            }
            
            return true;
        }

        private void ValueChanged(object sender, System.EventArgs e)
        {
            // Shared by the name, description and type controls, so any change enables saving.
            this.IsDirty = true;
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Child components are released only on explicit disposal, not on the finalizer path.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// This method is required for Windows Form Designer support.
        /// Do not change the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DProfileProperties));
			this.tabPageGeneral = new System.Windows.Forms.TabPage();
			this.cbType = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.edDescription = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.edName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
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
			this.tabPageGeneral.Controls.Add(this.cbType);
			this.tabPageGeneral.Controls.Add(this.label9);
			this.tabPageGeneral.Controls.Add(this.label5);
			this.tabPageGeneral.Controls.Add(this.edDescription);
			this.tabPageGeneral.Controls.Add(this.label2);
			this.tabPageGeneral.Controls.Add(this.edName);
			this.tabPageGeneral.Controls.Add(this.label1);
			this.tabPageGeneral.Controls.Add(this.propertyPageHeader1);
			resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
			this.tabPageGeneral.Name = "tabPageGeneral";
			this.tabPageGeneral.UseVisualStyleBackColor = true;
			// 
			// cbType
			// 
			this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbType.FormattingEnabled = true;
			this.cbType.Items.AddRange(new object[] {
															resources.GetString("cbType.Items"),
															resources.GetString("cbType.Items1"),
															resources.GetString("cbType.Items2")});
			resources.ApplyResources(this.cbType, "cbType");
			this.cbType.Name = "cbType";
			this.cbType.SelectedIndexChanged += new System.EventHandler(this.ValueChanged);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// label5
			// 
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// edDescription
			// 
			this.edDescription.AcceptsReturn = true;
			resources.ApplyResources(this.edDescription, "edDescription");
			this.edDescription.Name = "edDescription";
			this.edDescription.TextChanged += new System.EventHandler(this.ValueChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// edName
			// 
			resources.ApplyResources(this.edName, "edName");
			this.edName.Name = "edName";
			this.edName.TextChanged += new System.EventHandler(this.ValueChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// propertyPageHeader1
			// 
			resources.ApplyResources(this.propertyPageHeader1, "propertyPageHeader1");
			this.propertyPageHeader1.Image = ((System.Drawing.Image)(resources.GetObject("propertyPageHeader1.Image")));
			this.propertyPageHeader1.Name = "propertyPageHeader1";
			this.propertyPageHeader1.TabStop = false;
			// 
			// DProfileProperties
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Name = "DProfileProperties";
			this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DProfileProperties_SaveData);
			this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DProfileProperties_ValidateData);
			this.Load += new System.EventHandler(this.DProfileProperties_Load);
			this.tabProperties.ResumeLayout(false);
			this.tabPageGeneral.ResumeLayout(false);
			this.tabPageGeneral.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
    }
}
