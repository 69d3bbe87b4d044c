using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.PropertyPage;
using selmcrmi.DbStructure;

namespace ScanningProfiles
{
    partial class DSelectEvents
    {
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSelectEvents));
            this.rbSelectEvents = new System.Windows.Forms.RadioButton();
            this.rbRange = new System.Windows.Forms.RadioButton();
            this.tvEvents = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.imageListStates = new System.Windows.Forms.ImageList(this.components);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.edRange = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // rbSelectEvents
            // 
            resources.ApplyResources(this.rbSelectEvents, "rbSelectEvents");
            this.rbSelectEvents.Checked = true;
            this.rbSelectEvents.Name = "rbSelectEvents";
            this.rbSelectEvents.TabStop = true;
            this.rbSelectEvents.UseVisualStyleBackColor = true;
            this.rbSelectEvents.CheckedChanged += new System.EventHandler(this.rbSelectEvents_CheckedChanged);
            // 
            // rbRange
            // 
            resources.ApplyResources(this.rbRange, "rbRange");
            this.rbRange.Name = "rbRange";
            this.rbRange.UseVisualStyleBackColor = true;
            this.rbRange.CheckedChanged += new System.EventHandler(this.rbRange_CheckedChanged);
            // 
            // tvEvents
            // 
            resources.ApplyResources(this.tvEvents, "tvEvents");
            this.tvEvents.ImageList = this.imageList;
            this.tvEvents.Name = "tvEvents";
            this.tvEvents.StateImageList = this.imageListStates;
            this.tvEvents.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvEvents_MouseDown);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "evt.ico");
            this.imageList.Images.SetKeyName(1, "DIR.BMP");
            // 
            // imageListStates
            // 
            this.imageListStates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStates.ImageStream")));
            this.imageListStates.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStates.Images.SetKeyName(0, "Uncheck.ico");
            this.imageListStates.Images.SetKeyName(1, "check.ico");
            this.imageListStates.Images.SetKeyName(2, "MiddleCheck.ico");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // propertyPageHeader1
            // 
            resources.ApplyResources(this.propertyPageHeader1, "propertyPageHeader1");
            this.propertyPageHeader1.Image = global::ScanningProfiles.Properties.Resources._event;
            this.propertyPageHeader1.Name = "propertyPageHeader1";
            this.propertyPageHeader1.TabStop = false;
            this.propertyPageHeader1.Title = "Select the events list...";
            // 
            // edRange
            // 
            resources.ApplyResources(this.edRange, "edRange");
            this.edRange.Name = "edRange";
            // 
            // DSelectEvents
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.edRange);
            this.Controls.Add(this.rbSelectEvents);
            this.Controls.Add(this.rbRange);
            this.Controls.Add(this.tvEvents);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.propertyPageHeader1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DSelectEvents";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DSelectEvents_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
