/*
 * Adds a General tab to the inherited tabbed property page, holding a header image, a prompt and
 * two radio buttons, each with a description label. Text, layout and images come from the form's
 * resources. Callers preset or read the choice through RetrieveBySubscription, which sets both
 * buttons at once.
 */
using System.Windows.Forms;

using CommonUtils;
using CommonUtils.PropertyPage;
using System.ComponentModel;

namespace Computers
{
    /// <summary>
    /// A property page that chooses whether Windows Vista event logs are collected by subscription
    /// or by query.
    /// </summary>
    public class DWinVistaSettings : PropertyPageBase
    {
        #region Form designer
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private PropertyPageHeader propertyPageHeader;
        
        #endregion
        #region Constructors
        public DWinVistaSettings()
        {
            // Must run first, since it creates the radio buttons that RetrieveBySubscription uses
            // and adds tabPageGeneral to the inherited tabProperties control.
            InitializeComponent();
            // btnOK and btnCancel are inherited from PropertyPageBase.
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Reads rbBySubscription and writes both buttons. A false reading means rbByQuery is checked or
        /// neither button is.
        /// </summary>
        public bool RetrieveBySubscription
        {
            get
            {
                return rbBySubscription.Checked;
            }
            set
            {
                // Both buttons are set explicitly so the pair agrees. For example, value false
                // leaves rbBySubscription unchecked and rbByQuery checked.
                rbBySubscription.Checked = value;
                rbByQuery.Checked = !value;
            }
        }
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #region Windows Form Designer Generated Code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DWinVistaSettings));
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.lblBySubscriptionDescription = new System.Windows.Forms.Label();
            this.rbBySubscription = new System.Windows.Forms.RadioButton();
            this.lblByQueryDescription = new System.Windows.Forms.Label();
            this.rbByQuery = new System.Windows.Forms.RadioButton();
            this.lblSpecifyMethod = new System.Windows.Forms.Label();
            this.propertyPageHeader = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabProperties.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageGeneral);
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.lblBySubscriptionDescription);
            this.tabPageGeneral.Controls.Add(this.rbBySubscription);
            this.tabPageGeneral.Controls.Add(this.lblByQueryDescription);
            this.tabPageGeneral.Controls.Add(this.rbByQuery);
            this.tabPageGeneral.Controls.Add(this.lblSpecifyMethod);
            this.tabPageGeneral.Controls.Add(this.propertyPageHeader);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // lblBySubscriptionDescription
            // 
            resources.ApplyResources(this.lblBySubscriptionDescription, "lblBySubscriptionDescription");
            this.lblBySubscriptionDescription.Name = "lblBySubscriptionDescription";
            // 
            // rbBySubscription
            // 
            resources.ApplyResources(this.rbBySubscription, "rbBySubscription");
            this.rbBySubscription.Name = "rbBySubscription";
            this.rbBySubscription.TabStop = true;
            this.rbBySubscription.UseVisualStyleBackColor = true;
            // 
            // lblByQueryDescription
            // 
            resources.ApplyResources(this.lblByQueryDescription, "lblByQueryDescription");
            this.lblByQueryDescription.Name = "lblByQueryDescription";
            // 
            // rbByQuery
            // 
            resources.ApplyResources(this.rbByQuery, "rbByQuery");
            this.rbByQuery.Name = "rbByQuery";
            this.rbByQuery.TabStop = true;
            this.rbByQuery.UseVisualStyleBackColor = true;
            // 
            // lblSpecifyMethod
            // 
            resources.ApplyResources(this.lblSpecifyMethod, "lblSpecifyMethod");
            this.lblSpecifyMethod.Name = "lblSpecifyMethod";
            // 
            // propertyPageHeader
            // 
            resources.ApplyResources(this.propertyPageHeader, "propertyPageHeader");
            this.propertyPageHeader.Image = ((System.Drawing.Image)(resources.GetObject("propertyPageHeader.Image")));
            this.propertyPageHeader.Name = "propertyPageHeader";
            this.propertyPageHeader.TabStop = false;
            // 
            // DWinVistaSettings
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Name = "DWinVistaSettings";
            this.tabProperties.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Created in InitializeComponent and placed on tabPageGeneral.
        /// </summary>
        private Label lblSpecifyMethod;
        private Label lblByQueryDescription;
        private RadioButton rbByQuery;
        private Label lblBySubscriptionDescription;
        private RadioButton rbBySubscription;
      
    }
}
