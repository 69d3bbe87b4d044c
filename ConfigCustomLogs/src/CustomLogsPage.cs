using System;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.UI;
using CommonUtils;
using EventsManagerAudit;
using selmcrmi.DbStructure;

namespace ConfigCustomLogs
{
    /// <summary>
    /// The custom event logs page part: lists the custom logs of the log tables; New adds one
    /// through DNewCustomLog as the Windows rule dialog does, unless the "Options.CustomEventLogs"
    /// right lacks view and modify. Its id is the one the framework configuration gives it.
    /// </summary>
    [PagePart]
    public class CustomLogsPage : PageControl
    {
        private UserRightsPolicy userRights = null;
        private ActionsNavigationPanel navCommonTasks = new ActionsNavigationPanel();
        private ActionLinkLabel actionNewLog = new ActionLinkLabel();
        private PageHeader pageHeader = new PageHeader();
        private ListView lvLogs = new ListView();

        public CustomLogsPage()
        {
            this.Caption = "Custom Event Logs";
            this.actionNewLog.AutoSize = true;
            this.actionNewLog.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.actionNewLog.LinkColor = Color.RoyalBlue;
            this.actionNewLog.VisitedLinkColor = Color.RoyalBlue;
            this.actionNewLog.Text = "New custom log...";
            this.actionNewLog.LinkClicked += new LinkLabelLinkClickedEventHandler(this.actionNewLog_LinkClicked);
            this.navCommonTasks.ActionsList.Add(this.actionNewLog);
            this.navCommonTasks.BackColor = SystemColors.Window;
            this.navCommonTasks.Dock = DockStyle.Top;
            this.navCommonTasks.Title = "Common Tasks:";
            this.navigationControl.Controls.Add(this.navCommonTasks);
            // Child index 0 puts the panel at the front of the navigation z-order, and that order
            // decides where it docks among the other top-docked panels.
            this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);

            this.pageHeader.BackColor = Color.White;
            this.pageHeader.Dock = DockStyle.Top;
            this.pageHeader.Padding = new Padding(13, 13, 13, 3);
            this.pageHeader.Size = new Size(400, 90);
            this.pageHeader.Title = "Custom Event Logs";
            this.pageHeader.TitleFont = new Font("Microsoft Sans Serif", 14f);
            this.pageHeader.Description = "Event logs beyond the standard Windows event logs. A custom log can be chosen among the logs of the Windows processing rules.";
            this.lvLogs.Columns.Add("Name", 250);
            this.lvLogs.Dock = DockStyle.Fill;
            this.lvLogs.FullRowSelect = true;
            this.lvLogs.HideSelection = false;
            this.lvLogs.MultiSelect = false;
            this.lvLogs.View = View.Details;
            this.panelPageContent.Controls.Add(this.lvLogs);
            // The header is added after the Fill list so it docks first and takes the top strip.
            // If the two adds are swapped, the list fills the area under where the header should
            // be.
            this.panelPageContent.Controls.Add(this.pageHeader);
        }

        private void LoadLogs()
        {
            // BeginUpdate holds off redrawing while the list is cleared and refilled, so the list
            // paints once at EndUpdate instead of once per log.
            lvLogs.BeginUpdate();
            lvLogs.Items.Clear();
            foreach (LogTableInfo info in DbStructureInfo.GetLogTablesInfo(LogType.CustomLogs))
                lvLogs.Items.Add(info.LogName);
            lvLogs.EndUpdate();
        }

        private void actionNewLog_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LogTableInfo info = DNewCustomLog.AddLog();
            // A null result adds nothing: no audit entry is written and the list is not reloaded.
            if (info != null)
            {
                AuditOperation.LogInfo("Custom Event Logs : New custom log", info.LogName);
                LoadLogs();
            }
        }

        public override void OnSelect()
        {
            Framework.SetStatusBar("", -1, false);
            AuditOperation.LogInfo("Custom Event Logs : module selected");
            // The rights policy is looked up again on every selection, so the link state follows
            // the current login each time the page is shown.
            userRights = (UserRightsPolicy)this.Framework.GetSharedObject("loginUserRightsPolicy");
            // Every bit of Write must be present in the "Options.CustomEventLogs" policy. A policy
            // holding only some of those bits leaves the link disabled.
            actionNewLog.Enabled = (userRights.GetRightPolicy("Options.CustomEventLogs") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write;
            navCommonTasks.RefreshList();
            LoadLogs();
            base.OnSelect();
        }

        public override void OnLeave()
        {
            AuditOperation.LogInfo("Custom Event Logs : module unselected");
            base.OnLeave();
        }
    }
}
