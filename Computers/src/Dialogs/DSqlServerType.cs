/*
 * Modal dialog that asks the user to choose between two server types and leaves the choice in
 * ServerType for the caller to read after it closes. The first button stores 0 and closes with
 * DialogResult.OK, and the second stores 1 and closes with DialogResult.Cancel. Texts and layout
 * come from the form's resources, and the constructor then overwrites the title with the branded
 * product name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using selmcrmi;

namespace Computers.Dialogs
{
	public class DSqlServerType : System.Windows.Forms.Form
	{
        #region private fields
        /// <summary>
        /// Holds 0 or 1 from the button handlers; it stays 0 if neither handler runs, which matches
        /// the first button's value.
        /// </summary>
        private int serverType;
        #endregion

        #region Public Properties
        public int ServerType
        {
            get { return serverType; }
            set { serverType = value; }
        }
        #endregion
        #region Form Designer
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DSqlServerType()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            //
            // Set the text with local branding
            //
            selmcrmi.Branding branding = new selmcrmi.Branding();
            // Runs after InitializeComponent so that it replaces the title that ApplyResources set
            // on the form.
            this.Text = branding.GetProperty("ProductNameLong");
            
		}

		#region Miscellaneous event handlers
        private void btnMicrosoftSql_Click(object sender, System.EventArgs e)
        {
            // This button is the AcceptButton, so pressing Enter also lands here and closes with
            // DialogResult.OK.
            serverType = 0;
        }

		private void btnOracle_Click(object sender, System.EventArgs e)
		{
            // This button is also the CancelButton, so Escape sets 1 here; a Cancel result from
            // this dialog means the second choice, not an aborted dialog.
            serverType = 1;
		}
		#endregion 


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSqlServerType));
            this.btnMicrosoftSql = new System.Windows.Forms.Button();
            this.btnOracle = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnMicrosoftSql
            // 
            this.btnMicrosoftSql.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnMicrosoftSql, "btnMicrosoftSql");
            this.btnMicrosoftSql.Name = "btnMicrosoftSql";
            this.btnMicrosoftSql.UseVisualStyleBackColor = true;
            this.btnMicrosoftSql.Click += new System.EventHandler(this.btnMicrosoftSql_Click);
            // 
            // btnOracle
            // 
            this.btnOracle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnOracle, "btnOracle");
            this.btnOracle.Name = "btnOracle";
            this.btnOracle.UseVisualStyleBackColor = true;
            this.btnOracle.Click += new System.EventHandler(this.btnOracle_Click);
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Computers.Properties.Resources.question32;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // DSqlServerType
            // 
            this.AcceptButton = this.btnMicrosoftSql;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOracle;
            this.ControlBox = false;
            this.Controls.Add(this.btnMicrosoftSql);
            this.Controls.Add(this.btnOracle);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DSqlServerType";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
		#region private fields
		#endregion 
		#endregion

        private Button btnMicrosoftSql;
        private Button btnOracle;
        private Label lblMessage;
        private PictureBox pictureBox1;
    }
}
