using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using CalvaTro.UI.ToolStrips;

namespace CalvaTro.UI
{
    /// <summary>
    /// A user control that serves as an entrypoint to communications with Framework.cs and as a controller of<br></br>
    /// all pages. So each IStandardApplication deriving module contains at least one class that inherits from this user control.<br></br>
    /// This class also contains a panel for page contents and a navigation control placed on it's left side.<br></br>
    /// The user control also have a splitter which creates the width of the NavigationControl. By derived these values as you<br></br>
    /// want you can overwrite the standard behaviour of the page. You can have your navigation control added in whatever side you wish<br></br>
    /// and if you want you can add more than one navigation control on the page.
    /// </summary>
    [ToolboxItem(false)]
    public class PageControl : UserControl, IPage
    {
        #region Variables

        /// <summary>
        /// Nothing in this class assigns it; it stays null until a caller sets Framework.
        /// </summary>
        private IFramework framework;
        private System.ComponentModel.IContainer components = null;

        protected bool isActive;

        private string id;
        private string caption;
        private string mainPageCaption;
        private string mainPageId;
        private Icon icon;
        private string toolTipText;

        public NavigationControl navigationControl;
        public Panel panelPageContent;
        protected Panel panelPlaceHolder;
        protected Splitter splitter;

        #endregion

        #region Constructor

        /// <summary>
        /// Overrided constructor that initilizes all components and sets control to not active.
        /// </summary>
        public PageControl()
        {
            InitializeComponent();
            // A new page stays inactive until OnSelect runs.
            isActive = false;
        }

        #endregion

        #region IPage Methods

        /// <summary>
        /// The method that is executed when the IPage instance is selected.
        /// </summary>
        public virtual void OnSelect()
        {
            // Overrides should call the base method, or isActive stays false while the page is
            // selected.
            isActive = true;
        }

        /// <summary>
        /// Executed when IPage instance is set to not selected.
        /// </summary>
        public virtual void OnLeave()
        {
            // Overrides should call the base method, or isActive stays true after the page is
            // left.
            isActive = false;
        }

        /// <summary>
        /// Executed when the IPage instance is closed. Does nothing by default.
        /// </summary>
        public virtual void OnClose()
        {

        }

        #endregion
        #region Public methods

        /// <summary>
        /// Gets or sets the width of the navigation control.
        /// </summary>
        public virtual int SplitterPosition
        {
            // This is the navigation control's width, not the splitter's own position, and the
            // setter does not clamp the value.
            get { return navigationControl.Width; }
            set { navigationControl.Width = value; }
        }

        /// <summary>
        /// Identification for the IPage instance in Framework.cs
        /// Not visable in the designer.
        /// </summary>
        [Browsable(false)]
        public virtual string ID
        {
            // Falls back to the control's Name, so pages that never set an ID and share a Name
            // report the same ID.
            get { return string.IsNullOrEmpty(id) ? this.Name : id; }
            set { id = value; }
        }

        /// <summary>
        /// Caption that is show in the "folder view", NavigationControl.
        /// Not visable in the designer.
        /// </summary>
        [Browsable(false)]
        public virtual string Caption
        {
            // A null or empty caption shows a visible placeholder, so setting "" does not blank
            // the caption.
            get { return string.IsNullOrEmpty(caption) ? "<PageCaption>" : caption; }
            set { caption = value; }
        }

        /// <summary>
        /// Caption that is show in the main page if type is set to main page.
        /// Not visable in the designer.
        /// </summary>
        [Browsable(false)]
        public virtual string MainPageCaption
        {
            // Never returns null; an unset value reads as "".
            get { return string.IsNullOrEmpty(mainPageCaption) ? "" : mainPageCaption; }
            set { mainPageCaption = value; }
        }

        /// <summary>
        /// Identification for the main page a IPage belongs to.
        /// Not visable in the designer.
        /// </summary>
        [Browsable(false)]
        public virtual string MainPageId
        {
            // Never returns null; an unset value reads as "".
            get { return string.IsNullOrEmpty(mainPageId) ? "" : mainPageId; }
            set { mainPageId = value; }
        }

        /// <summary>
        /// The icon that is visable in the "folder view", NavigationControl, aswell as in the
        /// main page quick page view.
        /// Not visable in the designer.
        /// </summary>
        [Browsable(false)]
        public virtual Icon Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        /// <summary>
        /// The reference to the Framework.cs instance in the current Framework.
        /// </summary>
        public IFramework Framework
        {
            get { return framework; }
            set { framework = value; }
        }

        /// <summary>
        /// The tool tip that is visable on a NavigationControl item and in the default
        /// Framework tasks window when a IPage is activated.
        /// </summary>
        public virtual string ToolTipText
        {
            // Never returns null; an unset value reads as "".
            get { return string.IsNullOrEmpty(toolTipText) ? "" : toolTipText; }
            set { toolTipText = value; }
        }

        /// <summary>
        /// Executed when the IPage should check if it contains a specific IPagePart. This method should
        /// be overrided in the derived page class.
        /// </summary>
        /// <param name="id">The identification of the search IPagePart.</param>
        /// <returns>True if the IPagePart is contained in this IPage else false.</returns>
        public virtual bool ContainsPagePart(string id)
        {
            // By default a page reports that it contains no page parts.
            return false;
        }

        /// <summary>
        /// Executed when the IPage should select a specific IPagePart. This method should
        /// be overrided in the derived page class.
        /// </summary>
        /// <param name="id">The identification of the IPagePart to select.</param>
        public virtual void SelectPagePart(string id)
        {
        }

        /// <summary>
        /// Overrided per page to allow request commands from one module to other modules. Ofcourse you can
        /// also have the request being comming from an actuall type and not from a string but we belive this
        /// method is a bit more communications compatible and easier to use.
        /// </summary>
        public virtual object OnRequest(string senderId, string method, params object[] list)
        {
            // By default a page answers every request with null.
            return null;
        }

        #endregion
        #region Paint methods

        /// <summary>
        /// Repaints the splitter as two vertical bands, light on the left and dark on the right,
        /// over the invalidated area only.
        /// </summary>
        private void splitter_Paint(object sender, PaintEventArgs e)
        {
            Brush light = new SolidBrush(DisplayInformation.ColorTable.Border);
            Brush dark = new SolidBrush(DisplayInformation.ColorTable.BorderDark);

            // Math.Round uses banker's rounding, so a 5-pixel clip starting at 0 gives a 2-pixel
            // light band (2.5 rounds to 2) and a 3-pixel dark band; a 3-pixel clip gives 2 and 1.
            Rectangle left = new Rectangle(e.ClipRectangle.Left, e.ClipRectangle.Top, (int)System.Math.Round(e.ClipRectangle.Width / 2.0), e.ClipRectangle.Height);
            Rectangle right = new Rectangle(left.Right, e.ClipRectangle.Top, e.ClipRectangle.Width - left.Right, e.ClipRectangle.Height);

            e.Graphics.FillRectangle(light, left);
            e.Graphics.FillRectangle(dark, right);
        }

        #endregion
        #region InitializeComponent

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Controls are added content, splitter, navigation; WinForms lays out docked controls in
        /// reverse z-order, so changing this order changes which area claims its edge first.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageControl));
            this.splitter = new System.Windows.Forms.Splitter();
            this.panelPageContent = new System.Windows.Forms.Panel();
            this.navigationControl = new CalvaTro.UI.NavigationControl();
            this.panelPlaceHolder = new System.Windows.Forms.Panel();
            this.navigationControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter
            // 
            this.splitter.BackColor = System.Drawing.SystemColors.ActiveBorder;
            resources.ApplyResources(this.splitter, "splitter");
            this.splitter.Name = "splitter";
            this.splitter.TabStop = false;
            this.splitter.Paint += new System.Windows.Forms.PaintEventHandler(this.splitter_Paint);
            // 
            // panelPageContent
            // 
            this.panelPageContent.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.panelPageContent, "panelPageContent");
            this.panelPageContent.Name = "panelPageContent";
            // 
            // navigationControl
            // 
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.BackColor = System.Drawing.SystemColors.Window;
            this.navigationControl.Controls.Add(this.panelPlaceHolder);
            this.navigationControl.Name = "navigationControl";
            // 
            // panelPlaceHolder
            // 
            resources.ApplyResources(this.panelPlaceHolder, "panelPlaceHolder");
            this.panelPlaceHolder.Name = "panelPlaceHolder";
            // 
            // PageControl
            // 
            this.Controls.Add(this.panelPageContent);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.navigationControl);
            this.DoubleBuffered = true;
            this.Name = "PageControl";
            resources.ApplyResources(this, "$this");
            this.navigationControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
