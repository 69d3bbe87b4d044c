namespace ScanningProfiles.Dialogs
{
    partial class DSNMPFilterConditions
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSNMPFilterConditions));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonExtended = new System.Windows.Forms.RadioButton();
            this.radioButtonStandard = new System.Windows.Forms.RadioButton();
            this.panelStandard = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.multipleControl = new CommonUtils.MultipleControl();
            this.label3 = new System.Windows.Forms.Label();
            this.cbFieldOperator = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelExtended = new System.Windows.Forms.Panel();
            this.lblLookupOID = new System.Windows.Forms.LinkLabel();
            this.lblLoading = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorkerFillTree = new System.ComponentModel.BackgroundWorker();
            this.toolStripFind = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelPlaceHolder = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLookFor = new System.Windows.Forms.ToolStripLabel();
            this.toolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemOid = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemObjectName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxLookFor = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClose = new System.Windows.Forms.ToolStripButton();
            this.panelFill = new System.Windows.Forms.Panel();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.lnkLabelSearchTrapOid = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            this.panelStandard.SuspendLayout();
            this.panelExtended.SuspendLayout();
            this.toolStripFind.SuspendLayout();
            this.panelFill.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.radioButtonExtended);
            this.groupBox1.Controls.Add(this.radioButtonStandard);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // radioButtonExtended
            // 
            resources.ApplyResources(this.radioButtonExtended, "radioButtonExtended");
            this.radioButtonExtended.Name = "radioButtonExtended";
            this.radioButtonExtended.TabStop = true;
            this.radioButtonExtended.UseVisualStyleBackColor = true;
            this.radioButtonExtended.CheckedChanged += new System.EventHandler(this.radioButtonExtended_CheckedChanged);
            // 
            // radioButtonStandard
            // 
            resources.ApplyResources(this.radioButtonStandard, "radioButtonStandard");
            this.radioButtonStandard.Name = "radioButtonStandard";
            this.radioButtonStandard.UseVisualStyleBackColor = true;
            this.radioButtonStandard.CheckedChanged += new System.EventHandler(this.radioButtonStandard_CheckedChanged);
            // 
            // panelStandard
            // 
            resources.ApplyResources(this.panelStandard, "panelStandard");
            this.panelStandard.Controls.Add(this.label1);
            this.panelStandard.Controls.Add(this.listView);
            this.panelStandard.Name = "panelStandard";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // listView
            // 
            resources.ApplyResources(this.listView, "listView");
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.HideSelection = false;
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.SmallImageList = this.imageList;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.VirtualMode = true;
            this.listView.SearchForVirtualItem += new System.Windows.Forms.SearchForVirtualItemEventHandler(this.listView_SearchForVirtualItem);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listView_RetrieveVirtualItem);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "String.ico");
            this.imageList.Images.SetKeyName(1, "Date.ICO");
            this.imageList.Images.SetKeyName(2, "Time.ICO");
            this.imageList.Images.SetKeyName(3, "Number.ico");
            this.imageList.Images.SetKeyName(4, "DateTime1.ico");
            // 
            // multipleControl
            // 
            resources.ApplyResources(this.multipleControl, "multipleControl");
            this.multipleControl.Name = "multipleControl";
            this.multipleControl.SelectedControl = CommonUtils.ControlType.TextControl;
            this.multipleControl.SelectedIndex = -1;
            this.multipleControl.Value = "";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbFieldOperator
            // 
            resources.ApplyResources(this.cbFieldOperator, "cbFieldOperator");
            this.cbFieldOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFieldOperator.FormattingEnabled = true;
            this.cbFieldOperator.Name = "cbFieldOperator";
            this.cbFieldOperator.SelectedIndexChanged += new System.EventHandler(this.cbFieldOperator_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            // None: Mono closes a dialog as soon as the button sets DialogResult, before btnOk_Click
            // validates; btnOk_Click sets OK once the condition is valid.
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // panelExtended
            // 
            resources.ApplyResources(this.panelExtended, "panelExtended");
            this.panelExtended.Controls.Add(this.lblLookupOID);
            this.panelExtended.Controls.Add(this.lblLoading);
            this.panelExtended.Controls.Add(this.label4);
            this.panelExtended.Controls.Add(this.treeView);
            this.panelExtended.Name = "panelExtended";
            // 
            // lblLookupOID
            // 
            resources.ApplyResources(this.lblLookupOID, "lblLookupOID");
            this.lblLookupOID.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblLookupOID.Name = "lblLookupOID";
            this.lblLookupOID.TabStop = true;
            this.lblLookupOID.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLookupOID_LinkClicked);
            // 
            // lblLoading
            // 
            resources.ApplyResources(this.lblLoading, "lblLoading");
            this.lblLoading.BackColor = System.Drawing.Color.White;
            this.lblLoading.Name = "lblLoading";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // treeView
            // 
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.HideSelection = false;
            this.treeView.ImageList = this.imageListTree;
            this.treeView.Name = "treeView";
            this.treeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeExpand);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // imageListTree
            // 
            this.imageListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTree.ImageStream")));
            this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTree.Images.SetKeyName(0, "folder16.ico");
            this.imageListTree.Images.SetKeyName(1, "Template.ico");
            // 
            // backgroundWorkerFillTree
            // 
            this.backgroundWorkerFillTree.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerFillTree_DoWork);
            this.backgroundWorkerFillTree.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerFillTree_RunWorkerCompleted);
            // 
            // toolStripFind
            // 
            this.toolStripFind.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripFind.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelPlaceHolder,
            this.toolStripLookFor,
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
            // toolStripLookFor
            // 
            this.toolStripLookFor.Name = "toolStripLookFor";
            resources.ApplyResources(this.toolStripLookFor, "toolStripLookFor");
            // 
            // toolStripDropDownButton
            // 
            this.toolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOid,
            this.toolStripMenuItemObjectName});
            resources.ApplyResources(this.toolStripDropDownButton, "toolStripDropDownButton");
            this.toolStripDropDownButton.Name = "toolStripDropDownButton";
            // 
            // toolStripMenuItemOid
            // 
            this.toolStripMenuItemOid.Name = "toolStripMenuItemOid";
            resources.ApplyResources(this.toolStripMenuItemOid, "toolStripMenuItemOid");
            this.toolStripMenuItemOid.Click += new System.EventHandler(this.toolStripMenuItemOid_Click);
            // 
            // toolStripMenuItemObjectName
            // 
            this.toolStripMenuItemObjectName.Name = "toolStripMenuItemObjectName";
            resources.ApplyResources(this.toolStripMenuItemObjectName, "toolStripMenuItemObjectName");
            this.toolStripMenuItemObjectName.Click += new System.EventHandler(this.toolStripMenuItemObjectName_Click);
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
            this.toolStripTextBoxLookFor.Leave += new System.EventHandler(this.toolStripTextBoxLookFor_Leave);
            this.toolStripTextBoxLookFor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBoxLookFor_KeyDown);
            this.toolStripTextBoxLookFor.Enter += new System.EventHandler(this.toolStripTextBoxLookFor_Enter);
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
            this.toolStripButtonClose.Image = global::ScanningProfiles.Properties.Resources.Close;
            resources.ApplyResources(this.toolStripButtonClose, "toolStripButtonClose");
            this.toolStripButtonClose.Name = "toolStripButtonClose";
            this.toolStripButtonClose.Click += new System.EventHandler(this.toolStripButtonClose_Click);
            // 
            // panelFill
            // 
            this.panelFill.Controls.Add(this.lnkLabelSearchTrapOid);
            this.panelFill.Controls.Add(this.btnCancel);
            this.panelFill.Controls.Add(this.btnOk);
            this.panelFill.Controls.Add(this.label2);
            this.panelFill.Controls.Add(this.groupBox1);
            this.panelFill.Controls.Add(this.cbFieldOperator);
            this.panelFill.Controls.Add(this.label3);
            this.panelFill.Controls.Add(this.multipleControl);
            this.panelFill.Controls.Add(this.panelExtended);
            this.panelFill.Controls.Add(this.panelStandard);
            resources.ApplyResources(this.panelFill, "panelFill");
            this.panelFill.Name = "panelFill";
            // 
            // timer
            // 
            this.timer.Interval = 300;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // lnkLabelSearchTrapOid
            // 
            resources.ApplyResources(this.lnkLabelSearchTrapOid, "lnkLabelSearchTrapOid");
            this.lnkLabelSearchTrapOid.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkLabelSearchTrapOid.Name = "lnkLabelSearchTrapOid";
            this.lnkLabelSearchTrapOid.TabStop = true;
            this.lnkLabelSearchTrapOid.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLabelSearchTrapOid_LinkClicked);
            // 
            // DSNMPFilterConditions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelFill);
            this.Controls.Add(this.toolStripFind);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DSNMPFilterConditions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DSNMPFilterConditions_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DSNMPFilterConditions_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelStandard.ResumeLayout(false);
            this.panelStandard.PerformLayout();
            this.panelExtended.ResumeLayout(false);
            this.panelExtended.PerformLayout();
            this.toolStripFind.ResumeLayout(false);
            this.toolStripFind.PerformLayout();
            this.panelFill.ResumeLayout(false);
            this.panelFill.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonStandard;
        private System.Windows.Forms.RadioButton radioButtonExtended;
        private System.Windows.Forms.Panel panelStandard;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbFieldOperator;
        private System.Windows.Forms.Button btnOk;
        private CommonUtils.MultipleControl multipleControl;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Panel panelExtended;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.LinkLabel lblLookupOID;
        private System.Windows.Forms.Label lblLoading;
        private System.Windows.Forms.TreeView treeView;
        private System.ComponentModel.BackgroundWorker backgroundWorkerFillTree;
        private System.Windows.Forms.ToolStrip toolStripFind;
        private System.Windows.Forms.Panel panelFill;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPlaceHolder;
        private System.Windows.Forms.ToolStripLabel toolStripLookFor;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxLookFor;
        private System.Windows.Forms.ToolStripButton toolStripButtonFind;
        private System.Windows.Forms.ToolStripButton toolStripButtonClose;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ImageList imageListTree;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOid;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemObjectName;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.LinkLabel lnkLabelSearchTrapOid;
    }
}
