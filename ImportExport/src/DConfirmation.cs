/*
 * Builds a modal three-button prompt in code and returns the chosen ActionType together with the
 * state of the Apply-to-all checkbox. Show is the only public entry. When the owner is a control
 * that belongs to another thread, Show runs ShowOnThread through Invoke; otherwise it calls
 * ShowOnThread directly. Either way the answer comes back as a two-element array holding the
 * action first and the checkbox second.
 */
using System.Drawing;
using System.Windows.Forms;
using selmcrmi.ESMSettings;

namespace ImportExport
{
    /// <summary>
    /// Asks what an import does with a configuration item that exists already: Merge, Overwrite or
    /// Skip (ActionType.Ignore), and whether the answer applies to all further items.
    /// DImportExportWizard calls it from its background worker, so it shows on the owner's thread.
    /// </summary>
    public class DConfirmation : Form
    {
        private Label lblMessage = new Label();
        private CheckBox cbApplyToAll = new CheckBox();
        /// <summary>
        /// Starts as Ignore, so closing the window with its title-bar button, which sets no action,
        /// is read as Skip.
        /// </summary>
        private ActionType action = ActionType.Ignore;

        private DConfirmation(string message, string caption)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 150);

            lblMessage.Text = message;
            lblMessage.SetBounds(12, 12, 396, 60);
            cbApplyToAll.Text = "Apply to all";
            cbApplyToAll.SetBounds(12, 78, 396, 20);
            Controls.Add(lblMessage);
            Controls.Add(cbApplyToAll);
            // Each button is 95 pixels wide with a 10-pixel gap, giving lefts of 12, 117 and 222.
            AddButton("Merge", ActionType.Merge, 12);
            AddButton("Overwrite", ActionType.Overwrite, 117);
            Button skip = AddButton("Skip", ActionType.Ignore, 222);
            // Escape clicks Skip, so it also returns Ignore.
            CancelButton = skip;
        }

        private Button AddButton(string text, ActionType result, int left)
        {
            Button button = new Button();
            button.Text = text;
            button.SetBounds(left, 112, 95, 26);
            // Setting DialogResult on a modal form closes it, so ShowDialog returns right after
            // the click with action already set.
            button.Click += delegate { action = result; DialogResult = DialogResult.OK; };
            Controls.Add(button);
            return button;
        }

        public static ActionType Show(IWin32Window owner, string message, string caption, out bool applyToAll)
        {
            Control control = owner as Control;
            if (control != null && control.InvokeRequired)
            {
                // Invoke blocks until the dialog closes on the owner's thread; an out parameter
                // cannot cross it, so both answers travel back in the returned array.
                object[] result = (object[])control.Invoke(new ShowDelegate(ShowOnThread), owner, message, caption);
                applyToAll = (bool)result[1];
                return (ActionType)result[0];
            }
            object[] r = ShowOnThread(owner, message, caption);
            applyToAll = (bool)r[1];
            return (ActionType)r[0];
        }

        private delegate object[] ShowDelegate(IWin32Window owner, string message, string caption);

        private static object[] ShowOnThread(IWin32Window owner, string message, string caption)
        {
            using (DConfirmation dialog = new DConfirmation(message, caption))
            {
                dialog.ShowDialog(owner);
                // Both values are read before the using block disposes the form.
                return new object[] { dialog.action, dialog.cbApplyToAll.Checked };
            }
        }
    }
}
