using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils.PropertyPage;
using EventBrowserUtils.Properties;

namespace EventBrowserUtils.UI.Dialogs
{
  partial class DialogQueryBuilder
  {
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(DialogQueryBuilder));
      this.tabPageGeneral = new TabPage();
      this.groupBox2 = new GroupBox();
      this.listView = new ListView();
      this.columnHeader = new ColumnHeader();
      this.btnDown = new Button();
      this.btnUp = new Button();
      this.btnClear = new Button();
      this.btnEdit = new Button();
      this.btnAdd = new Button();
      this.btnDelete = new Button();
      this.btnAddLeft = new Button();
      this.btnRemoveRight = new Button();
      this.btnRemoveLeft = new Button();
      this.btnAddRight = new Button();
      this.checkBoxNot = new CheckBox();
      this.cbOperator = new ComboBox();
      this.edDescription = new TextBox();
      this.lblDescription = new Label();
      this.edName = new TextBox();
      this.lblName = new Label();
      this.propertyPageHeader = new PropertyPageHeader();
      this.tabProperties.SuspendLayout();
      this.tabPageGeneral.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabProperties
      // 
      this.tabProperties.Controls.Add(this.tabPageGeneral);
      // 
      // btnApply
      // 
      this.btnApply.Click += new EventHandler(this.btnApply_Click);
      // 
      // btnOK
      // 
      this.btnOK.Click += new EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
      // 
      // tabPageGeneral
      // 
      this.tabPageGeneral.Controls.Add(this.groupBox2);
      this.tabPageGeneral.Controls.Add(this.edDescription);
      this.tabPageGeneral.Controls.Add(this.lblDescription);
      this.tabPageGeneral.Controls.Add(this.edName);
      this.tabPageGeneral.Controls.Add(this.lblName);
      this.tabPageGeneral.Controls.Add(this.propertyPageHeader);
      resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
      this.tabPageGeneral.Name = "tabPageGeneral";
      this.tabPageGeneral.UseVisualStyleBackColor = true;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.listView);
      this.groupBox2.Controls.Add(this.btnDown);
      this.groupBox2.Controls.Add(this.btnUp);
      this.groupBox2.Controls.Add(this.btnClear);
      this.groupBox2.Controls.Add(this.btnEdit);
      this.groupBox2.Controls.Add(this.btnAdd);
      this.groupBox2.Controls.Add(this.btnDelete);
      this.groupBox2.Controls.Add(this.btnAddLeft);
      this.groupBox2.Controls.Add(this.btnRemoveRight);
      this.groupBox2.Controls.Add(this.btnRemoveLeft);
      this.groupBox2.Controls.Add(this.btnAddRight);
      this.groupBox2.Controls.Add(this.checkBoxNot);
      this.groupBox2.Controls.Add(this.cbOperator);
      resources.ApplyResources(this.groupBox2, "groupBox2");
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.TabStop = false;
      // 
      // listView
      // 
      this.listView.Columns.AddRange(new ColumnHeader[] {
        this.columnHeader});
      this.listView.HeaderStyle = ColumnHeaderStyle.None;
      this.listView.HideSelection = false;
      resources.ApplyResources(this.listView, "listView");
      this.listView.Name = "listView";
      this.listView.ShowItemToolTips = true;
      this.listView.UseCompatibleStateImageBehavior = false;
      this.listView.View = View.Details;
      this.listView.VirtualMode = true;
      this.listView.DoubleClick += new EventHandler(this.listView_DoubleClick);
      this.listView.SelectedIndexChanged += new EventHandler(this.listView_SelectedIndexChanged);
      this.listView.KeyDown += new KeyEventHandler(this.listView_KeyDown);
      this.listView.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.listView_RetrieveVirtualItem);
      // 
      // columnHeader
      // 
      resources.ApplyResources(this.columnHeader, "columnHeader");
      // 
      // btnDown
      // 
      resources.ApplyResources(this.btnDown, "btnDown");
      this.btnDown.Image = Resources.Icon15;
      this.btnDown.Name = "btnDown";
      this.btnDown.Click += new EventHandler(this.btnDown_Click);
      // 
      // btnUp
      // 
      this.btnUp.BackColor = Color.Transparent;
      resources.ApplyResources(this.btnUp, "btnUp");
      this.btnUp.ForeColor = SystemColors.ControlText;
      this.btnUp.Image = Resources.Icon16;
      this.btnUp.Name = "btnUp";
      this.btnUp.UseVisualStyleBackColor = false;
      this.btnUp.Click += new EventHandler(this.btnUp_Click);
      // 
      // btnClear
      // 
      resources.ApplyResources(this.btnClear, "btnClear");
      this.btnClear.Name = "btnClear";
      this.btnClear.Click += new EventHandler(this.btnClear_Click);
      // 
      // btnEdit
      // 
      resources.ApplyResources(this.btnEdit, "btnEdit");
      this.btnEdit.Name = "btnEdit";
      this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
      // 
      // btnAdd
      // 
      resources.ApplyResources(this.btnAdd, "btnAdd");
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
      // 
      // btnDelete
      // 
      resources.ApplyResources(this.btnDelete, "btnDelete");
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
      // 
      // btnAddLeft
      // 
      resources.ApplyResources(this.btnAddLeft, "btnAddLeft");
      this.btnAddLeft.Name = "btnAddLeft";
      this.btnAddLeft.Click += new EventHandler(this.btnAddLeft_Click);
      // 
      // btnRemoveRight
      // 
      resources.ApplyResources(this.btnRemoveRight, "btnRemoveRight");
      this.btnRemoveRight.Name = "btnRemoveRight";
      this.btnRemoveRight.Click += new EventHandler(this.btnRemoveRight_Click);
      // 
      // btnRemoveLeft
      // 
      resources.ApplyResources(this.btnRemoveLeft, "btnRemoveLeft");
      this.btnRemoveLeft.Name = "btnRemoveLeft";
      this.btnRemoveLeft.Click += new EventHandler(this.btnRemoveLeft_Click);
      // 
      // btnAddRight
      // 
      resources.ApplyResources(this.btnAddRight, "btnAddRight");
      this.btnAddRight.Name = "btnAddRight";
      this.btnAddRight.Click += new EventHandler(this.btnAddRight_Click);
      // 
      // checkBoxNot
      // 
      resources.ApplyResources(this.checkBoxNot, "checkBoxNot");
      this.checkBoxNot.Name = "checkBoxNot";
      this.checkBoxNot.CheckedChanged += new EventHandler(this.checkBoxNot_CheckedChanged);
      // 
      // cbOperator
      // 
      this.cbOperator.DropDownStyle = ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.cbOperator, "cbOperator");
      this.cbOperator.Items.AddRange(new object[] {
        resources.GetString("cbOperator.Items"),
        resources.GetString("cbOperator.Items1"),
        resources.GetString("cbOperator.Items2"),
        resources.GetString("cbOperator.Items3")});
      this.cbOperator.Name = "cbOperator";
      this.cbOperator.SelectedIndexChanged += new EventHandler(this.cbOperator_SelectedIndexChanged);
      // 
      // edDescription
      // 
      resources.ApplyResources(this.edDescription, "edDescription");
      this.edDescription.Name = "edDescription";
      this.edDescription.TextChanged += new EventHandler(this.edDescription_TextChanged);
      // 
      // lblDescription
      // 
      resources.ApplyResources(this.lblDescription, "lblDescription");
      this.lblDescription.Name = "lblDescription";
      // 
      // edName
      // 
      resources.ApplyResources(this.edName, "edName");
      this.edName.Name = "edName";
      this.edName.TextChanged += new EventHandler(this.edName_TextChanged);
      // 
      // lblName
      // 
      resources.ApplyResources(this.lblName, "lblName");
      this.lblName.Name = "lblName";
      // 
      // propertyPageHeader
      // 
      resources.ApplyResources(this.propertyPageHeader, "propertyPageHeader");
      this.propertyPageHeader.Image = Resources.EventLogFilter32;
      ((Control)this.propertyPageHeader).Name = "propertyPageHeader";
      ((Control)this.propertyPageHeader).TabStop = false;
      // 
      // DialogQueryBuilder
      // 
      this.AcceptButton = this.btnOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Name = "DialogQueryBuilder";
      this.FormClosing += new FormClosingEventHandler(this.DialogQueryBuilder_FormClosing);
      this.Load += new EventHandler(this.DialogQueryBuilder_Load);
      this.tabProperties.ResumeLayout(false);
      this.tabPageGeneral.ResumeLayout(false);
      this.tabPageGeneral.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.ResumeLayout(false);

    }// InitializeComponent

    #endregion

    private TabPage tabPageGeneral;
    private PropertyPageHeader propertyPageHeader;
    private GroupBox groupBox2;
    private Button btnDown;
    private Button btnUp;
    private Button btnClear;
    private Button btnEdit;
    private Button btnAdd;
    private Button btnDelete;
    private Button btnAddLeft;
    private Button btnRemoveRight;
    private Button btnRemoveLeft;
    private Button btnAddRight;
    private CheckBox checkBoxNot;
    private ComboBox cbOperator;
    private TextBox edDescription;
    private Label lblDescription;
    private TextBox edName;
    private Label lblName;
    private ListView listView;
    private ColumnHeader columnHeader;

  }// DialogQueryBuilder
}
