namespace EventBrowserUtils.UI.Controls
{
    partial class BrowserView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            EventBrowserUtils.Formatting.DefaultDataFormatter defaultDataFormatter1 = new EventBrowserUtils.Formatting.DefaultDataFormatter();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowserView));
            EventBrowserUtils.Formatting.DefaultDataFormatter defaultDataFormatter2 = new EventBrowserUtils.Formatting.DefaultDataFormatter();
            EventBrowserUtils.Formatting.DefaultDataFormatter defaultDataFormatter3 = new EventBrowserUtils.Formatting.DefaultDataFormatter();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.customizeView = new CustomizeView();
            this.eventsView = new EventsView();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTop.Controls.Add(this.customizeView);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(737, 152);
            this.pnlTop.TabIndex = 2;
            // 
            // customizeView
            // 
            this.customizeView.AutoScroll = true;
            this.customizeView.BackColor = System.Drawing.SystemColors.ControlLight;
            this.customizeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.customizeView.ColumnsList = null;
            this.customizeView.DataFormatter = defaultDataFormatter1;
            this.customizeView.DbValues = null;
            this.customizeView.DescriptionPosition = DescriptionPositions.Right;
            this.customizeView.Dock = System.Windows.Forms.DockStyle.Top;
            this.customizeView.FieldSettingsList = null;
            this.customizeView.HasExtendedGroup = false;
            this.customizeView.Location = new System.Drawing.Point(0, 0);
            this.customizeView.LogType = default(selmcrmi.DbStructure.LogType);
            this.customizeView.Name = "customizeView";
            this.customizeView.Size = new System.Drawing.Size(737, 141);
            this.customizeView.TabIndex = 0;
            this.customizeView.Load += new System.EventHandler(this.customizeView_Load);
            this.customizeView.ColorsColumnChanged += new System.EventHandler(this.customizeView_ColorsColumnChanged);
            this.customizeView.DescriptionChanged += new System.EventHandler(this.customizeView_DescriptionChanged);
            this.customizeView.ColorsChanged += new System.EventHandler(this.customizeView_ColorsChanged);
            this.customizeView.Close += new System.EventHandler(this.customizeView_Close);
            this.customizeView.ColumnsChanged += new System.EventHandler(this.customizeView_ColumnsChanged);
            // 
            // eventsView
            // 
            this.eventsView.ColumnsList = null;
            this.eventsView.DataFormatter = defaultDataFormatter2;
            this.eventsView.DescriptionFormatter = defaultDataFormatter3;
            this.eventsView.DescriptionPosition = DescriptionPositions.Right;
            this.eventsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.eventsView.Images = null;
            this.eventsView.ListUtils = null;
            this.eventsView.Location = new System.Drawing.Point(0, 152);
            this.eventsView.Name = "eventsView";
            this.eventsView.ShowDescriptionView = false;
            this.eventsView.Size = new System.Drawing.Size(737, 341);
            this.eventsView.SortColumn = null;
            this.eventsView.SortOrder = System.Windows.Forms.SortOrder.None;
            this.eventsView.TabIndex = 1;
            this.eventsView.SelectionChanged += new EventsView.SelectionChangedDelegate(this.eventsView_SelectionChanged);
            this.eventsView.CreateQueryFromField += new System.EventHandler(this.eventsView_CreateQueryFromField);
            this.eventsView.ColumnSort += new System.EventHandler(this.eventsView_ColumnSort);
            this.eventsView.FindEvents += new System.EventHandler(this.eventsView_FindEvents);
            this.eventsView.RefreshListData += new System.EventHandler(this.eventsView_RefreshListData);
            this.eventsView.CreateRule += new System.EventHandler(this.eventsView_CreateRule);
            // 
            // BrowserView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.eventsView);
            this.Controls.Add(this.pnlTop);
            this.Name = "BrowserView";
            this.Size = new System.Drawing.Size(737, 493);
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlTop;
        private CustomizeView customizeView;
        private EventsView eventsView;
    }
}
