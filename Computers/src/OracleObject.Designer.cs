namespace Computers
{
    partial class OracleObject
    {
        public class MyServerObject
        {
            public ObjectFromServer obj;
            public bool check;
        }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleObject));
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.bwLoadObjects = new System.ComponentModel.BackgroundWorker();
            this.lbState = new System.Windows.Forms.Label();
            this.propertyPageHeader5 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.lstObject = new Computers.MyListView();
            this.SuspendLayout();
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.Location = new System.Drawing.Point(207, 311);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(58, 23);
            this.btOK.TabIndex = 1;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Location = new System.Drawing.Point(271, 311);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(58, 23);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "none.ico");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "check.ico");
            this.imageList.Images.SetKeyName(4, "ieframe48.ico");
            // 
            // bwLoadObjects
            // 
            this.bwLoadObjects.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwLoadObjects_DoWork);
            this.bwLoadObjects.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwLoadObjects_RunWorkerCompleted);
            // 
            // lbState
            // 
            this.lbState.BackColor = System.Drawing.SystemColors.Window;
            this.lbState.Location = new System.Drawing.Point(11, 157);
            this.lbState.Name = "lbState";
            this.lbState.Size = new System.Drawing.Size(320, 18);
            this.lbState.TabIndex = 4;
            this.lbState.Text = "no connection";
            this.lbState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // propertyPageHeader5
            // 
            this.propertyPageHeader5.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader5.Image = global::Computers.Properties.Resources.oracle32;
            this.propertyPageHeader5.Location = new System.Drawing.Point(0, 0);
            this.propertyPageHeader5.Name = "propertyPageHeader5";
            this.propertyPageHeader5.Size = new System.Drawing.Size(344, 50);
            this.propertyPageHeader5.TabIndex = 33;
            this.propertyPageHeader5.TabStop = false;
            this.propertyPageHeader5.Title = "Chose specific schema object for auditing";
            // 
            // lstObject
            // 
            this.lstObject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstObject.Location = new System.Drawing.Point(0, 45);
            this.lstObject.MultiSelect = false;
            this.lstObject.Name = "lstObject";
            this.lstObject.Size = new System.Drawing.Size(344, 260);
            this.lstObject.SmallImageList = this.imageList;
            this.lstObject.TabIndex = 3;
            this.lstObject.UseCompatibleStateImageBehavior = false;
            this.lstObject.View = System.Windows.Forms.View.Details;
            this.lstObject.VirtualMode = true;
            this.lstObject.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lstObject_DrawColumnHeader);
            this.lstObject.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.lstObject_DrawItem);
            this.lstObject.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstObject_ColumnClick);
            this.lstObject.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lstObject_RetrieveVirtualItem);
            // 
            // OracleObject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 346);
            this.Controls.Add(this.lbState);
            this.Controls.Add(this.lstObject);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.propertyPageHeader5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OracleObject";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Object";
            this.Load += new System.EventHandler(this.OracleObject_Load);
            this.ResumeLayout(false);
        }
        #endregion
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private MyListView lstObject;
        private System.ComponentModel.BackgroundWorker bwLoadObjects;
        private System.Windows.Forms.Label lbState;
        private System.Windows.Forms.ImageList imageList;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader5;
       
    }
}
