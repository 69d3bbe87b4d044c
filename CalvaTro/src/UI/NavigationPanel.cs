/*
 * Titled container control: Title sets the label text, and the separator line is resized with the
 * control and painted in the BorderDark color from DisplayInformation.ColorTable.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using CalvaTro.UI.ToolStrips;

namespace CalvaTro.UI
{
    [Designer(typeof(System.Windows.Forms.Design.ParentControlDesigner))]
    public partial class NavigationPanel : UserControl
    {
        int nTest = 0;

        public NavigationPanel()
        {
            InitializeComponent();
        }

        public string Title
        {
            get { return this.labelTitle.Text; }
            set
            {
                this.labelTitle.Text = value;
                nTest++;
            }
        }

        private void NavigationPanel_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the separator 24 pixels narrower than the panel, so a panel 300 wide gets a
            // 276-wide separator.
            this.separationPanel.Width = this.Width - 24;
        }

        private void separationPanel_Paint(object sender, PaintEventArgs e)
        {
            // Fills only the area being repainted, and the brush is disposed after each paint.
            using (SolidBrush brush = new SolidBrush(DisplayInformation.ColorTable.BorderDark))
            {
                e.Graphics.FillRectangle(brush, e.ClipRectangle);
            }
        }
    }
}
