/*
 * Edits the default action settings for six fixed classification profiles through a property page.
 * The constructor looks up each profile by name and creates any that are missing. The Load handler
 * then reloads the list and selects the first combo entry. Each combo change writes the edits for
 * the profile being left back into its object before the shared ActionsControl shows the next one.
 * Saving flushes the visible profile and writes every profile back through the manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils.PropertyPage;
using ScanningProfiles;
using selmcrmi.ProfilesSettings;
using selmcrmi;
using CommonUtils;

namespace ConfigDefaultArchiving
{
    public partial class DEditDefaults : PropertyPageBase
    {
        private ProfilesManager crmiProfiles;
        /// <summary>
        /// Holds the profiles in the same order as the combo items, so a combo index is also an
        /// index into this list.
        /// </summary>
        private List<ActionProfile> profiles;
        /// <summary>
        /// Index of the profile whose values the ActionsControl now holds. It is -1 until the first
        /// selection, which tells the selection handler that there is nothing to save yet.
        /// </summary>
        private int selectedIdx;
        
        public DEditDefaults()
        {
            InitializeComponent();
            crmiProfiles = new ProfilesManager();
            LoadProfiles();
            selectedIdx=-1;
        }
       
        private void DEditDefaults_Load(object sender, EventArgs e)
        {
            // Replaces the list built in the constructor with the one this call returns. Every
            // later lookup by combo index reads from this list.
            profiles = crmiProfiles.GetConfigActionProfiles();
            if ((cbProfiles.SelectedIndex == -1) && (cbProfiles.Items.Count > 0))
            {
                // Setting the index raises SelectedIndexChanged while selectedIdx is still -1, so
                // that handler shows profile 0 without saving anything first.
                cbProfiles.SelectedIndex = 0;
                selectedIdx = 0;

            }
            
        }

        private void LoadProfiles()
        {
            profiles = new List<ActionProfile>();
            LoadProfile("<!Critical!>");
            LoadProfile("<!High!>");
            LoadProfile("<!Medium!>");
            LoadProfile("<!Low!>");
            LoadProfile("<!Unclassified!>");
            LoadProfile("<!Noise!>");
        }

        private void LoadProfile(string name)
        {
            ActionProfile ap = crmiProfiles.GetActionProfileByName(name);
            // The null result is added anyway so the slot keeps its position. AddNewProfile then
            // replaces it at the same index.
            profiles.Add(ap);
            if (ap == null)
                AddNewProfile(profiles.Count - 1, name);
        }
        
        private void AddNewProfile(int idx, string name)
        {
            ActionProfile profile = new ActionProfile();
            profile.Name = name;
            profile.IsDefaultProfile = true;
            crmiProfiles.AddActionProfile(profile);
            // Reads the profile back by name after adding it, so the list holds the instance the
            // manager returns rather than the local object.
            profiles[idx] = crmiProfiles.GetActionProfileByName(name);

        }

        private void SaveProfileData()
        {
            profiles[selectedIdx].Archive = actionsControl.Archive;
            // Archive is copied for every profile. The notification fields are copied only for the
            // first three entries. For example, with entry 4 selected, only Archive changes.
            if (selectedIdx < 3)
            {
                profiles[selectedIdx].SendEmailNotification = actionsControl.SendEmail;
                profiles[selectedIdx].EmailNotificationGroups = actionsControl.EmailGroups;
                profiles[selectedIdx].EmailNotificationUsers = actionsControl.EmailUsers;
                profiles[selectedIdx].SendNetMessage = actionsControl.SendNetMessage;
                profiles[selectedIdx].NetMessageGroups = actionsControl.NetMessageGroups;
                profiles[selectedIdx].NetMessageUsers = actionsControl.NetMessageUsers;
                profiles[selectedIdx].SendSMSNotification = actionsControl.SendSMSMessage;
                profiles[selectedIdx].SmsMessageGroups = actionsControl.SmsGroups;
                profiles[selectedIdx].SmsMessageUsers = actionsControl.SmsUsers;
                profiles[selectedIdx].RunFile = actionsControl.RunFile;
                profiles[selectedIdx].RunFilePath = actionsControl.FileToExecute;
                profiles[selectedIdx].SendSNMPTrapsAlert = actionsControl.SendSNMPMessage;
            }
        }

        private void actionsControl_DataChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void cbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The control still shows the previous profile's edits at this point, so they are
            // written back before the control is reinitialised.
            if (selectedIdx != -1)
            {
                SaveProfileData();
            }
            selectedIdx = cbProfiles.SelectedIndex;

            // The second argument is true for entry 3 and every entry after it, the same split
            // SaveProfileData uses.
            actionsControl.Initialize(profiles[selectedIdx], selectedIdx>=3);
        }

 
        #region PropertyPanelBase
        private void DEditDefaults_SaveData(bool isNew, PropertyPageBase sender)
        {
            // Edits to the visible profile exist only in the control until this call, so it must
            // run before the loop.
            SaveProfileData();
            foreach (ActionProfile profile in profiles)
                crmiProfiles.UpdateActionProfile(profile);
            EventsManagerAudit.Audit.LogInfo(Properties.Resources.AuditUpdateActions);
            EventsManagerAudit.Audit.LogInfoDB(EventsManagerAudit.ActionType.Update, Properties.Resources.AuditUpdateActions);
            EventsManagerAudit.AuditOperation.LogInfo("Default classification: changed settings");
        }

        private void cbProfiles_DrawItem(object sender, DrawItemEventArgs e)
        {
                        
            e.DrawBackground();
            e.DrawFocusRectangle();
            if (e.Index < 0)
                return;
            // If the image list has fewer images than the combo has items, the later items are
            // drawn with no icon. Their text keeps the same offset.
            if (imageList.Images.Count > e.Index )
                e.Graphics.DrawImage(imageList.Images[e.Index], e.Bounds.Left, e.Bounds.Top);
            
            // Text starts one pixel past the image width. With 16-pixel images, it is drawn at
            // Left + 17.
            e.Graphics.DrawString(cbProfiles.Items[e.Index].ToString(), cbProfiles.Font, new SolidBrush(e.ForeColor), new RectangleF(e.Bounds.Left + imageList.ImageSize.Width + 1, e.Bounds.Top + 1, e.Bounds.Width, e.Bounds.Height));

        
        }

       private bool DEditDefaults_ValidateData()
        {
            // Every save is accepted without any checks.
            return true;
        }

        #endregion

      
    }
}
