/*
 * A WinForms user control for entering a maintenance period as a whole number, with a unit of
 * Hours or Days picked from a combo box. The Hours property converts between a total in hours and
 * the number and unit shown, and the private Value property parses the text box. Edits to the text
 * or the unit raise DataChanged through OnChange. ValidateData checks the range allowed for the
 * selected unit; on failure it shows a warning, then selects and focuses the text box.
 * ControlsOffset moves both input controls together so they can line up with other controls.
 */
namespace EnterpriseMaintenance.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for MaintenancePeriodControl.
	/// </summary>
	public class MaintenancePeriodControl : System.Windows.Forms.UserControl
	{
        private System.EventHandler m_DataChanged;
		private System.Windows.Forms.Label lblDescription;
		public System.Windows.Forms.TextBox edMainPeriod;
		public System.Windows.Forms.ComboBox cbMainPeriod;
        private System.Windows.Forms.Label lblDevider;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public MaintenancePeriodControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Index 1 is "Days", so a new control shows 7 days; no DataChanged handler can be
			// attached yet, so these changes notify no one.
			cbMainPeriod.SelectedIndex = 1;
            Value = 7;
		}

        [Localizable(true)]
        public string Description
        {
            set {
                lblDescription.Text = value;
            }
            get {
                return lblDescription.Text;
            }
        }

        public int Hours
        {
            set
            {
                // Values of 24 or more are shown in whole days and any remainder is dropped: 50
                // hours shows as 2 days and reads back as 48.
                if (value >= 24)
                {
                    edMainPeriod.Text = (value / 24).ToString();
                    cbMainPeriod.SelectedIndex = 1;
                }
                else
                {
                    Value = value;
                    cbMainPeriod.SelectedIndex = 0;
                }
            }
            get
            {
                // In days mode the number is multiplied back to hours; unparsable text gives Value
                // -1, so this returns -24.
                if (cbMainPeriod.SelectedIndex == 1)
                    return (Value * 24);
                else
                    return Value;
            }
        }

        /// <summary>
        /// Returns -1 when the trimmed text is not a valid Int32, for example when the box is
        /// empty.
        /// </summary>
        int Value
        {
            set
            {
                edMainPeriod.Text = value.ToString();
            }
            get
            {
                int res = -1;

                try
                {
                    res = Convert.ToInt32(edMainPeriod.Text.Trim());
                }catch{}
                return res;
            }
        }

        /// <summary>
        /// Gets/sets offset to the controls that are left of the 
        /// caption (cbMainPeriod, edMainPeriod). Needed for alignning
        /// </summary>
        public int ControlsOffset
        {
            set
            {
                // The combo box position is computed from the text box's old Left before that is
                // moved, which keeps the gap between them: with the text box at 13 and the combo
                // box at 98, an offset of 40 puts the combo box at 125.
                cbMainPeriod.Left = value + (cbMainPeriod.Left - edMainPeriod.Left);
                edMainPeriod.Left = value;
            }
            get
            {
                return edMainPeriod.Left;
            }
        }

        public event System.EventHandler DataChanged
        {
            add
            {
                // Adding and removing handlers on the backing delegate is serialized on this
                // instance.
                lock (this)
                {
                    m_DataChanged += value;
                }
            }
            remove
            {
                lock (this)
                {
                    m_DataChanged -= value;
                }
            }
        }

        /// <summary>
        /// Makes divider visible or not
        /// </summary>
        public bool ShowDevider
        {
            get
            {
                return lblDevider.Visible;
            }
            set
            {
                lblDevider.Visible = value;
            }
        }

		private void MaintenancePeriodControl_Load(object sender, System.EventArgs e)
		{
		}

        public bool ValidateData()
        {
            int period;
            bool bValidationSucceeded;

            try
            {
                period = Value;

                bValidationSucceeded = (period != -1);
                if (!bValidationSucceeded)
                {
                    throw new Exception("Invalid period");
                }

                // Hours mode accepts 0 to 23 and days mode needs at least 1; MaxLength limits the
                // text to three digits.
                if (cbMainPeriod.SelectedIndex == 0)
                {
                    bValidationSucceeded = (period >= 0) && (period < 24);
                    if (!bValidationSucceeded)
                    {
                        throw new Exception("Invalid period");
                    }
                }
                else
                {
                    bValidationSucceeded = (period >= 1);
                    if (!bValidationSucceeded)
                        throw new Exception("Invalid period");
                }

            }
            catch
            {
                // Every failure, including the -1 parse result, lands here; the flag now only
                // picks the message, which is the hours message for index 0 and the days message
                // otherwise.
                bValidationSucceeded = (cbMainPeriod.SelectedIndex == 0);

                if (bValidationSucceeded)
                {
                    CommonUtils.MsgBox.Show(this, Properties.Resources.InvalidHoursExport,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    CommonUtils.MsgBox.Show(this, Properties.Resources.InvalidDays,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                edMainPeriod.SelectAll();
                edMainPeriod.Focus();
                return false;
            }
            return true;
        }

        private void OnChange()
        {
            // Null is passed as the EventArgs, so handlers must not use e.
            if(m_DataChanged != null)
                m_DataChanged(this, null);
        }

        private void edMainPeriod_TextChanged(object sender, System.EventArgs e)
        {
            OnChange();
        }

        private void cbMainPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            OnChange();
        }

        private void edMainPeriod_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // (char)8 is backspace; every other non-digit key is swallowed by marking it handled.
            if (!char.IsDigit(e.KeyChar) && (e.KeyChar != (char)8))
            {
                e.Handled = true;
            }
        }
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are released only on an explicit dispose, while the base call
			// runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblDescription = new System.Windows.Forms.Label();
            this.cbMainPeriod = new System.Windows.Forms.ComboBox();
            this.edMainPeriod = new System.Windows.Forms.TextBox();
            this.lblDevider = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescription.Location = new System.Drawing.Point(-3, 13);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(373, 13);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.Text = "<Description>";
            // 
            // cbMainPeriod
            // 
            this.cbMainPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMainPeriod.ItemHeight = 13;
            this.cbMainPeriod.Items.AddRange(new object[] {
            "Hours",
            "Days"});
            this.cbMainPeriod.Location = new System.Drawing.Point(98, 32);
            this.cbMainPeriod.Name = "cbMainPeriod";
            this.cbMainPeriod.Size = new System.Drawing.Size(121, 21);
            this.cbMainPeriod.TabIndex = 3;
            this.cbMainPeriod.SelectedIndexChanged += new System.EventHandler(this.cbMainPeriod_SelectedIndexChanged);
            // 
            // edMainPeriod
            // 
            this.edMainPeriod.Location = new System.Drawing.Point(13, 32);
            this.edMainPeriod.MaxLength = 3;
            this.edMainPeriod.Name = "edMainPeriod";
            this.edMainPeriod.Size = new System.Drawing.Size(80, 20);
            this.edMainPeriod.TabIndex = 2;
            this.edMainPeriod.Text = "5";
            this.edMainPeriod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edMainPeriod_KeyPress);
            this.edMainPeriod.TextChanged += new System.EventHandler(this.edMainPeriod_TextChanged);
            // 
            // lblDevider
            // 
            this.lblDevider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDevider.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDevider.Location = new System.Drawing.Point(0, 0);
            this.lblDevider.Name = "lblDevider";
            this.lblDevider.Size = new System.Drawing.Size(371, 2);
            this.lblDevider.TabIndex = 0;
            this.lblDevider.Text = "label1";
            // 
            // MaintenancePeriodControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblDevider);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.cbMainPeriod);
            this.Controls.Add(this.edMainPeriod);
            this.Name = "MaintenancePeriodControl";
            this.Size = new System.Drawing.Size(371, 76);
            this.Load += new System.EventHandler(this.MaintenancePeriodControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
