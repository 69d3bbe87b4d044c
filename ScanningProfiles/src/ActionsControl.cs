/*
 * A WinForms user control that shows alert actions as a checkable list and edits them for an
 * ActionProfile. Initialize rebuilds the rows and copies the profile's flags, recipient lists and
 * file path into the control. Each tick is kept as the row's StateImageIndex and read back by
 * position. The Configure button and double-click open a recipients or file dialog for the
 * selected row, then refresh the text column. Every user edit raises DataChanged so the host can
 * react.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;
using selmcrmi;
using selmcrmi.ProfilesSettings;
using selmcrmi.UsersSettings;
using ScanningProfiles.Properties;

namespace ScanningProfiles
{
	public class ActionsControl: System.Windows.Forms.UserControl
	{
		ActionProfile actionProfile;
		/// <summary>
		/// When true only the Archive row exists, so only Archive may be read or set; the other
		/// flag properties index rows that are not there.
		/// </summary>
		bool limitedActions = false;
		/// <summary>
		/// The recipient lists start null; their properties create an empty list on first read, so
		/// GetUsersList never sees null.
		/// </summary>
		List<Guid> emailUsers = null;
		List<Guid> emailGroups = null;
		List<Guid> netMessageUsers = null;
		List<Guid> netMessageGroups = null;
		List<Guid> smsUsers = null;
		List<Guid> smsGroups = null;
		/// <summary>
		/// Kept as a quoted path followed by parameters, the form EditFile builds and splits.
		/// </summary>
		string fileToExecute = null;
		System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.ListView lvActions;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ImageList imageListStates;
        private System.ComponentModel.IContainer components;

		
		#region Control Constructors
		/// <summary> 
		/// Constructor for ActionsControl
		/// </summary>
		public ActionsControl()
		{
			
			InitializeComponent();

		}
		#endregion
		public void Initialize(ActionProfile profile)
		{
			Initialize(profile, false);
		}
		/// <summary>
		/// Order matters: LoadList must build the rows before LoadData writes ticks into them by
		/// index.
		/// </summary>
		public void Initialize(ActionProfile profile, bool limitedActions)
		{
			this.limitedActions = limitedActions;
			this.actionProfile = profile;
			LoadList(limitedActions);
			LoadData();
		}

		/// <summary>
		/// Row order fixes the indices used everywhere: 0 Archive, 1 email, 2 net message, 3 SMS, 4
		/// run file, 5 SNMP. The second argument picks the icon, so the net and SMS rows use icons
		/// 3 and 2. State image 0 is unticked.
		/// </summary>
		private void LoadList(bool limitedActions)
		{
			this.lvActions.Items.Clear();

			ListViewItem lvi = this.lvActions.Items.Add(Resources.ActArchiveEvent, 0);
			lvi.SubItems.Add("");
			lvi.StateImageIndex = 0;
			if (!limitedActions)
			{
				lvi = this.lvActions.Items.Add(Resources.ActSendEmail, 1);
				lvi.SubItems.Add("");
				lvi.StateImageIndex = 0;

				lvi = this.lvActions.Items.Add(Resources.ActSendNetMessage, 3);
				lvi.SubItems.Add("");
				lvi.StateImageIndex = 0;

				lvi = this.lvActions.Items.Add(Resources.ActSendSMSMessage, 2);
				lvi.SubItems.Add("");
				lvi.StateImageIndex = 0;

				lvi = this.lvActions.Items.Add(Resources.ActRunFile, 4);
				lvi.SubItems.Add("");
				lvi.StateImageIndex = 0;

                lvi = this.lvActions.Items.Add(Resources.ActSendSnmpMessage, 5);
                lvi.SubItems.Add("");
                lvi.StateImageIndex = 0;
            }
		}

		private void ActionsControl_Load(object sender, System.EventArgs e)
		{
			if (DesignMode)
			{
				return;
			}	
		}

		/// <summary>
		/// With no profile, Archive defaults on and the other actions off; the recipient lists are
		/// left as they are.
		/// </summary>
		private void LoadData()
		{
			if (actionProfile != null)
			{
				Archive = actionProfile.Archive;
				if (!limitedActions)
				{
					SendEmail = actionProfile.SendEmailNotification;
					SendNetMessage = actionProfile.SendNetMessage;
					SendSMSMessage = actionProfile.SendSMSNotification;
					RunFile = actionProfile.RunFile;
				    FileToExecute = actionProfile.RunFilePath;
				    EmailGroups = actionProfile.EmailNotificationGroups;
				    EmailUsers = actionProfile.EmailNotificationUsers;
				    NetMessageGroups = actionProfile.NetMessageGroups;
				    NetMessageUsers = actionProfile.NetMessageUsers;
				    SmsGroups = actionProfile.SmsMessageGroups;
				    SmsUsers = actionProfile.SmsMessageUsers;
                    SendSNMPMessage = actionProfile.SendSNMPTrapsAlert;
				}
			}
			else
			{
				Archive = true;
				if (!limitedActions)
				{
					SendEmail = false;
					SendNetMessage = false;
					SendSMSMessage = false;
					RunFile = false;
                    FileToExecute = "";
                    SendSNMPMessage = false;
				}
			}
		    
			// Refreshing text before button state lets a reload also fix the Configure button for
			// whatever row is selected.
			this.UpdateActionsList();	
			this.UpdateDialog();
		}

		public bool ShowHeader
		{
			// The header counts as shown for any style other than None; the setter uses
			// Nonclickable for shown.
			get { return this.lvActions.HeaderStyle != ColumnHeaderStyle.None; }
			set 
			{ 
				if (value)
				{
					this.lvActions.HeaderStyle = ColumnHeaderStyle.Nonclickable;
				}
				else
				{
					this.lvActions.HeaderStyle = ColumnHeaderStyle.None;
				}			
			}
		}
		

		public bool Archive
		{
			get
			{
				// A row counts as ticked only at state image 1; 0 is unticked and image 2 of the
				// state list is never set here.
				return (this.lvActions.Items[0].StateImageIndex == 1);
			}
			set
			{
				this.lvActions.Items[0].StateImageIndex = value?1:0;
			}
		}
		public bool SendEmail
		{
			get
			{
                return (this.lvActions.Items[1].StateImageIndex == 1);
			}
			set
			{
                this.lvActions.Items[1].StateImageIndex = value ? 1 : 0;
			}
		}
		
		public bool SendNetMessage
		{
			get
			{
                return (this.lvActions.Items[2].StateImageIndex == 1);
			}
			set
			{
                this.lvActions.Items[2].StateImageIndex = value ? 1 : 0;
			}
		}

		public bool SendSMSMessage
		{
			get
			{
                return (this.lvActions.Items[3].StateImageIndex == 1);
			}
			set
			{
				this.lvActions.Items[3].StateImageIndex = value?1:0;
			}
		}

		public bool RunFile
		{
			get
			{
                return (this.lvActions.Items[4].StateImageIndex == 1);
			}
			set
			{
				this.lvActions.Items[4].StateImageIndex = value?1:0;
			}
		}

        public bool SendSNMPMessage
        {
            get
            {
                return (this.lvActions.Items[5].StateImageIndex == 1);
            }
            set
            {
                this.lvActions.Items[5].StateImageIndex = value ? 1 : 0;
            }
        }

		public List<Guid> EmailUsers
		{
			get
			{
				if (emailUsers == null)
				{
					emailUsers = new List<Guid>();
				}
				return emailUsers;
			}
			set
			{
				// A null assigned here is replaced by a new empty list on the next read.
				emailUsers = value;
			}
		}

		public List<Guid> EmailGroups
		{
			get
			{
				if (emailGroups == null)
				{
					emailGroups = new List<Guid>();
				}
				return emailGroups;
			}
			set
			{
				emailGroups = value;
			}
		}


		public List<Guid> NetMessageUsers
		{
			get
			{
				if (netMessageUsers == null)
				{
					netMessageUsers = new List<Guid>();
				}
				return netMessageUsers;
			}
			set
			{
				netMessageUsers = value;
			}
		}

		public List<Guid> NetMessageGroups
		{
			get
			{
				if (netMessageGroups == null)
				{
					netMessageGroups = new List<Guid>();
				}
				return netMessageGroups;
			}
			set
			{
				netMessageGroups = value;
			}
		}


		public List<Guid> SmsUsers
		{
			get
			{
				if (smsUsers == null)
				{
					smsUsers = new List<Guid>();
				}
				return smsUsers;
			}
			set
			{
				smsUsers = value;
			}
		}

		public List<Guid> SmsGroups
		{
			get
			{
				if (smsGroups == null)
				{
					smsGroups = new List<Guid>();
				}
				return smsGroups;
			}
			set
			{
				smsGroups = value;
			}
		}

		public string FileToExecute
		{
			get
			{
				return fileToExecute;
			}
			set
			{
				fileToExecute = value;
			}
		}
		
		public event EventHandler DataChanged;
        private void TriggerChange()
		{
			if (this.DataChanged != null)
			{
				// Subscribers get null event args.
				this.DataChanged(this, null);
			}
		}
		private void UpdateDialog()
		{
			// Enabled only for a single selected row that has settings: Archive (0) and SNMP (5)
			// have none to configure.
			this.btnConfigure.Enabled = this.lvActions.SelectedItems.Count == 1 && 
				!this.lvActions.SelectedIndices.Contains(0) &&
                !this.lvActions.SelectedIndices.Contains(5);
		}
		private void UpdateActionsList()
		{
			if (!limitedActions)
			{
                // One manager instance serves the three lookups of this refresh.
                UsersManager crmiUsersManager = new UsersManager();
				this.lvActions.Items[1].SubItems[1].Text = GetUsersList(crmiUsersManager, EmailGroups, EmailUsers);
				this.lvActions.Items[2].SubItems[1].Text = GetUsersList(crmiUsersManager, NetMessageGroups, NetMessageUsers);
				this.lvActions.Items[3].SubItems[1].Text = GetUsersList(crmiUsersManager, SmsGroups, SmsUsers);
                this.lvActions.Items[4].SubItems[1].Text = GetFileToExecuteText();
			}
		}

        /// <summary>
        /// Groups come first, then users; ids that resolve to nothing are skipped. Names are joined
        /// with a leading ", " that Trim removes, so group Admins and user Bob give "Admins, Bob".
        /// With nothing found the result is the bracketed no-recipients text.
        /// </summary>
        private string GetUsersList(UsersManager crmiUsersManager, List<Guid> groups, List<Guid> users)
		{
			string list = "";
			foreach (Guid id in groups)
			{
				Group grp = crmiUsersManager.GetGroupById(id);
				if (grp != null)
				{
					list = list + ", " + grp.Name;
				}
			}

			foreach (Guid id in users)
			{
				User usr = crmiUsersManager.GetUserById(id);
				if (usr != null)
				{
					list = list + ", " + usr.Name;
				}
			}
			

			if (list.Length == 0)
			{
				list = "<" + Resources.NoRecipents + ">";
			}
			return list.Trim(", ".ToCharArray());
		}

		private string GetFileToExecuteText()
		{
		    return !string.IsNullOrEmpty(FileToExecute) ? FileToExecute : "<" + Resources.NoFileConfigured + ">";
		}

		/// <summary>
		/// The dialog starts from the current lists; on OK its lists replace them, the row text is
		/// refreshed and DataChanged fires. Cancel changes nothing here.
		/// </summary>
		public void EditEmailUsers()
		{
			DSelectUsersAndGroups ds = new DSelectUsersAndGroups();
			ds.SelectedGroups = EmailGroups;
			ds.SelectedUsers = EmailUsers;
			if (ds.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				EmailGroups = ds.SelectedGroups;
				EmailUsers = ds.SelectedUsers;
				this.UpdateActionsList();
				this.TriggerChange();
			}
		}

		public void EditNetUsers()
		{
			DSelectUsersAndGroups ds = new DSelectUsersAndGroups();
			ds.SelectedGroups = NetMessageGroups;
			ds.SelectedUsers = NetMessageUsers;
			if (ds.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				NetMessageGroups = ds.SelectedGroups;
				NetMessageUsers = ds.SelectedUsers;
				this.UpdateActionsList();
				this.TriggerChange();
			}
		}

		public void EditSMSUsers()
		{
			DSelectUsersAndGroups ds = new DSelectUsersAndGroups();
			ds.SelectedGroups = SmsGroups;
			ds.SelectedUsers = SmsUsers;
			if (ds.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				SmsGroups = ds.SelectedGroups;
				SmsUsers = ds.SelectedUsers;
				this.UpdateActionsList();
				this.TriggerChange();
			}
		}

		public void EditFile()
		{
			DFileToExecute dfte = new DFileToExecute();

			if (!string.IsNullOrEmpty(FileToExecute))
			{
				// Splitting on quotes drops the quote marks: "\"C:\\a.exe\" -x" gives "C:\\a.exe"
				// and " -x", the second keeping its leading space.
				string [] tokens = FileToExecute.Split("\"".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (tokens.Length > 0)
				{
					dfte.SelectedFile = tokens[0];
				}
				if (tokens.Length > 1)
				{
					dfte.SelectedFileParameters = tokens[1];
				}
			}
			if (dfte.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// An empty file choice clears the path, which shows the no-file text on the row.
				if (dfte.SelectedFile.Length == 0)
				{
					FileToExecute = "";
				}
				else
				{
					FileToExecute = "\"" + dfte.SelectedFile + "\" " + dfte.SelectedFileParameters;
				}

				this.UpdateActionsList();
				this.TriggerChange();
			}
		}

		private void lvActions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UpdateDialog();
		}

		private void btnConfigure_Click(object sender, System.EventArgs e)
		{
			if (this.lvActions.SelectedIndices.Count == 1)
			{
				// Row 0 has nothing to edit; row 5 is reachable by double-click even though the
				// button is disabled for it.
				switch (this.lvActions.SelectedIndices[0])
				{
					case 0:
						break;
					

					case 1:
						EditEmailUsers();
						break;

					case 2:
						EditNetUsers();
						break;

					case 3:
						EditSMSUsers();
						break;

					case 4:
						EditFile();
						break;

                    case 5:
                        ShowInfoMessageSNMP();
                        break;
					default:
						break;
						
				}
			}
		}

        private void ShowInfoMessageSNMP()
        {
            MsgBox.Show(Resources.SnmpInfo, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

		private void lvActions_DoubleClick(object sender, EventArgs e)
		{
			// The hit test uses the cursor position because DoubleClick carries no coordinates.
			ListViewHitTestInfo info = this.lvActions.HitTest(this.lvActions.PointToClient(Cursor.Position));
			if (info.Item != null)
			{
				// Clicks on the tick box are skipped because MouseDown has already toggled it.
				if (info.Location != ListViewHitTestLocations.StateImage)
				{
					btnConfigure_Click(sender, e);
				}
			}

			
		}

		private void lvActions_MouseDown(object sender, MouseEventArgs e)
		{
			ListViewHitTestInfo info = this.lvActions.HitTest(e.X, e.Y);
			// Only the tick box area toggles; clicks elsewhere just select the row.
			if (info.Location == ListViewHitTestLocations.StateImage)
			{
				try
				{
					// Any exception from the toggle is swallowed, and DataChanged is raised
					// regardless. The state image is the tick (Mono does not tie it to Checked).
					info.Item.StateImageIndex = info.Item.StateImageIndex == 1 ? 0 : 1;
				}
				catch {}
				this.TriggerChange();
			}
		}

		private void lvActions_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				if (this.lvActions.SelectedItems.Count == 1)
				{
					// Space toggles the single selected row, the keyboard match of clicking its
					// tick box.
					this.lvActions.SelectedItems[0].StateImageIndex = this.lvActions.SelectedItems[0].StateImageIndex == 1 ? 0 : 1;
					this.TriggerChange();
				}
			}
		}

		private void ActionsControl_Resize(object sender, EventArgs e)
		{
			// The first column takes half the list width and the second 4 pixels less: a 300-pixel
			// list gives 150 and 146.
			this.lvActions.Columns[0].Width = this.lvActions.Width / 2;
			this.lvActions.Columns[1].Width = this.lvActions.Columns[0].Width - 4;
		}

		#region Windows Forms Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// The six rows loaded here from resources are cleared and rebuilt by LoadList when
		/// Initialize runs.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionsControl));
            this.btnConfigure = new System.Windows.Forms.Button();
            this.lvActions = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.imageListStates = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // btnConfigure
            // 
            resources.ApplyResources(this.btnConfigure, "btnConfigure");
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.UseVisualStyleBackColor = true;
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // lvActions
            // 
            resources.ApplyResources(this.lvActions, "lvActions");
            this.lvActions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvActions.FullRowSelect = true;
            this.lvActions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvActions.HideSelection = false;
            this.lvActions.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvActions.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvActions.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvActions.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvActions.Items3"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvActions.Items4"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lvActions.Items5")))});
            this.lvActions.MultiSelect = false;
            this.lvActions.Name = "lvActions";
            this.lvActions.ShowItemToolTips = true;
            this.lvActions.SmallImageList = this.imageList;
            this.lvActions.StateImageList = this.imageListStates;
            this.lvActions.UseCompatibleStateImageBehavior = false;
            this.lvActions.View = System.Windows.Forms.View.Details;
            this.lvActions.DoubleClick += new System.EventHandler(this.lvActions_DoubleClick);
            this.lvActions.SelectedIndexChanged += new System.EventHandler(this.lvActions_SelectedIndexChanged);
            this.lvActions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvActions_KeyDown);
            this.lvActions.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvActions_MouseDown);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Archive16.ico");
            this.imageList.Images.SetKeyName(1, "AlertingOptions16.ico");
            this.imageList.Images.SetKeyName(2, "Sms16.ico");
            this.imageList.Images.SetKeyName(3, "Network16.ico");
            this.imageList.Images.SetKeyName(4, "Run16.ico");
            this.imageList.Images.SetKeyName(5, "SNMPTraps.ico");
            // 
            // imageListStates
            // 
            this.imageListStates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStates.ImageStream")));
            this.imageListStates.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStates.Images.SetKeyName(0, "stateUnchecked.ico");
            this.imageListStates.Images.SetKeyName(1, "stateChecked.ico");
            this.imageListStates.Images.SetKeyName(2, "stateIntermediar.ico");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnConfigure);
            this.Controls.Add(this.lvActions);
            this.Name = "ActionsControl";
            this.Load += new System.EventHandler(this.ActionsControl_Load);
            this.Resize += new System.EventHandler(this.ActionsControl_Resize);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
