namespace ScanningProfiles.Wizards
{
    partial class NewW3CRuleWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewW3CRuleWizard));
            this.wizardPageConditions = new CommonUtils.Wizard.WizardPage();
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
            this.header2 = new CommonUtils.Wizard.Header();
            this.wizardPageFolders = new CommonUtils.Wizard.WizardPage();
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.btnRemoveFolder = new System.Windows.Forms.Button();
            this.lvFolders = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.header3 = new CommonUtils.Wizard.Header();
            this.wizard.SuspendLayout();
            this.wizardPageWelcome.SuspendLayout();
            this.wizardPageConditions.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.wizardPageFolders.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.wizardPageFolders);
            this.wizard.Controls.Add(this.wizardPageConditions);
            this.wizard.Pages.AddRange(new CommonUtils.Wizard.WizardPage[] {
            this.wizardPageFolders,
            this.wizardPageConditions});
            this.wizard.Controls.SetChildIndex(this.wizardPageWelcome, 0);
            this.wizard.Controls.SetChildIndex(this.wizardPageEventOccurance, 0);
            this.wizard.Controls.SetChildIndex(this.wizardPageActions, 0);
            this.wizard.Controls.SetChildIndex(this.wizardPageFinish, 0);
            this.wizard.Controls.SetChildIndex(this.wizardPageConditions, 0);
            this.wizard.Controls.SetChildIndex(this.wizardPageFolders, 0);
            // 
            // wizardPageConditions
            // 
            this.wizardPageConditions.Controls.Add(this.btnRemove);
            this.wizardPageConditions.Controls.Add(this.btnEdit);
            this.wizardPageConditions.Controls.Add(this.btnAdd);
            this.wizardPageConditions.Controls.Add(this.lvRestrictions);
            this.wizardPageConditions.Controls.Add(this.label43);
            this.wizardPageConditions.Controls.Add(this.header2);
            resources.ApplyResources(this.wizardPageConditions, "wizardPageConditions");
            this.wizardPageConditions.IsFinishPage = false;
            this.wizardPageConditions.Name = "wizardPageConditions";
            this.wizardPageConditions.CloseFromNext += new CommonUtils.Wizard.PageEventHandler(this.wizardPageConditions_CloseFromNext);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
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
            this.lvRestrictions.HideSelection = false;
            resources.ApplyResources(this.lvRestrictions, "lvRestrictions");
            this.lvRestrictions.Name = "lvRestrictions";
            this.lvRestrictions.SmallImageList = this.imageList;
            this.lvRestrictions.UseCompatibleStateImageBehavior = false;
            this.lvRestrictions.View = System.Windows.Forms.View.Details;
            this.lvRestrictions.VirtualMode = true;
            this.lvRestrictions.DoubleClick += new System.EventHandler(this.lvRestrictions_DoubleClick);
            this.lvRestrictions.SelectedIndexChanged += new System.EventHandler(this.lvRestrictions_SelectedIndexChanged);
            this.lvRestrictions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvRestrictions_KeyDown);
            this.lvRestrictions.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvRestrictions_RetrieveVirtualItem);
            // 
            // columnHeaderFieldName
            // 
            resources.ApplyResources(this.columnHeaderFieldName, "columnHeaderFieldName");
            // 
            // columnHeaderOperator
            // 
            resources.ApplyResources(this.columnHeaderOperator, "columnHeaderOperator");
            // 
            // columnHeaderValue
            // 
            resources.ApplyResources(this.columnHeaderValue, "columnHeaderValue");
            // 
            // columnHeaderOp
            // 
            resources.ApplyResources(this.columnHeaderOp, "columnHeaderOp");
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
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            this.addToolStripMenuItem.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            this.editToolStripMenuItem.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // setOpToolStripMenuItem
            // 
            this.setOpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aNDToolStripMenuItem,
            this.oRToolStripMenuItem});
            this.setOpToolStripMenuItem.Name = "setOpToolStripMenuItem";
            resources.ApplyResources(this.setOpToolStripMenuItem, "setOpToolStripMenuItem");
            // 
            // aNDToolStripMenuItem
            // 
            this.aNDToolStripMenuItem.Name = "aNDToolStripMenuItem";
            resources.ApplyResources(this.aNDToolStripMenuItem, "aNDToolStripMenuItem");
            this.aNDToolStripMenuItem.Click += new System.EventHandler(this.aNDToolStripMenuItem_Click);
            // 
            // oRToolStripMenuItem
            // 
            this.oRToolStripMenuItem.Name = "oRToolStripMenuItem";
            resources.ApplyResources(this.oRToolStripMenuItem, "oRToolStripMenuItem");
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
            resources.ApplyResources(this.bracketsToolStripMenuItem, "bracketsToolStripMenuItem");
            // 
            // mnuBracketAddLeft
            // 
            this.mnuBracketAddLeft.Name = "mnuBracketAddLeft";
            resources.ApplyResources(this.mnuBracketAddLeft, "mnuBracketAddLeft");
            this.mnuBracketAddLeft.Click += new System.EventHandler(this.mnuBracketAddLeft_Click);
            // 
            // mnuBracketRemoveLeft
            // 
            this.mnuBracketRemoveLeft.Name = "mnuBracketRemoveLeft";
            resources.ApplyResources(this.mnuBracketRemoveLeft, "mnuBracketRemoveLeft");
            this.mnuBracketRemoveLeft.Click += new System.EventHandler(this.mnuBracketRemoveLeft_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // mnuBracketAddRight
            // 
            this.mnuBracketAddRight.Name = "mnuBracketAddRight";
            resources.ApplyResources(this.mnuBracketAddRight, "mnuBracketAddRight");
            this.mnuBracketAddRight.Click += new System.EventHandler(this.mnuBracketAddRight_Click);
            // 
            // mnuBracketRemoveRight
            // 
            this.mnuBracketRemoveRight.Name = "mnuBracketRemoveRight";
            resources.ApplyResources(this.mnuBracketRemoveRight, "mnuBracketRemoveRight");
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
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // header2
            // 
            this.header2.BackColor = System.Drawing.SystemColors.Control;
            this.header2.CausesValidation = false;
            resources.ApplyResources(this.header2, "header2");
            this.header2.Image = global::ScanningProfiles.Properties.Resources.ieframe48;
            this.header2.Name = "header2";
            this.header2.TabStop = false;
            // 
            // wizardPageFolders
            // 
            this.wizardPageFolders.Controls.Add(this.btnAddFolder);
            this.wizardPageFolders.Controls.Add(this.btnRemoveFolder);
            this.wizardPageFolders.Controls.Add(this.lvFolders);
            this.wizardPageFolders.Controls.Add(this.label2);
            this.wizardPageFolders.Controls.Add(this.label1);
            this.wizardPageFolders.Controls.Add(this.header3);
            resources.ApplyResources(this.wizardPageFolders, "wizardPageFolders");
            this.wizardPageFolders.IsFinishPage = false;
            this.wizardPageFolders.Name = "wizardPageFolders";
            this.wizardPageFolders.ShowFromNext += new System.EventHandler(this.wizardPageFolders_ShowFromNext);
            // 
            // btnAddFolder
            // 
            resources.ApplyResources(this.btnAddFolder, "btnAddFolder");
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.UseVisualStyleBackColor = true;
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // btnRemoveFolder
            // 
            resources.ApplyResources(this.btnRemoveFolder, "btnRemoveFolder");
            this.btnRemoveFolder.Name = "btnRemoveFolder";
            this.btnRemoveFolder.UseVisualStyleBackColor = true;
            this.btnRemoveFolder.Click += new System.EventHandler(this.btnRemoveFolder_Click);
            // 
            // lvFolders
            // 
            this.lvFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvFolders.FullRowSelect = true;
            this.lvFolders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvFolders.HideSelection = false;
            resources.ApplyResources(this.lvFolders, "lvFolders");
            this.lvFolders.Name = "lvFolders";
            this.lvFolders.SmallImageList = this.imageList;
            this.lvFolders.UseCompatibleStateImageBehavior = false;
            this.lvFolders.View = System.Windows.Forms.View.Details;
            this.lvFolders.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvFolders_MouseDoubleClick);
            this.lvFolders.SelectedIndexChanged += new System.EventHandler(this.lvFolders_SelectedIndexChanged);
            this.lvFolders.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvFolders_ItemSelectionChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // header3
            // 
            this.header3.BackColor = System.Drawing.SystemColors.Control;
            this.header3.CausesValidation = false;
            resources.ApplyResources(this.header3, "header3");
            this.header3.Image = global::ScanningProfiles.Properties.Resources.ieframe48;
            this.header3.Name = "header3";
            this.header3.TabStop = false;
            // 
            // NewW3CRuleWizard
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "NewW3CRuleWizard";
            this.Load += new System.EventHandler(this.NewW3CRuleWizard_Load);
            this.Controls.SetChildIndex(this.wizard, 0);
            this.wizard.ResumeLayout(false);
            this.wizardPageWelcome.ResumeLayout(false);
            this.wizardPageWelcome.PerformLayout();
            this.wizardPageConditions.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.wizardPageFolders.ResumeLayout(false);
            this.wizardPageFolders.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CommonUtils.Wizard.WizardPage wizardPageConditions;
        private CommonUtils.Wizard.Header header2;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListView lvRestrictions;
        private System.Windows.Forms.ColumnHeader columnHeaderOp;
        private System.Windows.Forms.ColumnHeader columnHeaderFieldName;
        private System.Windows.Forms.ColumnHeader columnHeaderOperator;
        private System.Windows.Forms.ColumnHeader columnHeaderValue;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem setOpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aNDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem oRToolStripMenuItem;
        private System.Windows.Forms.ImageList imageList;
        private CommonUtils.Wizard.WizardPage wizardPageFolders;
        private CommonUtils.Wizard.Header header3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnAddFolder;
        private System.Windows.Forms.Button btnRemoveFolder;
        private System.Windows.Forms.ListView lvFolders;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ToolStripMenuItem bracketsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuBracketAddLeft;
        private System.Windows.Forms.ToolStripMenuItem mnuBracketRemoveLeft;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnuBracketAddRight;
        private System.Windows.Forms.ToolStripMenuItem mnuBracketRemoveRight;



    }
}
