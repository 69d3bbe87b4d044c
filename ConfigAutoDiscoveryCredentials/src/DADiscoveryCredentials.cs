/*
 * Edits the auto-discovery user name and password kept in AuthenticationSettings. Load fills both
 * boxes and clears IsDirty, and any later edit sets it again. ValidateData rejects a blank user
 * name, and SaveData writes the values back.
 */
using System;
using System.Windows.Forms;

using selmcrmi.Authentication;
using CommonUtils;
using CommonUtils.PropertyPage;

namespace ConfigAutoDiscoveryCredentials
{
    public partial class DADiscoveryCredentials : PropertyPageBase
    {
        #region Members
        /// <summary>
        /// The password box is loaded with this text instead of the stored password. SaveData
        /// compares against it.
        /// </summary>
        string pass = "DummyPassword"; 
        #endregion


        public DADiscoveryCredentials()
        {
            InitializeComponent();
        }

        #region Methods
        private void DADiscoveryCredentials_Load(object sender, EventArgs e)
        {
            LoadSettings();

            // Filling the boxes in LoadSettings fires the TextChanged handlers, which set IsDirty.
            // Clearing it afterwards keeps a freshly opened dialog clean.
            IsDirty = false;
        }

        private void LoadSettings()
        {
            txtBoxUsername.Text = AuthenticationSettings.AutoDiscoveryUser;
            txtBoxPass.Text = pass;
        }

        #region GUI events
        private void tabPageGeneral_Click(object sender, EventArgs e)
        {

        } 

        private void txtBoxUsername_TextChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }
        private void txtBoxPass_TextChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }
        #endregion
        #endregion

        #region Rule processing events
        bool DADiscoveryCredentials_ValidateData()
        {
            // Trimming only affects this check: "  " counts as empty, but SaveData stores the text
            // untrimmed.
            if (txtBoxUsername.Text.Trim().Length == 0)
            {
                MsgBox.Show(Properties.Resources.InvalidUsername, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        void DADiscoveryCredentials_SaveData(bool isNew, PropertyPageBase sender)
        {
            // The user name is always written, even when unchanged.
            AuthenticationSettings.AutoDiscoveryUser = txtBoxUsername.Text;
            // The field shows the placeholder until a new password is typed; the stored one is kept.
            if (txtBoxPass.Text != pass)
                AuthenticationSettings.AutoDiscoveryPass = txtBoxPass.Text;
        }
        #endregion

    }
}
