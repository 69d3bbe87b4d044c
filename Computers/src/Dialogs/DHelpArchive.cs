/*
 * A fixed-size dialog with two links: one sends the framework host a "select" request to open a
 * file folder, and the other shows a help topic. The help settings are read from an XML file in
 * the data folder on first use and cached in fields. Errors while loading are logged, and errors
 * while showing help are swallowed, so the dialog stays open either way.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using CalvaTro;
using selmcrmi;

namespace Computers.Dialogs
{
    public class DHelpArchive : Form
    {
        #region Members
        /// <summary>
        /// Must be set through Framework before the change-folder link is clicked, because that
        /// handler calls it without a null check.
        /// </summary>
        private IFramework framework;
        private string topicId = "";
        /// <summary>
        /// An empty value here tells OpenHelp that the settings have not been loaded yet.
        /// </summary>
        private string helpFile = "";

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private LinkLabel lnkChangeFileFolder;
        private Button btnOk;
        private Label label2;
        private LinkLabel lnkHelpArchiveFolder;
        #endregion

        #region Properties
        public IFramework Framework { get { return framework; } set { framework = value; } }
        #endregion
        
        #region Constructor
        public DHelpArchive()
        {
            InitializeComponent();
        }
        #endregion

        #region Private methods
        private void LoadHelpTopics()
        {
            GlobalConfig glbConfig = new GlobalConfig();
            string helpTopicsConfig = glbConfig.DataFolder + "\\toolcfg_helpTopics.xml";
            XmlDocument xmlHelpTopics = new XmlDocument();
            try
            {
                xmlHelpTopics.Load(helpTopicsConfig);
                // The home folder and the element text are joined with no separator, so any
                // separator must come from one of them.
                this.helpFile = glbConfig.HomeFolder + this.GetHelpTopicValue(xmlHelpTopics, "HelpFile");
                this.topicId = this.GetHelpTopicValue(xmlHelpTopics, "StorageFolderId");
            }
            catch (Exception ex)
            {
                // If the XML fails to load, helpFile stays empty, so the next click tries to load
                // it again.
                LANDETROLog.LogError(ex.Message);
            }
        }

        private string GetHelpTopicValue(XmlDocument xmlDoc, string name)
        {
            // A missing element gives "", so a missing StorageFolderId leaves topicId empty.
            XmlNode node = xmlDoc.SelectSingleNode("/HelpTopics/" + name);
            if (node != null)
            {
                return node.InnerText;
            }
            else
            {
                return "";
            }
        }
        
        private void LaunchHelp(string topicId)
        {
            bool isHelpIdValid = true;
            try
            {
                // This is only a numeric test: "42" opens the topic by id, while "abc" or "" falls
                // through to the keyword overload below.
                Convert.ToInt32(topicId);
            }
            catch
            {
                isHelpIdValid = false;
            }

            if (isHelpIdValid)
            {
                //show help context
                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, topicId);
            }
            else
            {
                Help.ShowHelp(this, helpFile, topicId);
            }
        }

        private void OpenHelp()
        {
            try
            {
                if (string.IsNullOrEmpty(this.helpFile))
                {
                    this.LoadHelpTopics();
                }
                this.LaunchHelp(this.topicId);
            }
            catch { }
        }
        #endregion

        #region Events
        private void lnkChangeFileFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.framework.SendRequest("idComputers", "idConfigDatabase", "select", false, new object[] { "openfilefolder" });
        }

        private void lnkHelpArchiveFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OpenHelp();
        }
        #endregion

        #region Designer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DHelpArchive));
            this.label1 = new Label();
            this.lnkChangeFileFolder = new LinkLabel();
            this.btnOk = new Button();
            this.label2 = new Label();
            this.lnkHelpArchiveFolder = new LinkLabel();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lnkChangeFileFolder
            // 
            resources.ApplyResources(this.lnkChangeFileFolder, "lnkChangeFileFolder");
            this.lnkChangeFileFolder.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkChangeFileFolder.Name = "lnkChangeFileFolder";
            this.lnkChangeFileFolder.TabStop = true;
            this.lnkChangeFileFolder.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkChangeFileFolder_LinkClicked);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lnkHelpArchiveFolder
            // 
            resources.ApplyResources(this.lnkHelpArchiveFolder, "lnkHelpArchiveFolder");
            this.lnkHelpArchiveFolder.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lnkHelpArchiveFolder.Name = "lnkHelpArchiveFolder";
            this.lnkHelpArchiveFolder.TabStop = true;
            this.lnkHelpArchiveFolder.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkHelpArchiveFolder_LinkClicked);
            // 
            // DHelpArchive
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lnkChangeFileFolder);
            this.Controls.Add(this.lnkHelpArchiveFolder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DHelpArchive";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
