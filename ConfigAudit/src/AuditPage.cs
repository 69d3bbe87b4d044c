/*
 * Builds the audit options page that the host framework selects and leaves, with side links, a
 * task pad item and a context menu. Every edit entry point ends in EditAuditOptions: the link, the
 * task pad item, the menu item, and a "select" request carrying "properties". EditAuditOptions
 * opens the properties dialog read-only unless the logged-in user's rights allow writing. The help
 * topic and FAQ link are read from an XML file on the first help or FAQ click. The quick launch
 * links forward a request to the computers page instead of acting here.
 */
namespace ConfigAudit
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml;
	using System.Diagnostics;
	using CalvaTro;
	using CalvaTro.UI;
	using CalvaTro.UI_Controls;
	using CalvaTro.UI.ToolStrips;
	using CommonUtils;
	using CommonUtils.Panels;
	using selmcrmi;
	
	/// <summary>
	/// Summary description for AuditPage.
	/// </summary>
	[PagePart]
	public class AuditPage : PageControl
	{
		/// <summary>
		/// Stays null until OnSelect or a "properties" request reads it from the framework;
		/// EditAuditOptions uses it without a null check.
		/// </summary>
		private UserRightsPolicy userRights = null;
		/// <summary>
		/// Null means the help topics have not been loaded yet. After a successful load it holds a
		/// string, possibly empty, so the lazy load is skipped from then on.
		/// </summary>
		private string helpTopicGeneral = null;
		/* Online Help info */
		private string helpFile = null;
		/// <summary>
		/// Null until LoadHelpTopics succeeds; an empty string means the file has no FaqLink entry.
		/// </summary>
		private string faqLink = null;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// These controls are created, laid out and wired to the handlers below in
		/// InitializeComponent.
		/// </summary>
		private CalvaTro.UI.ActionsNavigationPanel navCommonTasks;
		private CalvaTro.UI.ActionLinkLabel lblEditAuditOptions;
		private CalvaTro.UI.TaskPadItem taskPadItem;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem mnuEditAudit;
		private CalvaTro.UI.ActionLinkLabel actionQuickLaunch;
		private CommonUtils.TaskPadHeaderNoLine taskPadHeaderNoLine1;
		private CommonUtils.Panels.HeaderPanelBorder headerPanelBorder;
		private CalvaTro.UI_Controls.ActionsNavigationPanelEx navHelp;
		private CalvaTro.UI.ActionLinkLabel actionLinkHelp;
		private CalvaTro.UI.ActionLinkLabel actionLinkFAQ;

		/// <summary>
		/// Defines the constructor for the audit page
		/// </summary>
		public AuditPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Set after InitializeComponent, because the menu strip does not exist before then.
			contextMenuStrip.Renderer = new ContextMenuStripRenderer();
		}

		#region Page Control Overrides
		public override void OnSelect()
		{
			// Clears the status bar when the page becomes active.
			Framework.SetStatusBar( "", -1, false );
			// The explicit cast throws if the shared object exists but is of another type.
			userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
			EventsManagerAudit.AuditOperation.LogInfo("Audit : module selected", "");
			base.OnSelect ();
		}

		public override object OnRequest(string senderId, string method, params object[] list)
		{
			// Only a "select" request whose first argument is the string "properties" opens the
			// dialog; every request returns null.
			if (method == "select" && list.Length > 0 && list[0] is string)
			{
				string	text = list[0] as string;

				if (text == "properties")
				{
					// Rights are re-read because a request can arrive before OnSelect has filled
					// userRights.
					userRights = (UserRightsPolicy)Framework.GetSharedObject("loginUserRightsPolicy");
					EditAuditOptions();
				}

			}

            return null;
		}

		public override void OnLeave()
		{
			// Pairs with the entry logged in OnSelect, so the audit log records both entering and
			// leaving the module.
			EventsManagerAudit.AuditOperation.LogInfo("Audit : module unselected", "");
			base.OnLeave ();
		}
		#endregion

		#region Tasks
		private void EditAuditOptions()
		{
			// A fresh dialog is built for each call, so no state carries over between openings.
			DAuditProperties dlgProp = new DAuditProperties();
			// Edit access needs both low bits of the "Options.Audit" right set; for example 1 or 2
			// gives a read-only dialog and 3 or 7 gives an editable one. A null userRights throws
			// here.
			dlgProp.IsReadOnly = !((userRights.GetRightPolicy("Options.Audit") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
			// The dialog is modal and its result is ignored; any saving is left to the dialog
			// itself.
			dlgProp.ShowDialog();
		}
		#endregion

		private void LaunchHelp(string topicId)
		{
			// Starts true and flips only when the conversion throws. For example, "42" is opened
			// by topic id and "auditOptions" is opened by keyword.
			bool isInt = true;
			try{

				// A topic that parses as an integer is opened by numeric topic id; anything else,
				// including null or empty, is passed as a keyword.
				Convert.ToInt32(topicId);

			} catch {
				
				isInt = false;
			}

			if (isInt == true)
			{
				Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId); 
			}
			else
			{
				Help.ShowHelp(this, helpFile, topicId); 
			}

		}

		private void LoadHelpTopics()
		{
			GlobalConfig globalConfig = new GlobalConfig();
			// Plain concatenation with a backslash, so DataFolder is expected to lack a trailing
			// separator.
			string xmlHelpTopics = globalConfig.DataFolder + "\\toolcfg_helpTopics.xml";

			XmlDocument helpDoc = new XmlDocument();

			try
			{
				// A missing or malformed file throws here, and the three fields keep their
				// previous values.
				helpDoc.Load(xmlHelpTopics);

				// A missing node yields an empty string, so helpFile can end up being just the
				// home folder.
				helpFile = globalConfig.HomeFolder + GetHelpTopicValue(helpDoc, "HelpFile");
				helpTopicGeneral = GetHelpTopicValue(helpDoc, "AuditOptionsTopicId");
				faqLink = GetHelpTopicValue(helpDoc, "FaqLink");

			}
			catch (Exception ex)
			{
				// Only the message is logged; callers are not told that the load failed.
				LANDETROLog.LogError(ex.Message);
			}


		}

		private string GetHelpTopicValue(XmlDocument xmlDoc, string name)
		{
			// Keys are looked up as direct children of the HelpTopics root element.
			XmlNode xmlNode = xmlDoc.SelectSingleNode( "/HelpTopics/" + name);
			if (xmlNode != null)
			{
				// InnerText joins the text of every descendant, so a value is read whole even if
				// it is split across child nodes.
				return xmlNode.InnerText;
			}
			else
			{
				return "";
			}
		}
		#region Event Handlers
		private void lblEditAuditOptions_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.EditAuditOptions();
		}

		private void taskPadItem_Clicked()
		{
			this.EditAuditOptions();
		}

		private void mnuEditAudit_Click(object sender, System.EventArgs e)
		{
			this.EditAuditOptions();
		}

		private void qsdMinimizedButton_buttonClick(object sender, System.EventArgs e)
		{
			// Sends "select" with the argument "initWizard" to the computers page, identifying
			// this page as the sender.
			Framework.SendRequest("idConfigAudit", "idComputers", "select", false, "initWizard");
		}

		private void headerPanelBorder_ShowQLConsoleClick(object sender, System.EventArgs e)
		{
			// Sends the same request as the minimized button handler above.
			Framework.SendRequest("idConfigAudit", "idComputers", "select", false, "initWizard");
		}

		private void actionQuickLaunch_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			headerPanelBorder_ShowQLConsoleClick( sender, new EventArgs() );
		}

		private void headerPanelBorder_ShowHelpClick(object sender, System.EventArgs e)
		{
			try
			{
				// Help topics load lazily on the first help click. If the file fails to load, the
				// field stays null and the load is retried on the next click.
				if (helpTopicGeneral == null)
				{
					LoadHelpTopics();
				}
				// Any exception from loading or showing help is swallowed by the empty catch, so a
				// failure shows nothing to the user.
				LaunchHelp(helpTopicGeneral);
			}
			catch{}
		}

		private void actionLinkHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			headerPanelBorder_ShowHelpClick( sender, new EventArgs() );
		}

		private void actionLinkFAQ_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Same lazy load as help. If loading fails, faqLink stays null or empty and nothing
			// is started.
			if (faqLink == null)
			{
				LoadHelpTopics();
			}
			if (!string.IsNullOrEmpty(faqLink))
			{
				// The link string is handed to the shell, which opens it with whatever program is
				// registered for it.
				Process.Start(faqLink);
			}
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on an explicit Dispose, not during
			// finalization.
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigAudit.AuditPage));
			this.navCommonTasks = new CalvaTro.UI.ActionsNavigationPanel();
			this.lblEditAuditOptions = new CalvaTro.UI.ActionLinkLabel();
			this.actionQuickLaunch = new CalvaTro.UI.ActionLinkLabel();
			this.taskPadItem = new CalvaTro.UI.TaskPadItem();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuEditAudit = new System.Windows.Forms.ToolStripMenuItem();
			this.taskPadHeaderNoLine1 = new CommonUtils.TaskPadHeaderNoLine();
			this.headerPanelBorder = new CommonUtils.Panels.HeaderPanelBorder();
			this.navHelp = new CalvaTro.UI_Controls.ActionsNavigationPanelEx();
			this.actionLinkHelp = new CalvaTro.UI.ActionLinkLabel();
			this.actionLinkFAQ = new CalvaTro.UI.ActionLinkLabel();
			this.navigationControl.SuspendLayout();
			this.panelPageContent.SuspendLayout();
			this.contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// navigationControl
			// 
			this.navigationControl.Controls.Add(this.navCommonTasks);
			this.navigationControl.Controls.Add(this.navHelp);
			this.navigationControl.Size = new System.Drawing.Size(232, 395);
			this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
			this.navigationControl.Controls.SetChildIndex(this.navHelp, 0);
			this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);
			// 
			// panelPageContent
			// 
			this.panelPageContent.Controls.Add(this.taskPadItem);
			this.panelPageContent.Controls.Add(this.taskPadHeaderNoLine1);
			this.panelPageContent.Controls.Add(this.headerPanelBorder);
			this.panelPageContent.Size = new System.Drawing.Size(392, 395);
			// 
			// splitter
			// 
			this.splitter.Size = new System.Drawing.Size(3, 395);
			// 
			// navCommonTasks
			// 
			this.navCommonTasks.ActionsList.Add(this.lblEditAuditOptions);
			this.navCommonTasks.ActionsList.Add(this.actionQuickLaunch);
			this.navCommonTasks.BackColor = System.Drawing.SystemColors.Window;
			this.navCommonTasks.Dock = System.Windows.Forms.DockStyle.Top;
			this.navCommonTasks.Location = new System.Drawing.Point(0, 104);
			this.navCommonTasks.Name = "navCommonTasks";
			this.navCommonTasks.Size = new System.Drawing.Size(232, 95);
			this.navCommonTasks.TabIndex = 2;
			this.navCommonTasks.Title = "Common Tasks:";
			// 
			// lblEditAuditOptions
			// 
			this.lblEditAuditOptions.AutoSize = true;
			this.lblEditAuditOptions.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.lblEditAuditOptions.LinkColor = System.Drawing.Color.RoyalBlue;
			this.lblEditAuditOptions.Location = new System.Drawing.Point(10, 5);
			this.lblEditAuditOptions.Name = "lblEditAuditOptions";
			this.lblEditAuditOptions.Size = new System.Drawing.Size(97, 13);
			this.lblEditAuditOptions.StartsGroup = false;
			this.lblEditAuditOptions.TabIndex = 0;
			this.lblEditAuditOptions.TabStop = true;
			this.lblEditAuditOptions.Text = "Edit audit options...";
			this.lblEditAuditOptions.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.lblEditAuditOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblEditAuditOptions_LinkClicked);
			// 
			// actionQuickLaunch
			// 
			this.actionQuickLaunch.AutoSize = true;
			this.actionQuickLaunch.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionQuickLaunch.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionQuickLaunch.Location = new System.Drawing.Point(10, 25);
			this.actionQuickLaunch.Name = "actionQuickLaunch";
			this.actionQuickLaunch.Size = new System.Drawing.Size(153, 13);
			this.actionQuickLaunch.StartsGroup = true;
			this.actionQuickLaunch.TabIndex = 1;
			this.actionQuickLaunch.TabStop = true;
			this.actionQuickLaunch.Text = "Open Quick Launch Console...";
			this.actionQuickLaunch.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionQuickLaunch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionQuickLaunch_LinkClicked);
			// 
			// taskPadItem
			// 
			this.taskPadItem.BackColor = System.Drawing.Color.White;
			this.taskPadItem.Description = "Here you can configure whether you wish to audit all the actions done by a user. " +
				"You can also specify the path of the output log.";
			this.taskPadItem.DescriptionColor = System.Drawing.Color.Black;
			this.taskPadItem.DescriptionFont = new System.Drawing.Font("Verdana", 8F);
			this.taskPadItem.Dock = System.Windows.Forms.DockStyle.Top;
			this.taskPadItem.HotTrack = false;
			this.taskPadItem.ImageMain = global::ConfigAudit.Properties.Resources.Logging32;
			this.taskPadItem.Location = new System.Drawing.Point(0, 78);
			this.taskPadItem.MaximumDescriptionWidth = 800;
			this.taskPadItem.MinimumSize = new System.Drawing.Size(100, 50);
			this.taskPadItem.Name = "taskPadItem";
			this.taskPadItem.Padding = new System.Windows.Forms.Padding(13);
			this.taskPadItem.Size = new System.Drawing.Size(392, 84);
			this.taskPadItem.TabIndex = 21;
			this.taskPadItem.Title = "Edit audit options...";
			this.taskPadItem.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
			this.taskPadItem.TitleFont = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
			this.taskPadItem.Clicked += new CalvaTro.UI.TaskPadItem.ClickedDelegate(this.taskPadItem_Clicked);
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditAudit});
			this.contextMenuStrip.Name = "menuList";
			this.contextMenuStrip.Size = new System.Drawing.Size(181, 26);
			// 
			// mnuEditAudit
			// 
			this.mnuEditAudit.Name = "mnuEditAudit";
			this.mnuEditAudit.Size = new System.Drawing.Size(180, 22);
			this.mnuEditAudit.Text = "&Edit audit options...";
			this.mnuEditAudit.Click += new System.EventHandler(this.mnuEditAudit_Click);
			// 
			// taskPadHeaderNoLine1
			// 
			this.taskPadHeaderNoLine1.BackColor = System.Drawing.Color.White;
			this.taskPadHeaderNoLine1.Dock = System.Windows.Forms.DockStyle.Top;
			this.taskPadHeaderNoLine1.Location = new System.Drawing.Point(0, 28);
			this.taskPadHeaderNoLine1.Name = "taskPadHeaderNoLine1";
			this.taskPadHeaderNoLine1.Size = new System.Drawing.Size(392, 50);
			this.taskPadHeaderNoLine1.TabIndex = 22;
			this.taskPadHeaderNoLine1.TabStop = false;
			this.taskPadHeaderNoLine1.Title = "Audit options";
			// 
			// headerPanelBorder
			// 
			this.headerPanelBorder.BackColor = System.Drawing.Color.White;
			this.headerPanelBorder.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPanelBorder.Location = new System.Drawing.Point(0, 0);
			this.headerPanelBorder.Name = "headerPanelBorder";
			this.headerPanelBorder.Size = new System.Drawing.Size(392, 28);
			this.headerPanelBorder.TabIndex = 23;
			this.headerPanelBorder.ShowHelpClick += new System.EventHandler(this.headerPanelBorder_ShowHelpClick);
			this.headerPanelBorder.ShowQLConsoleClick += new System.EventHandler(this.headerPanelBorder_ShowQLConsoleClick);
			// 
			// navHelp
			// 
			this.navHelp.ActionsList.Add(this.actionLinkHelp);
			this.navHelp.ActionsList.Add(this.actionLinkFAQ);
			this.navHelp.BackColor = System.Drawing.SystemColors.Window;
			this.navHelp.Dock = System.Windows.Forms.DockStyle.Top;
			this.navHelp.Image = ((System.Drawing.Image)(resources.GetObject("navHelp.Image")));
			this.navHelp.Location = new System.Drawing.Point(0, 8);
			this.navHelp.Name = "navHelp";
			this.navHelp.Size = new System.Drawing.Size(232, 96);
			this.navHelp.TabIndex = 6;
            this.navHelp.TabStop = false;
			this.navHelp.Title = "Help:";
			// 
			// actionLinkHelp
			// 
			this.actionLinkHelp.AutoSize = true;
			this.actionLinkHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionLinkHelp.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkHelp.Location = new System.Drawing.Point(10, 5);
			this.actionLinkHelp.Name = "actionLinkHelp";
			this.actionLinkHelp.Size = new System.Drawing.Size(132, 13);
			this.actionLinkHelp.StartsGroup = false;
			this.actionLinkHelp.TabIndex = 0;
			this.actionLinkHelp.TabStop = true;
			this.actionLinkHelp.Text = "Configuring audit options...";
			this.actionLinkHelp.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkHelp_LinkClicked);
			// 
			// actionLinkFAQ
			// 
			this.actionLinkFAQ.AutoSize = true;
			this.actionLinkFAQ.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.actionLinkFAQ.LinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkFAQ.Location = new System.Drawing.Point(10, 20);
			this.actionLinkFAQ.Name = "actionLinkFAQ";
			this.actionLinkFAQ.Size = new System.Drawing.Size(28, 13);
			this.actionLinkFAQ.StartsGroup = false;
			this.actionLinkFAQ.TabIndex = 1;
			this.actionLinkFAQ.TabStop = true;
			this.actionLinkFAQ.Text = "FAQ";
			this.actionLinkFAQ.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
			this.actionLinkFAQ.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkFAQ_LinkClicked);
			// 
			// AuditPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ContextMenuStrip = this.contextMenuStrip;
			this.Name = "AuditPage";
			this.Size = new System.Drawing.Size(627, 395);
			this.Controls.SetChildIndex(this.navigationControl, 0);
			this.Controls.SetChildIndex(this.splitter, 0);
			this.Controls.SetChildIndex(this.panelPageContent, 0);
			this.navigationControl.ResumeLayout(false);
			this.panelPageContent.ResumeLayout(false);
			this.contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
