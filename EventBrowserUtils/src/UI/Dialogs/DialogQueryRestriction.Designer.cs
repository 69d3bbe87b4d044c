namespace EventBrowserUtils.UI.Dialogs
{
    partial class DialogQueryRestriction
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogQueryRestriction));
            this.lblFieldValue = new System.Windows.Forms.Label();
            this.cbFieldOperator = new System.Windows.Forms.ComboBox();
            this.lblFieldOperator = new System.Windows.Forms.Label();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.radioButtonExtended = new System.Windows.Forms.RadioButton();
            this.radioButtonStandard = new System.Windows.Forms.RadioButton();
            this.listView = new System.Windows.Forms.ListView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.lblSelectFieldName = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.multipleControl = new CommonUtils.MultipleControl();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorkerBuildTree = new System.ComponentModel.BackgroundWorker();
            this.lblLoading = new System.Windows.Forms.Label();
            this.lblLookupOID = new System.Windows.Forms.LinkLabel();
            this.panelFill = new System.Windows.Forms.Panel();
            this.btnExtendedFields = new System.Windows.Forms.Button();
            this.toolStripFind = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelPlaceHolder = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelLookFor = new System.Windows.Forms.ToolStripLabel();
            this.toolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemOid = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemObject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxLookFor = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClose = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.windowsSecurityExtendedTagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsVistaExtendedTagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.groupBox.SuspendLayout();
            this.panelFill.SuspendLayout();
            this.toolStripFind.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFieldValue
            // 
            resources.ApplyResources(this.lblFieldValue, "lblFieldValue");
            this.lblFieldValue.Name = "lblFieldValue";
            // 
            // cbFieldOperator
            // 
            resources.ApplyResources(this.cbFieldOperator, "cbFieldOperator");
            this.cbFieldOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFieldOperator.FormattingEnabled = true;
            this.cbFieldOperator.Name = "cbFieldOperator";
            this.cbFieldOperator.SelectedIndexChanged += new System.EventHandler(this.cbFieldOperator_SelectedIndexChanged);
            // 
            // lblFieldOperator
            // 
            resources.ApplyResources(this.lblFieldOperator, "lblFieldOperator");
            this.lblFieldOperator.Name = "lblFieldOperator";
            // 
            // groupBox
            // 
            resources.ApplyResources(this.groupBox, "groupBox");
            this.groupBox.Controls.Add(this.radioButtonExtended);
            this.groupBox.Controls.Add(this.radioButtonStandard);
            this.groupBox.Name = "groupBox";
            this.groupBox.TabStop = false;
            // 
            // radioButtonExtended
            // 
            resources.ApplyResources(this.radioButtonExtended, "radioButtonExtended");
            this.radioButtonExtended.Name = "radioButtonExtended";
            this.radioButtonExtended.CheckedChanged += new System.EventHandler(this.radioButtonExtended_CheckedChanged);
            // 
            // radioButtonStandard
            // 
            resources.ApplyResources(this.radioButtonStandard, "radioButtonStandard");
            this.radioButtonStandard.Checked = true;
            this.radioButtonStandard.Name = "radioButtonStandard";
            this.radioButtonStandard.TabStop = true;
            this.radioButtonStandard.CheckedChanged += new System.EventHandler(this.radioButtonStandard_CheckedChanged);
            // 
            // listView
            // 
            resources.ApplyResources(this.listView, "listView");
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.HideSelection = false;
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.ShowItemToolTips = true;
            this.listView.SmallImageList = this.imageList;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.List;
            this.listView.VirtualMode = true;
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listView_RetrieveVirtualItem);
            this.listView.SearchForVirtualItem += new System.Windows.Forms.SearchForVirtualItemEventHandler(this.listView_SearchForVirtualItem);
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
            // 
            // lblSelectFieldName
            // 
            resources.ApplyResources(this.lblSelectFieldName, "lblSelectFieldName");
            this.lblSelectFieldName.Name = "lblSelectFieldName";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // multipleControl
            // 
            resources.ApplyResources(this.multipleControl, "multipleControl");
            this.multipleControl.Name = "multipleControl";
            this.multipleControl.SelectedControl = CommonUtils.ControlType.ComboBoxEx;
            this.multipleControl.SelectedIndex = -1;
            this.multipleControl.Value = null;
            // 
            // treeView
            // 
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.HideSelection = false;
            this.treeView.ImageList = this.imageListTree;
            this.treeView.Name = "treeView";
            this.treeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeExpand);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyDown);
            // 
            // imageListTree
            // 
            this.imageListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTree.ImageStream")));
            this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTree.Images.SetKeyName(0, "folder16.ico");
            this.imageListTree.Images.SetKeyName(1, "Template.ico");
            // 
            // backgroundWorkerBuildTree
            // 
            this.backgroundWorkerBuildTree.WorkerSupportsCancellation = true;
            this.backgroundWorkerBuildTree.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerBuildTree_DoWork);
            this.backgroundWorkerBuildTree.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerBuildTree_RunWorkerCompleted);
            // 
            // lblLoading
            // 
            resources.ApplyResources(this.lblLoading, "lblLoading");
            this.lblLoading.BackColor = System.Drawing.Color.White;
            this.lblLoading.Name = "lblLoading";
            // 
            // lblLookupOID
            // 
            resources.ApplyResources(this.lblLookupOID, "lblLookupOID");
            this.lblLookupOID.Name = "lblLookupOID";
            this.lblLookupOID.TabStop = true;
            this.lblLookupOID.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLookupOID_LinkClicked);
            // 
            // panelFill
            // 
            this.panelFill.Controls.Add(this.lblLookupOID);
            this.panelFill.Controls.Add(this.btnCancel);
            this.panelFill.Controls.Add(this.lblLoading);
            this.panelFill.Controls.Add(this.btnOk);
            this.panelFill.Controls.Add(this.lblSelectFieldName);
            this.panelFill.Controls.Add(this.multipleControl);
            this.panelFill.Controls.Add(this.listView);
            this.panelFill.Controls.Add(this.lblFieldValue);
            this.panelFill.Controls.Add(this.groupBox);
            this.panelFill.Controls.Add(this.cbFieldOperator);
            this.panelFill.Controls.Add(this.lblFieldOperator);
            this.panelFill.Controls.Add(this.btnExtendedFields);
            this.panelFill.Controls.Add(this.treeView);
            resources.ApplyResources(this.panelFill, "panelFill");
            this.panelFill.Name = "panelFill";
            // 
            // btnExtendedFields
            // 
            resources.ApplyResources(this.btnExtendedFields, "btnExtendedFields");
            this.btnExtendedFields.Image = global::EventBrowserUtils.Properties.Resources.down1;
            this.btnExtendedFields.Name = "btnExtendedFields";
            this.btnExtendedFields.Click += new System.EventHandler(this.btnExtendedFields_Click);
            // 
            // toolStripFind
            // 
            this.toolStripFind.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripFind.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelPlaceHolder,
            this.toolStripLabelLookFor,
            this.toolStripDropDownButton,
            this.toolStripLabel1,
            this.toolStripTextBoxLookFor,
            this.toolStripButtonFind,
            this.toolStripButtonClose});
            resources.ApplyResources(this.toolStripFind, "toolStripFind");
            this.toolStripFind.Name = "toolStripFind";
            // 
            // toolStripLabelPlaceHolder
            // 
            this.toolStripLabelPlaceHolder.Name = "toolStripLabelPlaceHolder";
            resources.ApplyResources(this.toolStripLabelPlaceHolder, "toolStripLabelPlaceHolder");
            // 
            // toolStripLabelLookFor
            // 
            this.toolStripLabelLookFor.Name = "toolStripLabelLookFor";
            resources.ApplyResources(this.toolStripLabelLookFor, "toolStripLabelLookFor");
            // 
            // toolStripDropDownButton
            // 
            this.toolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOid,
            this.toolStripMenuItemObject});
            resources.ApplyResources(this.toolStripDropDownButton, "toolStripDropDownButton");
            this.toolStripDropDownButton.Name = "toolStripDropDownButton";
            // 
            // toolStripMenuItemOid
            // 
            this.toolStripMenuItemOid.Name = "toolStripMenuItemOid";
            resources.ApplyResources(this.toolStripMenuItemOid, "toolStripMenuItemOid");
            this.toolStripMenuItemOid.Click += new System.EventHandler(this.toolStripMenuItemOid_Click);
            // 
            // toolStripMenuItemObject
            // 
            this.toolStripMenuItemObject.Name = "toolStripMenuItemObject";
            resources.ApplyResources(this.toolStripMenuItemObject, "toolStripMenuItemObject");
            this.toolStripMenuItemObject.Click += new System.EventHandler(this.toolStripMenuItemObject_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // toolStripTextBoxLookFor
            // 
            this.toolStripTextBoxLookFor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.toolStripTextBoxLookFor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.toolStripTextBoxLookFor.Name = "toolStripTextBoxLookFor";
            resources.ApplyResources(this.toolStripTextBoxLookFor, "toolStripTextBoxLookFor");
            this.toolStripTextBoxLookFor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBoxLookFor_KeyDown);
            this.toolStripTextBoxLookFor.Enter += new System.EventHandler(this.toolStripTextBoxLookFor_Enter);
            this.toolStripTextBoxLookFor.Leave += new System.EventHandler(this.toolStripTextBoxLookFor_Leave);
            this.toolStripTextBoxLookFor.TextChanged += new System.EventHandler(this.toolStripTextBoxLookFor_TextChanged);
            // 
            // toolStripButtonFind
            // 
            this.toolStripButtonFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripButtonFind, "toolStripButtonFind");
            this.toolStripButtonFind.Name = "toolStripButtonFind";
            this.toolStripButtonFind.Click += new System.EventHandler(this.toolStripButtonFind_Click);
            // 
            // toolStripButtonClose
            // 
            this.toolStripButtonClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClose.Image = global::EventBrowserUtils.Properties.Resources.Close;
            resources.ApplyResources(this.toolStripButtonClose, "toolStripButtonClose");
            this.toolStripButtonClose.Name = "toolStripButtonClose";
            this.toolStripButtonClose.Click += new System.EventHandler(this.toolStripButtonClose_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.windowsSecurityExtendedTagsToolStripMenuItem,
            this.windowsVistaExtendedTagsToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // windowsSecurityExtendedTagsToolStripMenuItem
            // 
            this.windowsSecurityExtendedTagsToolStripMenuItem.Checked = true;
            this.windowsSecurityExtendedTagsToolStripMenuItem.CheckOnClick = true;
            this.windowsSecurityExtendedTagsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.windowsSecurityExtendedTagsToolStripMenuItem.Name = "windowsSecurityExtendedTagsToolStripMenuItem";
            resources.ApplyResources(this.windowsSecurityExtendedTagsToolStripMenuItem, "windowsSecurityExtendedTagsToolStripMenuItem");
            this.windowsSecurityExtendedTagsToolStripMenuItem.Click += new System.EventHandler(this.windowsSecurityExtendedTagsToolStripMenuItem_Click);
            // 
            // windowsVistaExtendedTagsToolStripMenuItem
            // 
            this.windowsVistaExtendedTagsToolStripMenuItem.Checked = true;
            this.windowsVistaExtendedTagsToolStripMenuItem.CheckOnClick = true;
            this.windowsVistaExtendedTagsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.windowsVistaExtendedTagsToolStripMenuItem.Name = "windowsVistaExtendedTagsToolStripMenuItem";
            resources.ApplyResources(this.windowsVistaExtendedTagsToolStripMenuItem, "windowsVistaExtendedTagsToolStripMenuItem");
            this.windowsVistaExtendedTagsToolStripMenuItem.Click += new System.EventHandler(this.windowsVistaExtendedTagsToolStripMenuItem_Click);
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // DialogQueryRestriction
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelFill);
            this.Controls.Add(this.toolStripFind);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogQueryRestriction";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DialogQueryRestriction_FormClosing);
            this.Load += new System.EventHandler(this.DialogQueryRestriction_Load);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.panelFill.ResumeLayout(false);
            this.panelFill.PerformLayout();
            this.toolStripFind.ResumeLayout(false);
            this.toolStripFind.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFieldValue;
        private System.Windows.Forms.ComboBox cbFieldOperator;
        private System.Windows.Forms.Label lblFieldOperator;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.RadioButton radioButtonExtended;
        private System.Windows.Forms.RadioButton radioButtonStandard;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.Label lblSelectFieldName;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private CommonUtils.MultipleControl multipleControl;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.TreeView treeView;
        private System.ComponentModel.BackgroundWorker backgroundWorkerBuildTree;
        private System.Windows.Forms.ImageList imageListTree;
        private System.Windows.Forms.Label lblLoading;
        private System.Windows.Forms.LinkLabel lblLookupOID;
        private System.Windows.Forms.Panel panelFill;
        private System.Windows.Forms.ToolStrip toolStripFind;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPlaceHolder;
        private System.Windows.Forms.ToolStripLabel toolStripLabelLookFor;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxLookFor;
        private System.Windows.Forms.ToolStripButton toolStripButtonFind;
        private System.Windows.Forms.ToolStripButton toolStripButtonClose;
        private System.Windows.Forms.Button btnExtendedFields;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem windowsSecurityExtendedTagsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowsVistaExtendedTagsToolStripMenuItem;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOid;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemObject;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    }
}
