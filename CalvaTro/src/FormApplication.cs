using System;
using System.Drawing;
using System.Resources;
using System.Security.Principal;
using System.Windows.Forms;
using CalvaTro.UI;

namespace CalvaTro
{
    /// <summary>
    /// Starts the console: creates the product information and the framework controller, then
    /// Run builds the main window from the framework configuration and runs it.
    /// </summary>
    public class FormApplication<T> where T : IProductInformation, new()
    {
        private T productInformation;
        private Controller controller;
        private SplashScreen splashScreen;

        public FormApplication()
        {
            this.productInformation = new T();
            this.controller = new Controller(this.productInformation);
        }

        /// <summary>
        /// Usable before Run (shared objects such as the login rights are set through it).
        /// </summary>
        public IFramework Framework
        {
            get { return this.controller; }
        }

        /// <summary>
        /// Whether the current user is in the administrators role.
        /// </summary>
        public bool HasAdminPrivileges
        {
            get
            {
                WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        public Size MainFormSize { get; set; }

        public Size MinMainFormSize { get; set; }

        public Icon MainFormIcon { get; set; }

        /// <summary>
        /// Shown when Run starts, until the main window is ready or HideSplashScreen is called.
        /// </summary>
        public SplashScreen SplashScreen
        {
            get { return this.splashScreen; }
            set { this.splashScreen = value; }
        }

        public bool CheckForNewerBuilds { get; set; }

        /// <summary>
        /// Resources of the program; page icons named in the configuration are read from it.
        /// </summary>
        public ResourceManager ResourceManager { get; set; }

        public IAppInitializer ApplicationInitializer { get; set; }

        /// <summary>
        /// Builds the main window and runs the message loop until it closes. Throws
        /// FailedToInitializeException when the framework configuration cannot be loaded.
        /// </summary>
        public void Run()
        {
            if (this.splashScreen != null)
            {
                this.splashScreen.Text = this.productInformation.ShortName;
                this.splashScreen.Show();
                this.splashScreen.Refresh();
            }

            FrmMain mainForm = new FrmMain(this.controller);
            if (!this.controller.Initialize(mainForm, this.ResourceManager, this.ApplicationInitializer))
                throw new CalvaTro.Exceptions.FailedToInitializeException();

            this.controller.BuildMainMenu();

            if (!this.MainFormSize.IsEmpty)
                mainForm.Size = this.MainFormSize;
            if (!this.MinMainFormSize.IsEmpty)
                mainForm.MinimumSize = this.MinMainFormSize;
            if (this.MainFormIcon != null)
                mainForm.Icon = this.MainFormIcon;
            mainForm.Text = this.productInformation.ShortName;

            if (this.CheckForNewerBuilds)
                mainForm.CheckForNewerBuilds(this.productInformation);

            this.HideSplashScreen();
            Application.Run(mainForm);
        }

        public void HideSplashScreen()
        {
            if (this.splashScreen != null)
            {
                this.splashScreen.Close();
                this.splashScreen.Dispose();
                this.splashScreen = null;
            }
        }
    }
}
