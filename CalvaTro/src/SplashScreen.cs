using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalvaTro
{
    /// <summary>
    /// Borderless window in the middle of the screen with the product name (its Text), shown
    /// by FormApplication while the console starts.
    /// </summary>
    public class SplashScreen : Form
    {
        private Label labelText;

        public SplashScreen()
        {
            this.labelText = new Label();
            this.SuspendLayout();
            // 
            // labelText
            // 
            this.labelText.Dock = DockStyle.Fill;
            // The font family comes from the form's own font.
            this.labelText.Font = new Font(this.Font.FontFamily, 14F, FontStyle.Bold);
            this.labelText.Name = "labelText";
            this.labelText.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // SplashScreen
            // 
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(400, 200);
            this.Controls.Add(this.labelText);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            // There are no caption buttons, so the user cannot close the splash.
            this.ControlBox = false;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Setting Text alone updates the splash; the label always adds a second line,
        /// "Loading...".
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.labelText.Text = this.Text + Environment.NewLine + "Loading...";
        }
    }
}
