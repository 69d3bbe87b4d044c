using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using CalvaTro;
using CalvaTro.UI;
using CommonUtils;
using CommonUtils.PropertyPage;
using selmcrmi;
using selmcrmi.ComputersSettings;
using Computers.Wizards;

namespace Computers
{
	/// <summary>
	/// The Computers page (idComputers): computer groups on the left, the selected group's computers
	/// on the right; opens NewComputerWizard, NewNetworkScan, DComputerProperties and the quick
	/// start window (request "initWizard"). Other requests: "closealertingnotification" (hide the
	/// alerting notice once a mail server is set), "startJobsTimer"/"stopJobsTimer" (the periodic
	/// refresh of the list, stopped while ImportExport imports settings), "refreshRightview".
	/// </summary>
	[Page]
	public class ComputersPage : PageControl
	{
		/// <summary>
		/// Calls here all go through this one manager; it is handed to the wizards so their changes
		/// show on reload.
		/// </summary>
		private ComputersManager crmiComputers = new ComputersManager();
		private List<ComputerInfo> computers = new List<ComputerInfo>();
		private UserRightsPolicy userRights;
		private ActionsNavigationPanel navCommonTasks;
		private ActionLinkLabel actionNewGroup;
		private ActionLinkLabel actionAddComputers;
		private ActionLinkLabel actionNetworkScan;
		private ActionLinkLabel actionProperties;
		private ActionLinkLabel actionQuickLaunch;
		private LinkLabel lnkAlertingNotification;
		private SplitContainer split;
		private TreeView tvGroups;
		private ListView lvComputers;
		private Timer jobsTimer;

		public ComputersPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Opens the link or local page named key in DataFolder\toolcfg_extraInfo.xml (/ExtraInfo/key):
		/// a web address as it is, anything else as a file under DataFolder\Templates.
		/// </summary>
		public static void OpenExtraInfoHtml(string key)
		{
			GlobalConfig gc = new GlobalConfig();
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				// Any failure here (a missing or malformed file, a key that is not a valid XPath
				// step, a target that cannot be started) ends in the catch below and is only
				// logged.
				xmlDoc.Load(gc.DataFolder + "\\toolcfg_extraInfo.xml");
				// key is appended as an element name under /ExtraInfo; only the first matching
				// node is used.
				XmlNode node = xmlDoc.SelectSingleNode("/ExtraInfo/" + key);
				if (node == null || node.InnerText.Trim().Length == 0)
				{
					LANDETROLog.LogWarning("No extra info named {0}", key);
					return;
				}
				string value = node.InnerText.Trim();
				// Values containing "://" go to the shell as they are; anything else is taken
				// relative to Templates, so "help.html" opens DataFolder\Templates\help.html.
				Process.Start(value.Contains("://") ? value : gc.DataFolder + "\\Templates\\" + value);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError("Could not open extra info {0}: {1}", key, ex.Message);
			}
		}

		public override void OnSelect()
		{
			EventsManagerAudit.AuditOperation.LogInfo("Computers : module selected", "");
			// Read again on each selection so a changed login policy applies the next time the
			// page is shown.
			userRights = Framework.GetSharedObject("loginUserRightsPolicy") as UserRightsPolicy;
			bool modify = CanModify;
			// RefreshGroups below narrows Add and Scan further to when a group is selected;
			// Properties follows the list selection.
			actionNewGroup.Enabled = actionAddComputers.Enabled = actionNetworkScan.Enabled = modify;
			RefreshGroups();
			UpdateAlertingNotification();
			base.OnSelect();
		}

		public override void OnLeave()
		{
			EventsManagerAudit.AuditOperation.LogInfo("Computers : module unselected", "");
			base.OnLeave();
		}

		public override object OnRequest(string senderId, string method, params object[] list)
		{
			// Only a string first argument counts as the action; other "select" requests fall
			// through to the base.
			if (method == "select" && list != null && list.Length > 0 && list[0] is string)
			{
				string action = (string)list[0];
				if (action == "initWizard")
				{
					Initializer.DQuickStart dlg = new Initializer.DQuickStart();
					dlg.Framework = Framework;
					dlg.ShowDialog();
					// The quick start may have created groups, so the tree is reloaded.
					RefreshGroups();
				}
				else if (action == "closealertingnotification")
					UpdateAlertingNotification();
			}
			else if (method == "startJobsTimer")
				jobsTimer.Start();
			else if (method == "stopJobsTimer")
				jobsTimer.Stop();
			else if (method == "refreshRightview")
				RefreshComputers();
			// Every request, handled here or not, is also passed to the base.
			return base.OnRequest(senderId, method, list);
		}

		private bool CanModify
		{
			get
			{
				// The timer tick and the tree selection can get here before OnSelect has read the
				// policy. No policy means no Modify right.
				if (userRights == null)
					userRights = Framework.GetSharedObject("loginUserRightsPolicy") as UserRightsPolicy;
				// All Modify bits must be set; other rights on EventSources.Computers do not allow
				// changes.
				return userRights != null && (userRights.GetRightPolicy("EventSources.Computers") & UserRightsPolicy.RightPolicy.Modify) == UserRightsPolicy.RightPolicy.Modify;
			}
		}

		private Guid SelectedGroupId
		{
			// Every node's Tag is the group Guid set in RefreshGroups; Guid.Empty means no group
			// is selected.
			get { return tvGroups.SelectedNode != null ? (Guid)tvGroups.SelectedNode.Tag : Guid.Empty; }
		}

		private void RefreshGroups()
		{
			// Read before Clear, which drops the selection.
			Guid selected = SelectedGroupId;
			tvGroups.BeginUpdate();
			tvGroups.Nodes.Clear();
			foreach (ComputerGroupInfo group in crmiComputers.GetComputersGroups())
			{
				TreeNode node = tvGroups.Nodes.Add(group.Name);
				node.Tag = group.Id;
				// The first group is selected, then replaced by the earlier group if it is still
				// listed. Each change fires AfterSelect, which reloads the computer list.
				if (group.Id == selected || tvGroups.SelectedNode == null)
					tvGroups.SelectedNode = node;
			}
			tvGroups.EndUpdate();
			// Also covers an empty tree, where no AfterSelect fires and the list must still be
			// emptied.
			RefreshComputers();
		}

		private void RefreshComputers()
		{
			// No group selected gives an empty list and disables Add and Scan below.
			computers = SelectedGroupId != Guid.Empty ? crmiComputers.GetComputers(SelectedGroupId) : new List<ComputerInfo>();
			computers.Sort((x, y) => string.Compare(x.Name, y.Name, true));
			lvComputers.BeginUpdate();
			lvComputers.Items.Clear();
			foreach (ComputerInfo c in computers)
			{
				ListViewItem item = lvComputers.Items.Add(c.Name);
				item.SubItems.Add(c.Enabled ? "Enabled" : "Disabled");
				item.SubItems.Add(c.InheritCredentials ? "Group credentials" : c.UserName);
				// The ComputerInfo itself is what DComputerProperties edits.
				item.Tag = c;
			}
			lvComputers.EndUpdate();
			actionAddComputers.Enabled = actionNetworkScan.Enabled = CanModify && SelectedGroupId != Guid.Empty;
			// The list was rebuilt with nothing selected, so Properties waits for a single-row
			// selection.
			actionProperties.Enabled = false;
		}

		/// <summary>Shown while no mail server is set for alerts; its link opens the alerting options.</summary>
		private void UpdateAlertingNotification()
		{
			lnkAlertingNotification.Visible = NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers.O_Servers._DObj.Objs.Count == 0;
		}

		private void NewGroup()
		{
			string name = AskName("New Computer Group", "Group name:");
			if (name == null)
				return;
			if (crmiComputers.GetGroupByName(name) != null)
			{
				MsgBox.Show("A group named " + name + " already exists.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			ComputerGroupInfo group = new ComputerGroupInfo();
			group.Name = name;
			crmiComputers.UpdateGroup(group);
			EventsManagerAudit.AuditOperation.LogInfo("Computers : Create group", name);
			RefreshGroups();
			// The new group is found by the Id it holds after UpdateGroup; if none matches, the
			// selection made by RefreshGroups stays.
			foreach (TreeNode node in tvGroups.Nodes)
			{
				if ((Guid)node.Tag == group.Id)
					tvGroups.SelectedNode = node;
			}
		}

		private void AddComputers()
		{
			NewComputerWizard wizard = new NewComputerWizard();
			wizard.CrmiComputersManager = crmiComputers;
			wizard.GroupId = SelectedGroupId;
			if (wizard.ShowDialog() == DialogResult.OK)
			{
				// Audited only when the wizard ends with OK.
				EventsManagerAudit.Audit.LogInfo(Properties.Resources.AuditAddComputer, string.Join(", ", wizard.Computers.ToArray()));
				RefreshComputers();
			}
		}

		private void NetworkScan()
		{
			NewNetworkScan wizard = new NewNetworkScan();
			wizard.CrmiComputers = crmiComputers;
			wizard.GroupId = SelectedGroupId;
			// Users without Modify can still run the scan, but read-only; the list is reloaded
			// either way.
			wizard.IsReadOnly = !CanModify;
			wizard.ShowDialog();
			RefreshComputers();
		}

		private void EditComputer()
		{
			// A double-click with several rows selected does nothing.
			if (lvComputers.SelectedItems.Count != 1)
				return;
			DComputerProperties dlg = new DComputerProperties();
			// A missing or non-bool license flag counts as false.
			dlg.IsW3CEnabled = Framework.GetSharedObject("licHasW3C") is bool && (bool)Framework.GetSharedObject("licHasW3C");
			dlg.IsSyslogsEnable = Framework.GetSharedObject("licHasSyslog") is bool && (bool)Framework.GetSharedObject("licHasSyslog");
			dlg.Initialize(false, !CanModify, lvComputers.SelectedItems[0].Tag);
			// Changes are written by dlgComputerProperties_SaveData while the dialog is open; the
			// list is reloaded after it closes.
			dlg.SaveData += new PropertyPageBase.SaveDataDelegate(dlgComputerProperties_SaveData);
			dlg.ShowDialog();
			RefreshComputers();
		}

		private void dlgComputerProperties_SaveData(bool isNew, PropertyPageBase sender)
		{
			ComputerInfo computer = (ComputerInfo)sender.DataObject;
			crmiComputers.UpdateComputer(computer);
			EventsManagerAudit.AuditOperation.LogInfo("Computers : Edit computer", computer.Name);
		}

		/// <summary>A one-line name prompt; null when cancelled or left empty.</summary>
		private static string AskName(string title, string prompt)
		{
			using (Form f = new Form())
			{
				Label l = new Label();
				l.Text = prompt;
				l.Location = new Point(12, 15);
				l.AutoSize = true;
				TextBox t = new TextBox();
				t.Location = new Point(100, 12);
				t.Size = new Size(200, 20);
				Button ok = new Button();
				ok.Text = "OK";
				ok.Location = new Point(144, 45);
				ok.DialogResult = DialogResult.OK;
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.Location = new Point(225, 45);
				cancel.DialogResult = DialogResult.Cancel;
				f.Controls.AddRange(new Control[] { l, t, ok, cancel });
				f.AcceptButton = ok;
				f.CancelButton = cancel;
				f.Text = title;
				f.ClientSize = new Size(312, 80);
				f.FormBorderStyle = FormBorderStyle.FixedDialog;
				f.MaximizeBox = f.MinimizeBox = f.ShowInTaskbar = false;
				f.StartPosition = FormStartPosition.CenterParent;
				// Whitespace-only input counts as empty; the returned name is trimmed.
				return f.ShowDialog() == DialogResult.OK && t.Text.Trim().Length > 0 ? t.Text.Trim() : null;
			}
		}

		/// <summary>
		/// Links appear in the panel in the order this is called.
		/// </summary>
		private ActionLinkLabel Action(string text, LinkLabelLinkClickedEventHandler clicked)
		{
			ActionLinkLabel a = new ActionLinkLabel();
			a.Text = text;
			a.AutoSize = true;
			a.LinkBehavior = LinkBehavior.AlwaysUnderline;
			a.LinkColor = a.VisitedLinkColor = Color.RoyalBlue;
			a.LinkClicked += clicked;
			navCommonTasks.ActionsList.Add(a);
			return a;
		}

		private void InitializeComponent()
		{
			this.navCommonTasks = new ActionsNavigationPanel();
			this.split = new SplitContainer();
			this.tvGroups = new TreeView();
			this.lvComputers = new ListView();
			this.lnkAlertingNotification = new LinkLabel();
			this.jobsTimer = new Timer();
			this.navigationControl.SuspendLayout();
			this.panelPageContent.SuspendLayout();
			this.SuspendLayout();

			this.navCommonTasks.Title = "Common Tasks:";
			this.navCommonTasks.BackColor = SystemColors.Window;
			this.navCommonTasks.Dock = DockStyle.Top;
			this.actionNewGroup = Action("New computer group", (s, e) => NewGroup());
			this.actionAddComputers = Action("Add computers", (s, e) => AddComputers());
			this.actionNetworkScan = Action("Scan the network", (s, e) => NetworkScan());
			this.actionProperties = Action("Computer properties", (s, e) => EditComputer());
			this.actionQuickLaunch = Action("Open Quick Launch", (s, e) => OnRequest(ID, "select", "initWizard"));
			this.actionQuickLaunch.StartsGroup = true;
			this.navigationControl.Controls.Add(this.navCommonTasks);
			this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);

			this.lnkAlertingNotification.Dock = DockStyle.Top;
			this.lnkAlertingNotification.Height = 24;
			this.lnkAlertingNotification.BackColor = SystemColors.Info;
			this.lnkAlertingNotification.TextAlign = ContentAlignment.MiddleLeft;
			this.lnkAlertingNotification.Text = "Alerting options are not configured: no alert e-mail can be sent. Configure them now.";
			this.lnkAlertingNotification.LinkClicked += (s, e) => Framework.SendRequest("idComputers", "idConfigAlerts", "select", true, "properties");

			this.split.Dock = DockStyle.Fill;
			// The group tree keeps its 200 pixels when the page is sized (the list gets the rest).
			this.split.Size = new Size(800, 600);
			this.split.FixedPanel = FixedPanel.Panel1;
			this.split.SplitterDistance = 200;
			this.tvGroups.Dock = DockStyle.Fill;
			this.tvGroups.HideSelection = false;
			this.tvGroups.AfterSelect += (s, e) => RefreshComputers();
			this.lvComputers.Dock = DockStyle.Fill;
			this.lvComputers.View = View.Details;
			this.lvComputers.FullRowSelect = true;
			this.lvComputers.HideSelection = false;
			this.lvComputers.Columns.Add("Computer", 180);
			this.lvComputers.Columns.Add("State", 80);
			this.lvComputers.Columns.Add("Credentials", 150);
			this.lvComputers.SelectedIndexChanged += (s, e) => actionProperties.Enabled = lvComputers.SelectedItems.Count == 1;
			this.lvComputers.DoubleClick += (s, e) => EditComputer();
			this.split.Panel1.Controls.Add(this.tvGroups);
			this.split.Panel2.Controls.Add(this.lvComputers);
			this.panelPageContent.Controls.Add(this.split);
			this.panelPageContent.Controls.Add(this.lnkAlertingNotification);

			this.jobsTimer.Interval = 60000;
			this.jobsTimer.Tick += (s, e) => { if (isActive) RefreshComputers(); };
			this.jobsTimer.Start();

			this.ID = "idComputers";
			this.Caption = "Computers";
			this.navigationControl.ResumeLayout(false);
			this.panelPageContent.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
