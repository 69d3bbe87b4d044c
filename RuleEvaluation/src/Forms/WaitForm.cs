using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RuleEvaluation.Forms
{
    /// <summary>
    /// Modal "please wait" shown while a BackgroundWorker evaluates the rules. The controls set
    /// Tag = true and Close it when the worker completes; closing it otherwise (Cancel, the close
    /// box) asks the worker to cancel.
    /// </summary>
    public class WaitForm : Form
    {
        private BackgroundWorker worker;
        private Label lblWait;
        private ProgressBar progressBar;
        private Button btnCancel;

        public WaitForm(BackgroundWorker worker)
        {
            this.worker = worker;
            this.lblWait = new Label();
            this.progressBar = new ProgressBar();
            this.btnCancel = new Button();
            this.lblWait.AutoSize = true;
            this.lblWait.Location = new Point(12, 12);
            this.lblWait.Text = "Evaluating the rules, please wait...";
            this.progressBar.Location = new Point(12, 36);
            this.progressBar.Size = new Size(290, 18);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.btnCancel.Location = new Point(227, 64);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // Cancel only closes the form. The cancel request is made in OnFormClosing, so every
            // way of closing goes through the same check.
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new Size(314, 98);
            this.Controls.Add(this.lblWait);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnCancel);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Rule Evaluation";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Tag == true means the worker has already completed, so nothing is cancelled then.
            // CancelAsync throws unless the worker has WorkerSupportsCancellation set.
            if (!(Tag is bool && (bool)Tag) && worker != null && worker.IsBusy)
            {
                // This only sets CancellationPending; the worker's DoWork must check it to stop.
                worker.CancelAsync();
            }
            base.OnFormClosing(e);
        }
    }
}
