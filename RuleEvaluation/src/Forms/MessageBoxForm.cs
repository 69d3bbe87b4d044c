using System.Drawing;
using System.Windows.Forms;

namespace RuleEvaluation.Forms
{
    /// <summary>A plain message dialog (MainPage creates one).</summary>
    public class MessageBoxForm : Form
    {
        private Label lblMessage;
        private Button btnOK;

        public MessageBoxForm()
        {
            this.lblMessage = new Label();
            this.btnOK = new Button();
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Size = new Size(350, 60);
            // Together with AcceptButton, Enter or the OK button closes a modal dialog with
            // DialogResult.OK. No CancelButton is set, so Esc does nothing.
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(287, 80);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(374, 114);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Rule Evaluation";
        }

        /// <summary>
        /// The label has a fixed 350x60 size and no AutoSize, so text is wrapped inside that box
        /// and anything past its height is cut off.
        /// </summary>
        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }
    }
}
