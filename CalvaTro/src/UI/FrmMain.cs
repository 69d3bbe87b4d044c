/*
 * The main window forwards page selection to its page container and status text and progress to
 * its status strip, and shows one note at a time in a bottom bar. When first shown it runs the
 * controller's first-run initializer if there is one, and on closing it asks the controller to
 * unload pages. A build check subscribes to the update service, compares the returned build number
 * with the stored product information, and offers a clickable note that opens the download
 * location.
 */
using System;
using System.Windows.Forms;
using CalvaTro.UI.ToolStrips;

using GarreNo;

using CalvaTro.Properties;
using CalvaTro.UI_Controls;
using CalvaTro.Services;

namespace CalvaTro.UI
{
    internal partial class FrmMain : Form
    {
        private Controller frameworkController;
        /// <summary>
        /// Set by CheckForNewerBuilds; checkForUpdatesService_BuildData and DownloadNewerBuild read
        /// it, so they rely on that call having run first.
        /// </summary>
        private IProductInformation productInformation;

        public FrmMain(Controller controler)
        {
            InitializeComponent();
            this.frameworkController = controler;
        }

        /// <summary>
        /// Handler of the note currently shown; bottomNote_Click forwards clicks to it, and every
        /// note that gets displayed replaces or clears it.
        /// </summary>
        private EventHandler bottomNoteEventHandler;

        private void FrmMain_Load(object sender, EventArgs e)
        {
            mainMenuStrip.Renderer = new MenuStripRenderer();
            pagesControl.OnSelect();
        }

        public void SelectPage(string pageId)
        {
            pagesControl.SelectPage(pageId);
        }

        /// <summary>
        /// A progress of -1 hides the bar and leaves its value unchanged; a null text hides the
        /// label and keeps its old text. For example, SetStatus(null, 40, false) shows only a
        /// continuous bar at 40.
        /// </summary>
        public void SetStatus(string text, int progress, bool marquee)
        {
            statusStrip.Visible = true;
            toolStripProgressBar.Visible = progress != -1;
            toolStripStatusLabel.Visible = text != null;
            toolStripProgressBar.Style = marquee ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;

            if (progress != -1)
                toolStripProgressBar.Value = progress;

            if (text != null)
                toolStripStatusLabel.Text = text;
        }

        public void CheckForNewerBuilds(IProductInformation productInfo)
        {
            this.productInformation = productInfo;
            CheckForUpdatesService checkForUpdatesService = (CheckForUpdatesService)this.frameworkController.ServicesManager.GetService(typeof(CheckForUpdatesService));
            checkForUpdatesService.BuildData += new CheckForUpdatesService.BuildDataDelegate(checkForUpdatesService_BuildData);
            checkForUpdatesService.GetBuildNumberAsync(productInfo.AutocheckId, productInfo.LanguageId, true);
        }

        private void checkForUpdatesService_BuildData(Int32 buildNumber, Exception error)
        {

            if (error == null)
            {
                // A note is offered only when the reported build is strictly greater than the
                // stored one; any error is ignored and no note appears.
                if (buildNumber > productInformation.BuildNumber)
                    frameworkController.ShowBottomNoteBar(Resources.DownloadNewerBuild, BottomNoteType.Information, new EventHandler(DownloadNewerBuild));
            }

            else
            { 
                // Ignore
            }

            // The handler is removed once a result arrives, so a later CheckForNewerBuilds call,
            // which subscribes again, does not leave it attached twice.
            CheckForUpdatesService checkForUpdatesService = (CheckForUpdatesService)frameworkController.ServicesManager.GetService(typeof(CheckForUpdatesService));
            checkForUpdatesService.BuildData -= new CheckForUpdatesService.BuildDataDelegate(checkForUpdatesService_BuildData);
        }

        private void DownloadNewerBuild(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(productInformation.DownloadLocation);
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unload pages.
            LANDETROLog.LogInfo("Unloading pages...");
            this.frameworkController.UnloadPages();
            LANDETROLog.LogInfo("Unloading done.");
        }

        private void FrmMain_Shown(object sender, EventArgs e)
        {
            // Do first run stuff
            if (this.frameworkController.AppInitializer != null)
            {
                this.frameworkController.AppInitializer.RunInitialization(this.frameworkController);
            }
        }

        internal void ShowBottomNoteBar(string text, BottomNoteType type, EventHandler handler)
        {
            // An empty text hides the bar whatever the current note's severity; text must not be
            // null, since its Length is read.
            if (text.Length == 0)
            {
                bottomNote.Visible = false;
                return;
            }

            // Stop all fun when current notification is more important
            if (bottomNote.Type == BottomNoteType.Error && type != BottomNoteType.Error ||
                bottomNote.Type == BottomNoteType.Warning && type != BottomNoteType.Error && type != BottomNoteType.Warning)
            {
                // An Error note can only be replaced by another Error, and a Warning only by a
                // Warning or an Error. For example, an Information note sent while a Warning shows
                // is dropped together with its handler.
                return;
            }

            bottomNote.Visible = true;
            bottomNote.NoteText = text;
            bottomNote.Type = type;

            if (handler != null)
            {
                bottomNoteEventHandler = handler;
                bottomNote.IsClickable = true;
            }
            else
            {
                bottomNoteEventHandler = null;
                bottomNote.IsClickable = false;
            }

        }

        private void bottomNote_Close(object sender, EventArgs e)
        {
            bottomNote.Visible = false;
            // Resetting the stored type to Information lets any following note replace the closed
            // one, since the severity check compares against this type.
            bottomNote.Type = BottomNoteType.Information;
        }

        private void bottomNote_Click(object sender, EventArgs e)
        {
            if (bottomNoteEventHandler != null)
                bottomNoteEventHandler(sender, e);
        }

        private void toolbarCTP_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
    }
}
