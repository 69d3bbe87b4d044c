using System.Windows.Forms;
using CommonUtils;
using EventsManagerAudit;
using CalvaTro;
using CalvaTro.UI;

namespace ConfigSNMPTraps
{
    /// <summary>
    /// The SNMP traps page part (modelled on ConfigSyslog.SyslogPage): one task that opens
    /// DSNMPTrapsProperties, read-only unless the "Options.SNMP" right allows view and modify.
    /// Its id is the one the framework configuration gives it.
    /// </summary>
    [PagePart]
    public class SnmpTrapsPage : CalvaTro.UI.PageControl
    {
        /// <summary>
        /// Null until OnSelect or OnRequest fetches the logged-in user's policy; the click handler
        /// reads it.
        /// </summary>
        private UserRightsPolicy userRights = null;
        private TaskPadItem taskPadItem = new TaskPadItem();
        private TaskPadHeaderNoLine taskPadHeader = new TaskPadHeaderNoLine();

        public SnmpTrapsPage()
        {
            this.Caption = "SNMP Traps Config";
            this.taskPadItem.BackColor = System.Drawing.Color.White;
            this.taskPadItem.Dock = DockStyle.Fill;
            this.taskPadItem.Title = "SNMP traps properties...";
            this.taskPadItem.Description = "Enable the SNMP traps server, set its UDP and TCP ports, edit the OID tree, import MIBs and name specific trap types.";
            this.taskPadItem.ImageMain = Properties.Resources.SNMPTraps;
            this.taskPadItem.Clicked += new TaskPadItem.ClickedDelegate(this.taskPadItem_Clicked);
            this.panelPageContent.Controls.Add(this.taskPadItem);
            this.taskPadHeader.BackColor = System.Drawing.Color.White;
            this.taskPadHeader.Dock = DockStyle.Top;
            this.taskPadHeader.Size = new System.Drawing.Size(460, 50);
            this.taskPadHeader.Title = "SNMP Traps Server Options";
            this.panelPageContent.Controls.Add(this.taskPadHeader);
        }

        private void taskPadItem_Clicked()
        {
            DSNMPTrapsProperties dialog = new DSNMPTrapsProperties();
            // Read-only unless the "Options.SNMP" policy holds every bit of RightOptions.Write.
            dialog.IsReadOnly = !((userRights.GetRightPolicy("Options.SNMP") & CalvaTro.RightOptions.Write) == CalvaTro.RightOptions.Write);
            dialog.ShowDialog();
        }

        public override object OnRequest(string senderId, string method, params object[] list)
        {
            // A "select" request with "properties" opens the dialog directly, fetching the rights
            // first.
            if (method == "select" && list.Length > 0 && list[0] as string == "properties")
            {
                userRights = (UserRightsPolicy)this.Framework.GetSharedObject("loginUserRightsPolicy");
                taskPadItem_Clicked();
            }
            // No request returns a value.
            return null;
        }

        public override void OnSelect()
        {
            Framework.SetStatusBar("", -1, false);
            AuditOperation.LogInfo("SNMP Traps : module selected");
            // Fetched on each selection, so a change of logged-in user is picked up.
            userRights = (UserRightsPolicy)this.Framework.GetSharedObject("loginUserRightsPolicy");
            base.OnSelect();
        }

        public override void OnLeave()
        {
            AuditOperation.LogInfo("SNMP Traps : module unselected");
            base.OnLeave();
        }
    }
}
