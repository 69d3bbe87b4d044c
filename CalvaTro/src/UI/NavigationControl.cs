using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalvaTro.UI
{
    [ToolboxItem(false)]
    [Designer(typeof(System.Windows.Forms.Design.ParentControlDesigner))]
    public partial class NavigationControl : UserControl
    {
        public NavigationControl()
        {
            InitializeComponent();
        }

        #region Layout

        private const Int32 SpacingH = 2;
        private const Int32 SpacingV = 10;

        /// <summary>
        /// Each child that is added or changed is docked to the top, so the children stack
        /// vertically at full width.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            if (e.AffectedControl != null && Controls.Contains(e.AffectedControl))
                e.AffectedControl.Dock = DockStyle.Top;

            base.OnLayout(e);
        }

        /// <summary>
        /// Mono lays out children added under SuspendLayout without naming them as the affected
        /// control, so a child is docked to the top as it is added as well.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            e.Control.Dock = DockStyle.Top;
            base.OnControlAdded(e);
        }

        /// <summary>
        /// Docks every child to the top at once, not just the one a layout pass reports.
        /// </summary>
        public void AutoArangeControls()
        {
            foreach (Control c in Controls)
            {
                c.Dock = DockStyle.Top;
            }
        }

        #endregion

    }
}
