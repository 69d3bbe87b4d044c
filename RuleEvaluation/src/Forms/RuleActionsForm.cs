using System.Drawing;
using System.Windows.Forms;
using selmcrmi.ProfilesSettings;
using selmcrmi.RulesSettings;

namespace RuleEvaluation.Forms
{
    /// <summary>
    /// Shows what a matching rule does: ignore the event, the default actions, or the actions of
    /// its action profile.
    /// </summary>
    public class RuleActionsForm : Form
    {
        private ListView lvActions;
        private Button btnClose;

        /// <summary>
        /// rule must not be null: its Name and ActionProfile are read here.
        /// </summary>
        public RuleActionsForm(RuleInfo rule)
        {
            this.lvActions = new ListView();
            this.btnClose = new Button();
            this.lvActions.Location = new Point(12, 12);
            this.lvActions.Size = new Size(360, 160);
            this.lvActions.View = View.Details;
            this.lvActions.FullRowSelect = true;
            this.lvActions.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvActions.Columns.Add("Action", 200);
            this.lvActions.Columns.Add("Enabled", 140);
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(297, 180);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            this.AcceptButton = this.btnClose;
            // Close is both the accept and the cancel button, so Enter and Esc both close the
            // dialog with OK.
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(384, 214);
            this.Controls.Add(this.lvActions);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Actions of rule " + rule.Name;

            ActionProfile profile = rule.ActionProfile;
            // A rule without an action profile ignores the event. It shows a single row and none
            // of the per-action rows.
            if (profile == null)
            {
                Add(Properties.Resources.IgnoreThisEvent, true);
                return;
            }
            // The first row names the profile. The default profile is shown by its resource text,
            // not by its stored name.
            Add(profile.IsDefaultProfile ? Properties.Resources.DefaultActionProfile : profile.Name, true);
            Add("Archive the event", profile.Archive);
            Add("Send e-mail", profile.SendEmailNotification);
            Add("Send network message", profile.SendNetMessage);
            Add("Send SMS message", profile.SendSMSNotification);
            // A null path shows as "Run file " with nothing after it.
            Add("Run file " + (profile.RunFilePath ?? ""), profile.RunFile);
            Add("Send SNMP trap", profile.SendSNMPTrapsAlert);
        }

        private void Add(string action, bool enabled)
        {
            this.lvActions.Items.Add(new ListViewItem(new string[] { action, enabled ? "Yes" : "No" }));
        }
    }
}
