using System;
using EventsManagerStatus.Properties;
using CalvaTro;
using GarreNo;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.ServiceProcess;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonUtils;
using Microsoft.Win32;
using selmcrmi;
using selmcrmi.ChangeTracking;

namespace EventsManagerStatus.MonitorPanels
{
	/// <summary>
	/// EventsManager Service status monitor panel
	/// </summary>
	public class ServiceStatusMonitorPanel : MonitorPanel
	{
		private string serviceName;
		private ServiceController serviceController;
		private string username;
		private string startedTime;
		private bool serviceNotFound;
		private ServiceControllerStatus status;
		private bool registerObserver;
		private Branding branding = new Branding();
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblStartedTimeValue;
		private System.Windows.Forms.Label lblUsernameValue;
		private System.Windows.Forms.Label lblStartedTime;
		private System.Windows.Forms.Label lblUsername;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.LinkLabel lblStartService;
		private System.Windows.Forms.PictureBox picturBox;
		private System.Windows.Forms.Label lblLoading;
		private System.ComponentModel.BackgroundWorker backgroundWorkerStartService;
		private System.ComponentModel.BackgroundWorker backgroundWorkerRefreshData;
		private System.Windows.Forms.Label lblPlaceHolder;
		private System.Windows.Forms.Panel panel;

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr OpenProcess(int dwDesiredAccess, bool bInheritHandle, int dwProcessId);

		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		private static extern bool QueryFullProcessImageName(IntPtr hProcess, int dwFlags, StringBuilder lpExeName, ref int lpdwSize);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool CloseHandle(IntPtr hObject);

		/// <summary>
		/// Get the full executable path of a process using limited query access
		/// </summary>
		private static string GetProcessImagePath(Process process)
		{
			// 0x1000 is PROCESS_QUERY_LIMITED_INFORMATION
			IntPtr handle = OpenProcess(0x1000, false, process.Id);
			if(handle == IntPtr.Zero)
			{
				return null;
			}
			try
			{
				StringBuilder buffer = new StringBuilder(1024);
				int size = buffer.Capacity;
				return QueryFullProcessImageName(handle, 0, buffer, ref size) ? buffer.ToString() : null;
			}
			finally
			{
				CloseHandle(handle);
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ServiceStatusMonitorPanel() 
		{
			InitializeComponent();
			// The service name comes from branding and is used both for the controller and for the
			// registry key path.
			serviceName = branding.GetProperty("ServiceName");
		}

		/// <summary>
		/// Get info about the service
		/// </summary>
		private void GetServiceInfo()
		{
			try
			{
				RegistryKey CurrentMachineRegKey = Registry.LocalMachine;
				// OpenSubKey returns null if the service has no registry key; the user name and
				// time then keep their previous values.
				RegistryKey ServiceRegKey  = CurrentMachineRegKey.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\" + serviceName);

				if(ServiceRegKey != null)
				{
					username = (string)ServiceRegKey.GetValue("ObjectName");					

					// The ImagePath lookup and process search are needed only when the service is
					// not stopped.
					if (serviceController.Status != ServiceControllerStatus.Stopped)
					{
						string servicePath = (string)ServiceRegKey.GetValue("ImagePath");
						ServiceRegKey.Close();

						// keep only the executable path: drop surrounding quotes and any arguments
						servicePath = servicePath.Trim();
						if(servicePath.StartsWith("\""))
						{
							int endQuote = servicePath.IndexOf('"', 1);
							servicePath = endQuote > 0 ? servicePath.Substring(1, endQuote - 1) : servicePath.Substring(1);
						}
						else
						{
							int exeEnd = servicePath.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
							if(exeEnd >= 0)
							{
								servicePath = servicePath.Substring(0, exeEnd + 4);
							}
						}

						// get service executable name (remove the path)
						string service = servicePath.Substring(servicePath.LastIndexOf("\\") + 1, servicePath.Length - servicePath.LastIndexOf("\\") - 1);
						// Drop everything from the first dot, because GetProcessesByName expects
						// the name without its extension: "svc.exe" becomes "svc".
						service = service.Substring(0, service.IndexOf("."));

						// get running process by executable name
						Process[] processes = Process.GetProcessesByName(service);

						if(processes.Length > 0)
						{
							bool found = false;
							// loop through the processes to find the right one
							foreach(Process process in processes)
							{
								string imagePath = GetProcessImagePath(process);
								if(imagePath != null)
								{
									// Several processes can share an executable name. Only the one
									// whose full path matches ImagePath (ignoring case) is this
									// service.
									if(String.Compare(imagePath, servicePath, true) == 0)
									{
										this.startedTime = process.StartTime.ToString();
										found = true;
										break;
									}
								}
							}

							if(!found)
							{
								startedTime = Resources.NA;
							}
						}
						else
						{
							startedTime = Resources.NA;
						}
					}
					else
					{
                        // A stopped service has no process, so the time shown is the last
                        // "Stopped" change recorded in change tracking.
                        startedTime = ChangeInfoMgr.GetLastChangeDate("Service", ChangeType.Stopped).ToString();
					} 
				}

				CurrentMachineRegKey.Close();
			}
			catch (Exception ex)
			{
				LANDETROLog.LogEntry(LANDETROLogType.error, "Exception: {0}", ex.Message);
			}
		}

		/// <summary>
		/// Refresh data about this service
		/// </summary>
		private void RefreshData()
		{
			try
			{
				if(serviceController == null)
				{
					this.serviceController = new ServiceController(serviceName);
				}
				else
				{
					// Save the status from before Refresh so SetNewData can compare old and new
					// and notify other panels only when it changes. Until the first refresh this
					// field holds the enum default 0, which is not a named status, so the first
					// Running or Stopped reading counts as a change.
					status = serviceController.Status;
					serviceController.Refresh();
				}

				// Cleared before GetServiceInfo runs. That method logs its own exceptions, so only
				// exceptions thrown in this method mark the service as not found.
				this.serviceNotFound = false;
				GetServiceInfo();
			}
			catch (Exception ex)
			{
				LANDETROLog.LogEntry(LANDETROLogType.debug, "Exception: {0}", ex.Message);
				this.serviceNotFound = true;
			}
		}

		/// <summary>
		/// Set the new data about the service
		/// </summary>
		private void SetNewData()
		{
			try
			{
				// if we are not in the process of starting the service
				if(!backgroundWorkerStartService.IsBusy)
				{
					lblLoading.Hide();
					this.panel.Show();

					// adjust the width of the invisible label depending on the status width before showing of the start button
					this.lblPlaceHolder.Width = this.lblStatus.Location.X + this.lblStatus.Size.Width + 5;

					// if service is installed
					if(!serviceNotFound)
					{
						this.lblUsernameValue.Text = username;
						this.lblStartedTimeValue.Text = startedTime;

						// if service is running show as such
						if(serviceController.Status == ServiceControllerStatus.Running)
						{
							this.lblStartedTime.Text = Resources.startedTime;
							this.picturBox.Image = Resources.run;
							this.lblStatus.Text = Resources.serviceRunning;
							this.lblStatus.Font = new Font(this.lblStatus.Font, FontStyle.Regular);
							this.lblStatus.ForeColor = SystemColors.ControlText;
							this.lblStartService.Hide();
						}
							// if service stopping, show this
						else if(serviceController.Status == ServiceControllerStatus.StopPending)
						{
							this.picturBox.Image = Resources.Error16Xp;
							this.lblStartedTime.Text = Resources.startedTime;
							this.lblStatus.Text = Resources.serviceStopping;
							this.lblStatus.Font = new Font(this.lblStatus.Font, FontStyle.Bold);
							this.lblStatus.ForeColor = Color.Red;
							this.lblStartService.Hide();
						}
							// if service not running
						else if(serviceController.Status == ServiceControllerStatus.Stopped)
						{
							this.lblStartedTime.Text = Resources.stoppedTime;
							this.picturBox.Image = Resources.Error16Xp;
							this.lblStatus.Text = Resources.serviceStopped;
							this.lblStatus.Font = new Font(this.lblStatus.Font, FontStyle.Bold);
							this.lblStatus.ForeColor = Color.Red;
							this.lblStartService.Show();

							// adjust the width of the invisible label depending on the status width after showing of the start button
							this.lblPlaceHolder.Width = this.lblStartService.Location.X + this.lblStartService.Size.Width + 5;
						}
					}
					else
					{
						// show N/A for the username and start time if there is no service installed
						this.lblUsernameValue.Text = Resources.NA;
						this.lblStartedTimeValue.Text = Resources.NA;
						this.picturBox.Image = Resources.Error16Xp;
						this.lblStatus.Text = Resources.serviceStopped;
						this.lblStatus.Font = new Font(this.lblStatus.Font, FontStyle.Bold);
						this.lblStatus.ForeColor = Color.Red;
						this.lblStartService.Hide();
					}

					// if register observer, means EM is just starting so if service is running, notify other modules
					if(this.registerObserver == true && serviceController.Status == ServiceControllerStatus.Running)
					{
						// notify other panels and set register observer = false
						this.registerObserver = false;
						this.PanelsCreator.SendRequest(this.Name, "", "serviceStateChanged", true);	
					}
					else if(this.status != serviceController.Status)
					{
						// notify other panels/modules and send new status
						if(serviceController.Status == ServiceControllerStatus.Running)
						{
							// notify other panels that the service is running
							this.PanelsCreator.SendRequest(this.Name, "", "serviceStateChanged", true);	
						}
						else if(serviceController.Status == ServiceControllerStatus.Stopped)
						{
							// notify other panels that the service is stopped
							this.PanelsCreator.SendRequest(this.Name, "", "serviceStateChanged", false);	
						}
					}
				}
			}
			catch(Exception ex)
			{
				LANDETROLog.LogEntry(LANDETROLogType.error, "Exception: {0}", ex.Message);
			}
		}

		/// <summary>
		/// Handle the event which runs when the refresh the data thread starts
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void backgroundWorkerRefreshData_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// This runs on the worker thread, so it only gathers data and does not touch controls.
			RefreshData();			
		}

		/// <summary>
		/// Handle the event which runs when the data refresh thread ends
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// The completed event is raised on the thread that started the worker, which is where
			// controls are updated.
			SetNewData();
		}

		/// <summary>
		/// Handle the event which runs when the start service thread starts
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void backgroundWorkerStartService_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			try 
			{
				serviceController.Start();
                // Start does not wait for the service to reach Running, so the refreshed status
                // may still be StartPending.
                RefreshData();
			}
			catch(Exception ex)
			{
				LANDETROLog.LogEntry(LANDETROLogType.error, "Exception: {0}", ex.Message);
			}
		}

		/// <summary>
		/// Handle the event which runs when the start service thread ends
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void backgroundWorkerStartService_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// if service was not successfully started show message and re-refresh data
			if(serviceController.Status == ServiceControllerStatus.Stopped || serviceController.Status == ServiceControllerStatus.StopPending)
			{
				MsgBox.Show(this, Resources.cannotStartService, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				// turn on further refreshing
				this.PanelsCreator.SendRequest(this.Name, "", "registerObserver", "");

				// refresh other panels
				this.PanelsCreator.SendRequest(this.Name, "SyslogServerStatusMonitorPanel", "refreshData", "");
				this.PanelsCreator.SendRequest(this.Name, "DatabaseBackendMonitorPanel", "refreshData", "");
			}

			// set new data
			SetNewData();
		}

		/// <summary>
		/// Handle the event which occurs when the user clicks the start service link
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lblStartService_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// if service not running start service
			if(!backgroundWorkerStartService.IsBusy)
			{
				// The UI shows "starting" at once, before the worker runs, and the link is hidden
				// to prevent a second click.
				this.lblStartService.Hide();
				this.lblStatus.Text = Resources.serviceStarting;
				this.lblStatus.Font = new Font(this.lblStatus.Font, FontStyle.Regular);
				this.lblStatus.ForeColor = SystemColors.ControlText;
				this.picturBox.Image = Resources.run;

				// adjust the width of the invisible label depending on the status width
				this.lblPlaceHolder.Width = this.lblStatus.Location.X + this.lblStatus.Size.Width + 5;
				backgroundWorkerStartService.RunWorkerAsync();
			}
		}

		/// <summary>
		/// Overriden on request method
		/// </summary>
		/// <param name="senderId"></param>
		/// <param name="method"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		public override object OnRequest(string senderId, string method, params object [] list)
		{
			try
			{
				// if we have received a refresh data request, refresh the data and send it to the user
				if(String.Compare(method, "refreshData", true) == 0)
				{
					// if refresh data thread is not busy run again the refresh data method
					if(!backgroundWorkerRefreshData.IsBusy)
					{
						backgroundWorkerRefreshData.RunWorkerAsync();
					}
				}
					// if other panel wants to know if this service is running
				else if(String.Compare(method, "isServiceRunning", true) == 0)
				{
					// return if service is running or not
					if(serviceController != null && serviceController.Status == ServiceControllerStatus.Running)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else if(String.Compare(method, "registerObserver", true) == 0)
				{
					// turn registerObserver property on
					this.registerObserver = true;
				}
				else if(String.Compare(method, "cancelWorker", true) == 0)
				{
					// if refresh data thread is busy cancel it
					if(backgroundWorkerRefreshData.IsBusy)
					{
						// CancelAsync only requests cancellation; the work itself has to check for
						// it.
						backgroundWorkerRefreshData.CancelAsync();
					}

					// if start service thread is busy cancel it
					if(backgroundWorkerStartService.IsBusy)
					{
						backgroundWorkerStartService.CancelAsync();
					}
				}
			}
			catch(Exception ex)
			{
				LANDETROLog.LogEntry(LANDETROLogType.error, "Exception: {0}", ex.Message);
			}

			// Every method except isServiceRunning returns null, and so does any request that
			// fails.
			return null;
		}

		/// <summary>
		/// Dispose usable resources
		/// </summary>
		/// <param name="disposing"></param>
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

		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblStartedTimeValue = new System.Windows.Forms.Label();
			this.lblUsernameValue = new System.Windows.Forms.Label();
			this.lblStartedTime = new System.Windows.Forms.Label();
			this.lblUsername = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblStartService = new System.Windows.Forms.LinkLabel();
			this.picturBox = new System.Windows.Forms.PictureBox();
			this.lblLoading = new System.Windows.Forms.Label();
			this.backgroundWorkerStartService = new System.ComponentModel.BackgroundWorker();
			this.backgroundWorkerRefreshData = new System.ComponentModel.BackgroundWorker();
			this.lblPlaceHolder = new System.Windows.Forms.Label();
			this.panel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.picturBox)).BeginInit();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblStartedTimeValue
			// 
			this.lblStartedTimeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblStartedTimeValue.AutoEllipsis = true;
			this.lblStartedTimeValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblStartedTimeValue.Location = new System.Drawing.Point(115, 67);
			this.lblStartedTimeValue.Name = "lblStartedTimeValue";
			this.lblStartedTimeValue.Size = new System.Drawing.Size(258, 13);
			this.lblStartedTimeValue.TabIndex = 41;
			// 
			// lblUsernameValue
			// 
			this.lblUsernameValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblUsernameValue.AutoEllipsis = true;
			this.lblUsernameValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblUsernameValue.Location = new System.Drawing.Point(115, 42);
			this.lblUsernameValue.Name = "lblUsernameValue";
			this.lblUsernameValue.Size = new System.Drawing.Size(258, 13);
			this.lblUsernameValue.TabIndex = 40;
			// 
			// lblStartedTime
			// 
			this.lblStartedTime.AutoSize = true;
			this.lblStartedTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblStartedTime.Location = new System.Drawing.Point(32, 67);
			this.lblStartedTime.Name = "lblStartedTime";
			this.lblStartedTime.Size = new System.Drawing.Size(66, 13);
			this.lblStartedTime.TabIndex = 39;
			this.lblStartedTime.Text = "Started time:";
			// 
			// lblUsername
			// 
			this.lblUsername.AutoSize = true;
			this.lblUsername.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblUsername.Location = new System.Drawing.Point(32, 42);
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new System.Drawing.Size(58, 13);
			this.lblUsername.TabIndex = 38;
			this.lblUsername.Text = "Username:";
			// 
			// lblStatus
			// 
			this.lblStatus.AutoSize = true;
			this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblStatus.Location = new System.Drawing.Point(23, 15);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(249, 13);
			this.lblStatus.TabIndex = 37;
			this.lblStatus.Text = "Fabrikam EventsManager service is not running.";
			// 
			// lblStartService
			// 
			this.lblStartService.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblStartService.AutoSize = true;
			this.lblStartService.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblStartService.Location = new System.Drawing.Point(278, 15);
			this.lblStartService.Name = "lblStartService";
			this.lblStartService.Size = new System.Drawing.Size(66, 13);
			this.lblStartService.TabIndex = 0;
			this.lblStartService.TabStop = true;
			this.lblStartService.Text = "Start service";
			this.lblStartService.Visible = false;
			this.lblStartService.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblStartService_LinkClicked);
			// 
			// picturBox
			// 
			this.picturBox.Image = ((System.Drawing.Image)(EventsManagerStatus.Properties.Resources.run));
			this.picturBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.picturBox.InitialImage = null;
			this.picturBox.Location = new System.Drawing.Point(6, 13);
			this.picturBox.Name = "picturBox";
			this.picturBox.Size = new System.Drawing.Size(16, 16);
			this.picturBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picturBox.TabIndex = 35;
			this.picturBox.TabStop = false;
			// 
			// lblLoading
			// 
			this.lblLoading.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblLoading.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLoading.Location = new System.Drawing.Point(2, 37);
			this.lblLoading.Name = "lblLoading";
			this.lblLoading.Size = new System.Drawing.Size(373, 22);
			this.lblLoading.TabIndex = 42;
			this.lblLoading.Text = "Loading...";
			this.lblLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// backgroundWorkerStartService
			// 
			this.backgroundWorkerStartService.WorkerSupportsCancellation = true;
			this.backgroundWorkerStartService.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerStartService_DoWork);
			this.backgroundWorkerStartService.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerStartService_RunWorkerCompleted);
			// 
			// backgroundWorkerRefreshData
			// 
			this.backgroundWorkerRefreshData.WorkerSupportsCancellation = true;
			this.backgroundWorkerRefreshData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRefreshData_DoWork);
			this.backgroundWorkerRefreshData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRefreshData_RunWorkerCompleted);
			// 
			// lblPlaceHolder
			// 
			this.lblPlaceHolder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblPlaceHolder.Location = new System.Drawing.Point(3, 32);
			this.lblPlaceHolder.Name = "lblPlaceHolder";
			this.lblPlaceHolder.Size = new System.Drawing.Size(341, 15);
			this.lblPlaceHolder.TabIndex = 43;
			// 
			// panel
			// 
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel.AutoScroll = true;
			this.panel.Controls.Add(this.lblStartedTimeValue);
			this.panel.Controls.Add(this.lblUsername);
			this.panel.Controls.Add(this.lblStatus);
			this.panel.Controls.Add(this.lblStartService);
			this.panel.Controls.Add(this.lblUsernameValue);
			this.panel.Controls.Add(this.picturBox);
			this.panel.Controls.Add(this.lblStartedTime);
			this.panel.Controls.Add(this.lblPlaceHolder);
			this.panel.Location = new System.Drawing.Point(2, 27);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(375, 135);
			this.panel.TabIndex = 44;
			this.panel.Visible = false;
			// 
			// ServiceStatusMonitorPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel);
			this.Controls.Add(this.lblLoading);
			this.Name = "ServiceStatusMonitorPanel";
			this.Size = new System.Drawing.Size(379, 165);
			this.Title = "EventsManager Service Status";
			this.TitleIcon = EventsManagerStatus.Properties.Resources.Services;
			this.Controls.SetChildIndex(this.lblLoading, 0);
			this.Controls.SetChildIndex(this.panel, 0);
			((System.ComponentModel.ISupportInitialize)(this.picturBox)).EndInit();
			this.panel.ResumeLayout(false);
			this.panel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
