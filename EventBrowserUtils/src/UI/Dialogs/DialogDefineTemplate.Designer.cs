namespace EventBrowserUtils.UI.Dialogs
{
    partial class DialogDefineTemplate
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogDefineTemplate));
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxTemplateName = new System.Windows.Forms.TextBox();
            this.listViewColumns = new System.Windows.Forms.ListView();
            this.contextMenuStripColumns = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAddCol = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEditCol = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemCol = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemAllCol = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSaveClose = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.propertyPageHeader = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.listViewFields = new System.Windows.Forms.ListView();
            this.columnHeaderEvID = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSource = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderField = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripDefinition = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAddDef = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEditDef = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemoveDef = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemDefAll = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAddColumn = new System.Windows.Forms.Button();
            this.btnAddDef = new System.Windows.Forms.Button();
            this.btnEditDef = new System.Windows.Forms.Button();
            this.btnRemoveDef = new System.Windows.Forms.Button();
            this.btnRemoveColumn = new System.Windows.Forms.Button();
            this.btnEditColumn = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.contextMenuStripColumns.SuspendLayout();
            this.contextMenuStripDefinition.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Template name :";
            // 
            // textBoxTemplateName
            // 
            this.textBoxTemplateName.Location = new System.Drawing.Point(104, 59);
            this.textBoxTemplateName.Name = "textBoxTemplateName";
            this.textBoxTemplateName.Size = new System.Drawing.Size(369, 20);
            this.textBoxTemplateName.TabIndex = 1;
            this.textBoxTemplateName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTemplateName_KeyPress);
            // 
            // listViewColumns
            // 
            this.listViewColumns.ContextMenuStrip = this.contextMenuStripColumns;
            this.listViewColumns.FullRowSelect = true;
            this.listViewColumns.HideSelection = false;
            this.listViewColumns.Location = new System.Drawing.Point(15, 104);
            this.listViewColumns.Name = "listViewColumns";
            this.listViewColumns.Size = new System.Drawing.Size(165, 168);
            this.listViewColumns.SmallImageList = this.imageList;
            this.listViewColumns.TabIndex = 3;
            this.listViewColumns.UseCompatibleStateImageBehavior = false;
            this.listViewColumns.View = System.Windows.Forms.View.List;
            this.listViewColumns.SelectedIndexChanged += new System.EventHandler(this.listViewColumns_SelectedIndexChanged);
            this.listViewColumns.DoubleClick += new System.EventHandler(this.listViewColumns_DoubleClick);
            this.listViewColumns.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewColumns_KeyDown);
            // 
            // contextMenuStripColumns
            // 
            this.contextMenuStripColumns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddCol,
            this.toolStripMenuItemEditCol,
            this.toolStripMenuItemRemCol,
            this.toolStripMenuItemRemAllCol});
            this.contextMenuStripColumns.Name = "contextMenuStripColumns";
            this.contextMenuStripColumns.Size = new System.Drawing.Size(139, 92);
            this.contextMenuStripColumns.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripColumns_Opening);
            // 
            // toolStripMenuItemAddCol
            // 
            this.toolStripMenuItemAddCol.Name = "toolStripMenuItemAddCol";
            this.toolStripMenuItemAddCol.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItemAddCol.Text = "&Add";
            this.toolStripMenuItemAddCol.Click += new System.EventHandler(this.toolStripMenuItemAddCol_Click);
            // 
            // toolStripMenuItemEditCol
            // 
            this.toolStripMenuItemEditCol.Name = "toolStripMenuItemEditCol";
            this.toolStripMenuItemEditCol.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItemEditCol.Text = "&Edit";
            this.toolStripMenuItemEditCol.Click += new System.EventHandler(this.toolStripMenuItemEditCol_Click);
            // 
            // toolStripMenuItemRemCol
            // 
            this.toolStripMenuItemRemCol.Name = "toolStripMenuItemRemCol";
            this.toolStripMenuItemRemCol.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItemRemCol.Text = "&Remove";
            this.toolStripMenuItemRemCol.Click += new System.EventHandler(this.toolStripMenuItemRemCol_Click);
            // 
            // toolStripMenuItemRemAllCol
            // 
            this.toolStripMenuItemRemAllCol.Name = "toolStripMenuItemRemAllCol";
            this.toolStripMenuItemRemAllCol.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItemRemAllCol.Text = "Re&move All";
            this.toolStripMenuItemRemAllCol.Click += new System.EventHandler(this.toolStripMenuItemRemAllCol_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "DateTime1.ico");
            this.imageList.Images.SetKeyName(7, "Disco.ico");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(126, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "HTML Column Headings:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(226, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Event Field Filters:";
            // 
            // btnSaveClose
            // 
            this.btnSaveClose.Location = new System.Drawing.Point(303, 329);
            this.btnSaveClose.Name = "btnSaveClose";
            this.btnSaveClose.Size = new System.Drawing.Size(88, 23);
            this.btnSaveClose.TabIndex = 12;
            this.btnSaveClose.Text = "&Save && Close";
            this.btnSaveClose.UseVisualStyleBackColor = true;
            this.btnSaveClose.Click += new System.EventHandler(this.btnSaveClose_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(398, 329);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = "&Cancel";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // propertyPageHeader
            // 
            this.propertyPageHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader.Image = global::EventBrowserUtils.Properties.Resources.Web_XML;
            this.propertyPageHeader.Location = new System.Drawing.Point(0, 0);
            this.propertyPageHeader.Name = "propertyPageHeader";
            this.propertyPageHeader.Size = new System.Drawing.Size(485, 52);
            this.propertyPageHeader.TabIndex = 17;
            this.propertyPageHeader.TabStop = false;
            this.propertyPageHeader.Title = "Customise template parameters.";
            // 
            // listViewFields
            // 
            this.listViewFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderEvID,
            this.columnHeaderSource,
            this.columnHeaderField});
            this.listViewFields.ContextMenuStrip = this.contextMenuStripDefinition;
            this.listViewFields.FullRowSelect = true;
            this.listViewFields.HideSelection = false;
            this.listViewFields.Location = new System.Drawing.Point(229, 104);
            this.listViewFields.MultiSelect = false;
            this.listViewFields.Name = "listViewFields";
            this.listViewFields.Size = new System.Drawing.Size(244, 168);
            this.listViewFields.SmallImageList = this.imageList;
            this.listViewFields.TabIndex = 7;
            this.listViewFields.UseCompatibleStateImageBehavior = false;
            this.listViewFields.View = System.Windows.Forms.View.Details;
            this.listViewFields.SelectedIndexChanged += new System.EventHandler(this.listViewFields_SelectedIndexChanged);
            this.listViewFields.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewFields_KeyDown);
            // 
            // columnHeaderEvID
            // 
            this.columnHeaderEvID.Text = "Event ID";
            // 
            // columnHeaderSource
            // 
            this.columnHeaderSource.Text = "Source";
            this.columnHeaderSource.Width = 80;
            // 
            // columnHeaderField
            // 
            this.columnHeaderField.Text = "Field Name";
            this.columnHeaderField.Width = 100;
            // 
            // contextMenuStripDefinition
            // 
            this.contextMenuStripDefinition.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddDef,
            this.toolStripMenuItemEditDef,
            this.toolStripMenuItemRemoveDef,
            this.toolStripMenuItemRemDefAll});
            this.contextMenuStripDefinition.Name = "contextMenuStripDefinition";
            this.contextMenuStripDefinition.Size = new System.Drawing.Size(139, 92);
            this.contextMenuStripDefinition.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripDefinition_Opening);
            // 
            // toolStripMenuItemAddDef
            // 
            this.toolStripMenuItemAddDef.Name = "toolStripMenuItemAddDef";
            this.toolStripMenuItemAddDef.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItemAddDef.Text = "A&dd";
            this.toolStripMenuItemAddDef.Click += new System.EventHandler(this.toolStripMenuItemAddDef_Click);
            // 
            // toolStripMenuItemEditDef
            // 
            this.toolStripMenuItemEditDef.Name = "toolStripMenuItemEditDef";
            this.toolStripMenuItemEditDef.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItemEditDef.Text = "Edi&t";
            this.toolStripMenuItemEditDef.Click += new System.EventHandler(this.toolStripMenuItemEditDef_Click);
            // 
            // toolStripMenuItemRemoveDef
            // 
            this.toolStripMenuItemRemoveDef.Name = "toolStripMenuItemRemoveDef";
            this.toolStripMenuItemRemoveDef.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItemRemoveDef.Text = "Re&move";
            this.toolStripMenuItemRemoveDef.Click += new System.EventHandler(this.toolStripMenuItemRemoveDef_Click);
            // 
            // toolStripMenuItemRemDefAll
            // 
            this.toolStripMenuItemRemDefAll.Name = "toolStripMenuItemRemDefAll";
            this.toolStripMenuItemRemDefAll.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItemRemDefAll.Text = "Rem&ove All";
            this.toolStripMenuItemRemDefAll.Click += new System.EventHandler(this.toolStripMenuItemRemDefAll_Click);
            // 
            // btnAddColumn
            // 
            this.btnAddColumn.Location = new System.Drawing.Point(15, 279);
            this.btnAddColumn.Name = "btnAddColumn";
            this.btnAddColumn.Size = new System.Drawing.Size(43, 23);
            this.btnAddColumn.TabIndex = 4;
            this.btnAddColumn.Text = "&Add";
            this.btnAddColumn.UseVisualStyleBackColor = true;
            this.btnAddColumn.Click += new System.EventHandler(this.btnAddColumn_Click);
            // 
            // btnAddDef
            // 
            this.btnAddDef.Location = new System.Drawing.Point(229, 279);
            this.btnAddDef.Name = "btnAddDef";
            this.btnAddDef.Size = new System.Drawing.Size(75, 23);
            this.btnAddDef.TabIndex = 8;
            this.btnAddDef.Text = "A&dd";
            this.btnAddDef.UseVisualStyleBackColor = true;
            this.btnAddDef.Click += new System.EventHandler(this.btnAddDef_Click);
            // 
            // btnEditDef
            // 
            this.btnEditDef.Location = new System.Drawing.Point(316, 279);
            this.btnEditDef.Name = "btnEditDef";
            this.btnEditDef.Size = new System.Drawing.Size(75, 23);
            this.btnEditDef.TabIndex = 9;
            this.btnEditDef.Text = "Edi&t";
            this.btnEditDef.UseVisualStyleBackColor = true;
            this.btnEditDef.Click += new System.EventHandler(this.btnEditDef_Click);
            // 
            // btnRemoveDef
            // 
            this.btnRemoveDef.Location = new System.Drawing.Point(398, 279);
            this.btnRemoveDef.Name = "btnRemoveDef";
            this.btnRemoveDef.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveDef.TabIndex = 10;
            this.btnRemoveDef.Text = "Re&move";
            this.btnRemoveDef.UseVisualStyleBackColor = true;
            this.btnRemoveDef.Click += new System.EventHandler(this.btnRemoveDef_Click);
            // 
            // btnRemoveColumn
            // 
            this.btnRemoveColumn.Location = new System.Drawing.Point(121, 279);
            this.btnRemoveColumn.Name = "btnRemoveColumn";
            this.btnRemoveColumn.Size = new System.Drawing.Size(59, 23);
            this.btnRemoveColumn.TabIndex = 6;
            this.btnRemoveColumn.Text = "&Remove";
            this.btnRemoveColumn.UseVisualStyleBackColor = true;
            this.btnRemoveColumn.Click += new System.EventHandler(this.btnRemoveColumn_Click);
            // 
            // btnEditColumn
            // 
            this.btnEditColumn.Location = new System.Drawing.Point(67, 279);
            this.btnEditColumn.Name = "btnEditColumn";
            this.btnEditColumn.Size = new System.Drawing.Size(44, 23);
            this.btnEditColumn.TabIndex = 5;
            this.btnEditColumn.Text = "&Edit";
            this.btnEditColumn.UseVisualStyleBackColor = true;
            this.btnEditColumn.Click += new System.EventHandler(this.btnEditColumn_Click);
            // 
            // btnDown
            // 
            this.btnDown.Enabled = false;
            this.btnDown.Image = global::EventBrowserUtils.Properties.Resources.Icon15;
            this.btnDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDown.Location = new System.Drawing.Point(184, 249);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(32, 23);
            this.btnDown.TabIndex = 19;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.BackColor = System.Drawing.Color.Transparent;
            this.btnUp.Enabled = false;
            this.btnUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnUp.Image = global::EventBrowserUtils.Properties.Resources.Icon16;
            this.btnUp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUp.Location = new System.Drawing.Point(184, 104);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(32, 23);
            this.btnUp.TabIndex = 18;
            this.btnUp.UseVisualStyleBackColor = false;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // DialogDefineTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(485, 363);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnRemoveColumn);
            this.Controls.Add(this.btnEditColumn);
            this.Controls.Add(this.btnRemoveDef);
            this.Controls.Add(this.btnEditDef);
            this.Controls.Add(this.btnAddDef);
            this.Controls.Add(this.btnAddColumn);
            this.Controls.Add(this.propertyPageHeader);
            this.Controls.Add(this.listViewFields);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSaveClose);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.listViewColumns);
            this.Controls.Add(this.textBoxTemplateName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogDefineTemplate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Template Configuration";
            this.Load += new System.EventHandler(this.DialogDefineTemplate_Load);
            this.contextMenuStripColumns.ResumeLayout(false);
            this.contextMenuStripDefinition.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxTemplateName;
        private System.Windows.Forms.ListView listViewColumns;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnSaveClose;
        private System.Windows.Forms.Button btnClose;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader;
        private System.Windows.Forms.ListView listViewFields;
        private System.Windows.Forms.Button btnAddColumn;
        private System.Windows.Forms.Button btnAddDef;
        private System.Windows.Forms.Button btnEditDef;
        private System.Windows.Forms.Button btnRemoveDef;
        private System.Windows.Forms.ColumnHeader columnHeaderEvID;
        private System.Windows.Forms.ColumnHeader columnHeaderSource;
        private System.Windows.Forms.ColumnHeader columnHeaderField;
        private System.Windows.Forms.Button btnRemoveColumn;
        private System.Windows.Forms.Button btnEditColumn;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripColumns;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddCol;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEditCol;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemCol;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemAllCol;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDefinition;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddDef;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEditDef;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemoveDef;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemDefAll;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
    }
}
