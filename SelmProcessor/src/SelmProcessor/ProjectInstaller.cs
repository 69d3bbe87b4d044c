using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace SelmProcessor
{	
	[System.ComponentModel.RunInstaller(true)]
	public class ProjectInstaller : System.Configuration.Install.Installer
	{
		private System.ServiceProcess.ServiceInstaller SPInstaller;
		private System.ServiceProcess.ServiceProcessInstaller SPProcessInstaller;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ProjectInstaller()
		{
			// This call is required by the Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SPProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
			this.SPInstaller = new System.ServiceProcess.ServiceInstaller();
			// 
			// SPProcessInstaller
			// 
			this.SPProcessInstaller.Account = System.ServiceProcess.ServiceAccount.NetworkService;
			this.SPProcessInstaller.Password = null;
			this.SPProcessInstaller.Username = null;
			// 
			// SPInstaller
			// 
			this.SPInstaller.Description = "EventsManager Processor Service handles the collection and processing of logs";
			this.SPInstaller.DisplayName = "EventsManager Processor Service";
			this.SPInstaller.ServiceName = "EventsManager Processor Service";
			this.SPInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
			this.SPInstaller.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.SPInstaller_AfterInstall);
			// 
			// ProjectInstaller
			// 
			this.Installers.AddRange(new System.Configuration.Install.Installer[] {
																					   this.SPProcessInstaller,
																					   this.SPInstaller});

		}
		#endregion

		private void SPInstaller_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{
		
		}
	}
}
