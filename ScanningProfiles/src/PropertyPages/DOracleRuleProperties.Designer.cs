namespace ScanningProfiles.PropertyPages
{
    partial class DOracleRuleProperties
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DOracleRuleProperties));
            this.tabPageOracleConditions = new System.Windows.Forms.TabPage();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lvRestrictions = new System.Windows.Forms.ListView();
            this.columnHeaderFieldName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOperator = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOp = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.setOpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aNDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bracketsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBracketAddLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBracketRemoveLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuBracketAddRight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBracketRemoveRight = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.label43 = new System.Windows.Forms.Label();
            this.propertyPageHeader4 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabProperties.SuspendLayout();
            this.tabPageOracleConditions.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageOracleConditions);
            this.tabProperties.Controls.SetChildIndex(this.tabPageThreshold, 0);
            this.tabProperties.Controls.SetChildIndex(this.tabPageAction, 0);
            this.tabProperties.Controls.SetChildIndex(this.tabPageOracleConditions, 0);
            this.tabProperties.Controls.SetChildIndex(this.tabPageGeneral, 0);
            // 
            // tabPageOracleConditions
            // 
            this.tabPageOracleConditions.Controls.Add(this.btnRemove);
            this.tabPageOracleConditions.Controls.Add(this.btnEdit);
            this.tabPageOracleConditions.Controls.Add(this.btnAdd);
            this.tabPageOracleConditions.Controls.Add(this.lvRestrictions);
            this.tabPageOracleConditions.Controls.Add(this.label43);
            this.tabPageOracleConditions.Controls.Add(this.propertyPageHeader4);
            this.tabPageOracleConditions.Location = new System.Drawing.Point(4, 22);
            this.tabPageOracleConditions.Name = "tabPageOracleConditions";
            this.tabPageOracleConditions.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOracleConditions.Size = new System.Drawing.Size(373, 335);
            this.tabPageOracleConditions.TabIndex = 5;
            this.tabPageOracleConditions.Text = "Conditions";
            this.tabPageOracleConditions.UseVisualStyleBackColor = true;
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRemove.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnRemove.Location = new System.Drawing.Point(285, 287);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 60;
            this.btnRemove.Text = "&Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnEdit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnEdit.Location = new System.Drawing.Point(204, 287);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 59;
            this.btnEdit.Text = "&Edit...";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAdd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAdd.Location = new System.Drawing.Point(123, 287);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 58;
            this.btnAdd.Text = "A&dd...";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lvRestrictions
            // 
            this.lvRestrictions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFieldName,
            this.columnHeaderOperator,
            this.columnHeaderValue,
            this.columnHeaderOp});
            this.lvRestrictions.ContextMenuStrip = this.contextMenuStrip;
            this.lvRestrictions.FullRowSelect = true;
            this.lvRestrictions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvRestrictions.HideSelection = false;
            this.lvRestrictions.Location = new System.Drawing.Point(10, 106);
            this.lvRestrictions.Name = "lvRestrictions";
            this.lvRestrictions.Size = new System.Drawing.Size(353, 172);
            this.lvRestrictions.SmallImageList = this.imageList;
            this.lvRestrictions.TabIndex = 57;
            this.lvRestrictions.UseCompatibleStateImageBehavior = false;
            this.lvRestrictions.View = System.Windows.Forms.View.Details;
            this.lvRestrictions.VirtualMode = true;
            this.lvRestrictions.SelectedIndexChanged += new System.EventHandler(this.lvRestrictions_SelectedIndexChanged);
            this.lvRestrictions.DoubleClick += new System.EventHandler(this.lvRestrictions_DoubleClick);
            this.lvRestrictions.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvRestrictions_RetrieveVirtualItem);
            // 
            // columnHeaderFieldName
            // 
            this.columnHeaderFieldName.Text = "Field Name";
            this.columnHeaderFieldName.Width = 124;
            // 
            // columnHeaderOperator
            // 
            this.columnHeaderOperator.Text = "Operator";
            this.columnHeaderOperator.Width = 78;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Text = "Value";
            this.columnHeaderValue.Width = 92;
            // 
            // columnHeaderOp
            // 
            this.columnHeaderOp.Text = "Op.";
            this.columnHeaderOp.Width = 35;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.editToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.toolStripMenuItem1,
            this.setOpToolStripMenuItem,
            this.bracketsToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(149, 120);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.addToolStripMenuItem.Text = "&Add...";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.editToolStripMenuItem.Text = "&Edit...";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.removeToolStripMenuItem.Text = "&Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(145, 6);
            // 
            // setOpToolStripMenuItem
            // 
            this.setOpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aNDToolStripMenuItem,
            this.oRToolStripMenuItem});
            this.setOpToolStripMenuItem.Name = "setOpToolStripMenuItem";
            this.setOpToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.setOpToolStripMenuItem.Text = "Set Operator";
            // 
            // aNDToolStripMenuItem
            // 
            this.aNDToolStripMenuItem.Name = "aNDToolStripMenuItem";
            this.aNDToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.aNDToolStripMenuItem.Text = "&AND";
            this.aNDToolStripMenuItem.Click += new System.EventHandler(this.aNDToolStripMenuItem_Click);
            // 
            // oRToolStripMenuItem
            // 
            this.oRToolStripMenuItem.Name = "oRToolStripMenuItem";
            this.oRToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.oRToolStripMenuItem.Text = "&OR";
            this.oRToolStripMenuItem.Click += new System.EventHandler(this.oRToolStripMenuItem_Click);
            // 
            // bracketsToolStripMenuItem
            // 
            this.bracketsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuBracketAddLeft,
            this.mnuBracketRemoveLeft,
            this.toolStripMenuItem2,
            this.mnuBracketAddRight,
            this.mnuBracketRemoveRight});
            this.bracketsToolStripMenuItem.Name = "bracketsToolStripMenuItem";
            this.bracketsToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.bracketsToolStripMenuItem.Text = "&Brackets";
            // 
            // mnuBracketAddLeft
            // 
            this.mnuBracketAddLeft.Name = "mnuBracketAddLeft";
            this.mnuBracketAddLeft.Size = new System.Drawing.Size(100, 22);
            this.mnuBracketAddLeft.Text = "+ (";
            this.mnuBracketAddLeft.Click += new System.EventHandler(this.mnuBracketAddLeft_Click);
            // 
            // mnuBracketRemoveLeft
            // 
            this.mnuBracketRemoveLeft.Name = "mnuBracketRemoveLeft";
            this.mnuBracketRemoveLeft.Size = new System.Drawing.Size(100, 22);
            this.mnuBracketRemoveLeft.Text = "- (";
            this.mnuBracketRemoveLeft.Click += new System.EventHandler(this.mnuBracketRemoveLeft_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(97, 6);
            // 
            // mnuBracketAddRight
            // 
            this.mnuBracketAddRight.Name = "mnuBracketAddRight";
            this.mnuBracketAddRight.Size = new System.Drawing.Size(100, 22);
            this.mnuBracketAddRight.Text = ") +";
            this.mnuBracketAddRight.Click += new System.EventHandler(this.mnuBracketAddRight_Click);
            // 
            // mnuBracketRemoveRight
            // 
            this.mnuBracketRemoveRight.Name = "mnuBracketRemoveRight";
            this.mnuBracketRemoveRight.Size = new System.Drawing.Size(100, 22);
            this.mnuBracketRemoveRight.Text = ") -";
            this.mnuBracketRemoveRight.Click += new System.EventHandler(this.mnuBracketRemoveRight_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "rule.ico");
            // 
            // label43
            // 
            this.label43.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label43.Location = new System.Drawing.Point(7, 89);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(100, 14);
            this.label43.TabIndex = 56;
            this.label43.Text = "&Field restrictions:";
            // 
            // propertyPageHeader4
            // 
            this.propertyPageHeader4.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader4.Image = global::ScanningProfiles.Properties.Resources.profile32;
            this.propertyPageHeader4.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader4.Name = "propertyPageHeader4";
            this.propertyPageHeader4.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader4.TabIndex = 55;
            this.propertyPageHeader4.TabStop = false;
            this.propertyPageHeader4.Title = "Configure the filtering conditions for logs in Oracle Audit format";
            // 
            // DOracleRuleProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 408);
            this.Name = "DOracleRuleProperties";
            this.Load += new System.EventHandler(this.DOracleRuleProperties_Load);
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DOracleRuleProperties_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DOracleRuleProperties_ValidateData);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnApply, 0);
            this.Controls.SetChildIndex(this.tabProperties, 0);
            this.tabProperties.ResumeLayout(false);
            this.tabPageOracleConditions.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabPage tabPageOracleConditions;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListView lvRestrictions;
        private System.Windows.Forms.ColumnHeader columnHeaderFieldName;
        private System.Windows.Forms.ColumnHeader columnHeaderOperator;
        private System.Windows.Forms.ColumnHeader columnHeaderValue;
        private System.Windows.Forms.ColumnHeader columnHeaderOp;
        private System.Windows.Forms.Label label43;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader4;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem setOpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aNDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem oRToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bracketsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuBracketAddLeft;
        private System.Windows.Forms.ToolStripMenuItem mnuBracketRemoveLeft;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnuBracketAddRight;
        private System.Windows.Forms.ToolStripMenuItem mnuBracketRemoveRight;
        private System.Windows.Forms.ImageList imageList;
    }
}
