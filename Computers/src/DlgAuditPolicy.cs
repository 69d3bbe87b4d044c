/*
 * Edits nine audit categories in a two-column check list, where column 0 is success auditing and
 * column 1 is failure auditing. The constructor fills the rows in a fixed order from resource
 * strings. LoadAudit copies an AuditPolicy into the checks and SaveAudit copies them back, both
 * mapping row i to the same flag in that order. The defaults button builds a fresh policy, applies
 * GetDefaultPolicy to it and shows it through LoadAudit.
 */
using System;
using System.Windows.Forms;
using selmcrmi.ComputersSettings;
using CommonUtils;

namespace Computers
{
    public partial class DlgAuditPolicy : Form
    {
        public DlgAuditPolicy()
        {
            InitializeComponent();

            // LoadItems must run after InitializeComponent, which creates multiCheckListBox;
            // LoadAudit and SaveAudit index rows that exist only after this call.
            LoadItems();
        }

        public static void GetDefaultPolicy(AuditPolicy policy)
        {
            // The array order matches the row order in LoadItems, so index 6 is PrivilegeUse and
            // index 7 is ProcessTracking.
            AuditFlags[] af = { policy.AccountLogon, policy.DirectoryServicesAccess,
                                  policy.AccountManagement, policy.LogonEvents, 
                                  policy.ObjectAccess, policy.PolicyChange, 
                                  policy.PrivilegeUse, policy.ProcessTracking, 
                                  policy.SystemEvents };
            for (int i = 0; i < 9; i++)
            {
                // Success and failure are both turned on for every category except PrivilegeUse
                // and ProcessTracking, which are set off; for example i = 3 (LogonEvents) gets
                // true and i = 6 gets false.
                af[i].Success = (i != 6 && i != 7) ? true : false;
                af[i].Failure = (i != 6 && i != 7) ? true : false;
            }
        }

        public void LoadAudit(AuditPolicy policy)
        {
            // A null policy leaves the current checks unchanged.
            if (policy == null) return;

            AuditFlags[] af = { policy.AccountLogon, policy.DirectoryServicesAccess,
                                  policy.AccountManagement, policy.LogonEvents, 
                                  policy.ObjectAccess, policy.PolicyChange, 
                                  policy.PrivilegeUse, policy.ProcessTracking, 
                                  policy.SystemEvents };
            // The bound 9 has to match the number of rows LoadItems adds and the length of af.
            for (int i = 0; i < 9; i++)
            {
                multiCheckListBox.Items[i][0] = af[i].Success;
                multiCheckListBox.Items[i][1] = af[i].Failure;
            }
        }

        public void SaveAudit(AuditPolicy policy)
        {
            AuditFlags[] af = { policy.AccountLogon, policy.DirectoryServicesAccess,
                                  policy.AccountManagement, policy.LogonEvents, 
                                  policy.ObjectAccess, policy.PolicyChange, 
                                  policy.PrivilegeUse, policy.ProcessTracking, 
                                  policy.SystemEvents };
            for (int i = 0; i < 9; i++)
            {
                // Writes through the flag objects taken from policy, in the same row order that
                // LoadAudit reads them.
                af[i].Success = multiCheckListBox.Items[i][0];
                af[i].Failure = multiCheckListBox.Items[i][1];
            }
        }

        private void LoadItems()
        {
            string[] items = { Properties.Resources.AuditAccountLogonEvents, 
                                Properties.Resources.AuditDirectoryAccess, 
                                Properties.Resources.AuditAccountManagement, 
                                Properties.Resources.AuditLogonEvents,  
                                Properties.Resources.AuditObjectAccess, 
                                Properties.Resources.AuditPolicyChange, 
                                Properties.Resources.AuditPrivilegeUse, 
                                Properties.Resources.AuditProcessTracking, 
                                Properties.Resources.AuditSystemEvents };

            foreach (string item in items)
            {
                // Each row gets two check boxes, matching the ColumnsCount of 2 set on the list in
                // the designer.
                MultiCheckListBox.CheckItem ci = new MultiCheckListBox.CheckItem(item, 2);
                multiCheckListBox.Items.Add(ci);
            }
        }

        private void SetDefaults()
        {
            AuditPolicy policy = new AuditPolicy();
            GetDefaultPolicy(policy);
            LoadAudit(policy);
            // The list is owner-drawn, so it is repainted here to show values that were changed
            // directly on its items.
            multiCheckListBox.Refresh();
        }

        private void DlgAuditPolicy_Load(object sender, EventArgs e)
        {

        }

        private void btnSetDefaults_Click(object sender, EventArgs e)
        {
            SetDefaults();
        }
    }
}
