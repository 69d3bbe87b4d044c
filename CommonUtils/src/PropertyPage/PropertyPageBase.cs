using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.PropertyPage
{
	/// <summary>
	/// Base of the property dialogs: a tab control that the derived dialog fills with its pages,
	/// and OK / Cancel / Apply. OK and Apply run ValidateData and then SaveData when there is
	/// something to save (changes, or a new object) and the dialog is not read-only.
	/// </summary>
	public class PropertyPageBase : Form
	{
		public delegate void SaveDataDelegate(bool isNew, PropertyPageBase sender);
		public delegate bool ValidateDataDelegate();

		/// <summary>
		/// Raised by OK and Apply to store the data; isNew tells a new object from an edited one.
		/// </summary>
		public event SaveDataDelegate SaveData;

		/// <summary>
		/// Raised by OK and Apply before SaveData; false keeps the dialog open and saves nothing.
		/// </summary>
		public event ValidateDataDelegate ValidateData;

		protected System.Windows.Forms.TabControl tabProperties;
		protected System.Windows.Forms.Button btnOK;
		protected System.Windows.Forms.Button btnCancel;
		protected System.Windows.Forms.Button btnApply;

		private System.ComponentModel.IContainer components = null;

		private object dataObject;
		private bool isNew;
		private bool isDirty;
		private bool isReadOnly;

		public PropertyPageBase()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Prepares the dialog before it is shown: new or existing object, read-only or not, and
		/// the object edited. The dialog starts with no changes.
		/// </summary>
		public void Initialize(bool isNew, bool readOnly, object data)
		{
			this.isNew = isNew;
			this.isReadOnly = readOnly;
			this.dataObject = data;
			IsDirty = false;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DataObject
		{
			get { return dataObject; }
			set { dataObject = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsNew
		{
			get { return isNew; }
			set { isNew = value; }
		}

		/// <summary>
		/// Set by the dialog when the user changes something; enables Apply.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDirty
		{
			get { return isDirty; }
			set
			{
				isDirty = value;
				btnApply.Enabled = isDirty && !isReadOnly;
			}
		}

		/// <summary>
		/// A read-only dialog shows the data and saves nothing.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsReadOnly
		{
			get { return isReadOnly; }
			set
			{
				isReadOnly = value;
				btnApply.Enabled = isDirty && !isReadOnly;
			}
		}

		/// <summary>
		/// Validates and saves through the events. Returns false when validation failed.
		/// Dialogs that subscribe to neither event handle OK and Apply themselves, so nothing is
		/// touched for them.
		/// </summary>
		private bool ApplyChanges()
		{
			if (isReadOnly || (!isDirty && !isNew))
				return true;

			if (ValidateData != null)
			{
				foreach (ValidateDataDelegate validate in ValidateData.GetInvocationList())
				{
					if (!validate())
						return false;
				}
			}

			if (SaveData != null)
			{
				SaveData(isNew, this);
				// Once stored, the object exists: a later Apply or OK updates it.
				isNew = false;
				IsDirty = false;
			}
			return true;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (ApplyChanges())
				CloseAfterClick(DialogResult.OK);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			CloseAfterClick(DialogResult.Cancel);
		}

		/// <summary>
		/// Closes the dialog once every Click handler of the button has run (a derived dialog's
		/// own handler, and then its FormClosing, decide whether it may close), as a button's
		/// DialogResult does under .NET; Mono would close before those handlers.
		/// </summary>
		private void CloseAfterClick(DialogResult result)
		{
			if (!IsHandleCreated)
			{
				DialogResult = result;
				return;
			}
			BeginInvoke((MethodInvoker)delegate
			{
				DialogResult = result;
				// A modal dialog that the Cancel button (the form's CancelButton) already ended is
				// hidden here; closing it would dispose a dialog that its page shows again.
				if (!Modal && Visible)
					Close();
			});
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			ApplyChanges();
		}

		/// <summary>
		/// A dialog shown again still has as its active control the control of a page that had the
		/// focus (Escape leaves it there). Mono moves the focus while the derived dialog's Load
		/// removes that page, before the tab control's selected index follows, and fails: the
		/// focus goes to the tab control first.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (tabProperties.Contains(ActiveControl))
				ActiveControl = tabProperties;
			// OK's own handler goes after the derived dialog's: a message box of its validation
			// would otherwise run the queued close before the dialog's flag could refuse it.
			btnOK.Click -= btnOK_Click;
			btnOK.Click += btnOK_Click;
			base.OnLoad(e);
		}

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
			this.tabProperties = new System.Windows.Forms.TabControl();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tabProperties
			// 
			this.tabProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tabProperties.Location = new System.Drawing.Point(9, 9);
			this.tabProperties.Name = "tabProperties";
			this.tabProperties.SelectedIndex = 0;
			this.tabProperties.Size = new System.Drawing.Size(381, 361);
			this.tabProperties.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(152, 376);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(233, 376);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApply.Enabled = false;
			this.btnApply.Location = new System.Drawing.Point(314, 376);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 3;
			this.btnApply.Text = "&Apply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// PropertyPageBase
			// 
			this.AcceptButton = this.btnOK;
			// No AutoScaleDimensions here: the derived dialog sets it, and setting it twice scales the base's controls twice under Mono.
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(399, 408);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tabProperties);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PropertyPageBase";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Properties";
			this.ResumeLayout(false);
		}
	}
}
