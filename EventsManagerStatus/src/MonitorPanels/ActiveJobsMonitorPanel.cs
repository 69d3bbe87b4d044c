/*
 * Shows the jobs currently running in a virtual-mode grid, with jobInfos as the one list the grid
 * reads from. Requests arrive through OnRequest: "jobInfoReceived" merges a batch of job updates
 * into the list, "refreshData" empties it on a background worker, and "cancelWorker" asks that
 * worker to stop. After each change SetNewData runs on the grid's thread through Invoke, reapplies
 * any active sort, sets the row count and shows or hides the empty-list label. CellValueNeeded
 * then reads each cell from jobInfos by row and column index, and header clicks choose the sort
 * column and direction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using monitorop;
using monitorop.MonitorOperation;
using monitorop.MonitorData;

namespace EventsManagerStatus.MonitorPanels
{
	public partial class ActiveJobsMonitorPanel : baseMonitorOperation.UITabs.MonitorPanel
	{
		public ActiveJobsMonitorPanel() : base()
		{
			InitializeComponent();

			// The delegate is built once so the worker's completed handler and ReceivedNewJobInfo
			// can both pass SetNewData to Invoke on the grid's thread.
			delegateSetNewData = new DelegateSetNewData(SetNewData);
		}

		private delegate void DelegateSetNewData();

		private DelegateSetNewData delegateSetNewData;
		/// <summary>
		/// Backing store for the virtual-mode grid: row i shows jobInfos[i], so any change needs a
		/// following SetNewData to bring RowCount back in line.
		/// </summary>
		private List<JobInfo> jobInfos = new List<JobInfo>();

		/// <summary>
		/// sortOrder starts as None, so no sort is applied until a header is clicked;
		/// sortedColumnIndex of -1 means no column has been chosen.
		/// </summary>
		private SortOrder sortOrder;
		private int sortedColumnIndex = -1;

		#region private methods
		/// <summary>
		/// Removes the first job whose JobId matches ignoring case; an unknown id leaves the list
		/// unchanged. The break stops the loop right after Remove shifts the later items down.
		/// </summary>
		private void RemoveJob(JobInfo jobInfo)
		{
			for (int i = 0; i < jobInfos.Count; i++)
			{
				if (string.Compare(jobInfo.JobId, jobInfos[i].JobId, true) == 0)
				{
					jobInfos.Remove(jobInfos[i]);
					break;
				}
			}
		}
		/// <summary>
		/// Returns true when a job with the same JobId (ignoring case) is already listed. Progress
		/// only moves forward: an update reporting 40 for a job already at 60 keeps 60. Returns
		/// false so the caller appends the job.
		/// </summary>
		private bool UpdateJob(JobInfo jobInfo)
		{
			for (int i = 0; i < jobInfos.Count; i++)
			{
				if (string.Compare(jobInfo.JobId, jobInfos[i].JobId, true) == 0)
				{
					if (jobInfos[i].Progress < jobInfo.Progress)
					{
						jobInfos[i].Progress = jobInfo.Progress;
					}
					return true;
				}
			}
			return false;
		}
		#endregion private methods



		#region override methods
		/// <summary>
		/// Method names match ignoring case, and every request returns null. "refreshData" is
		/// ignored while the worker is still busy. "jobInfoReceived" expects list[0] to be a
		/// List&lt;JobInfo&gt;.
		/// </summary>
		public override object OnRequest(string senderId, string method, params object[] list)
		{
			if (string.Compare(method, "refreshData", true) == 0)
			{
				if (!backgroundWorkerRefreshData.IsBusy)
				{
					backgroundWorkerRefreshData.RunWorkerAsync();
				}
			}
			else if (string.Compare(method, "jobInfoReceived", true) == 0)
			{
				ReceivedNewJobInfo((List<JobInfo>)list[0]);
			}
			else if (string.Compare(method, "cancelWorker", true) == 0)
			{
				if (backgroundWorkerRefreshData.IsBusy)
				{
					backgroundWorkerRefreshData.CancelAsync();
				}
			}
			return null;
		}
		#endregion override methods



		#region background worker methods
		/// <summary>
		/// Runs on a worker thread, so it only changes the list; the controls are updated by the
		/// completed handler.
		/// </summary>
		private void backgroundWorkerRefreshData_DoWork(object sender, DoWorkEventArgs e)
		{
			RefreshData();
		}
		private void backgroundWorkerRefreshData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Invoke runs SetNewData on the grid's thread to resync the grid after the list was
			// emptied.
			dataGridView.Invoke(delegateSetNewData);
		}
		#endregion background worker methods



		#region data methods
		/// <summary>
		/// Empties the list; any exception is logged and not rethrown.
		/// </summary>
		private void RefreshData()
		{
			try
			{
				jobInfos.Clear();
			}
			catch (Exception ex)
			{
				GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.gfe, "Exception: {0}", ex.Message);
			}
		}

		/// <summary>
		/// Only started jobs count. A started job at 100 or more is removed, and any other started
		/// job updates its existing entry or is appended. Example: a batch of A (started, 30), B
		/// (started, 100) and C (not started) adds or updates A, removes B if listed, and ignores
		/// C.
		/// </summary>
		void ReceivedNewJobInfo(List<JobInfo> jobInfo)
		{
			try
			{
				for (int i = 0; i < jobInfo.Count; i++)
				{
					if (jobInfo[i].Started)
					{
						if (jobInfo[i].Progress >= 100)
						{
							RemoveJob(jobInfo[i]);
						}
						else
						{
							if (!UpdateJob(jobInfo[i]))
							{
								jobInfos.Add(jobInfo[i]);
							}
						}
					}
				}
				// This may run off the grid's thread, so the redraw goes through Invoke.
				dataGridView.Invoke(delegateSetNewData);
			}
			catch (Exception ex)
			{
				GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.gfe, "Exception: {0}", ex.Message);
			}
		}

		/// <summary>
		/// Must run on the grid's thread because it changes controls. It hides the loading label,
		/// shows the grid, then rebuilds the view from jobInfos.
		/// </summary>
		private void SetNewData()
		{
			try
			{
				lblLoading.Hide();
				dataGridView.Show();

				//Check if panel can update
				if (!(bool)PanelsCreator.SendRequest(this.Name, "ServiceStatusMonitorPanel", "isServiceRunning", null))
				{
					// When the service status panel reports the service is not running, the list
					// is emptied so no jobs remain on screen.
					jobInfos.Clear();
				}

				// Appended jobs sit at the end of the list, so the current sort is applied again
				// before the grid reads the rows.
				if (sortOrder != System.Windows.Forms.SortOrder.None)
				{
					SortList(sortedColumnIndex);
				}
				// Setting RowCount makes the virtual grid ask CellValueNeeded for that many rows;
				// with zero rows the empty-list label is raised above the grid.
				dataGridView.RowCount = jobInfos.Count;
				if (dataGridView.RowCount == 0)
				{
					lblEmptyList.BringToFront();
					lblEmptyList.Show();
				}
				else
				{
					lblEmptyList.Hide();
				}
				dataGridView.Refresh();
			}
			catch (Exception ex)
			{
				GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.gfe, "Exception: {0}", ex.Message);
			}
		}
		#endregion data methods



		#region datagridview methods
		/// <summary>
		/// Column 0 always gets the template image. Columns 1 to 4 map to JobId, TargetComputer,
		/// Progress with a percent sign (45 becomes "45%") and TargetLog. A row index at or past
		/// the list count, or any exception, gives the image for column 0 and empty text for the
		/// others.
		/// </summary>
		private void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			try
			{
				if (e.RowIndex < jobInfos.Count)
				{
					JobInfo jobInfo = jobInfos[e.RowIndex];
					switch (e.ColumnIndex)
					{
						case 0:
							e.Value = Properties.Resources.Template;
							break;
						case 1:
							e.Value = jobInfo.JobId;
							break;
						case 2:
							e.Value = jobInfo.TargetComputer;
							break;
						case 3:
							e.Value = jobInfo.Progress.ToString()+"%";
							break;
						case 4:
							e.Value = jobInfo.TargetLog;
							break;
						default:
							break;
					}
				}
				else
				{
					if (e.ColumnIndex == 0)
					{
						e.Value = Properties.Resources.Template;
					}
					else
					{
						e.Value = "";
					}
				}
			}
			catch (Exception ex)
			{
				GarreNo.LANDETROLog.LogEntry(GarreNo.LANDETROLogType.gfe, "Exception: {0}", ex.Message);
				if (e.ColumnIndex == 0)
				{
					e.Value = Properties.Resources.Template;
				}
				else
				{
					e.Value = "";
				}
			}
		}
		/// <summary>
		/// Only horizontal scrolling repaints the whole grid.
		/// </summary>
		private void dataGridView_Scroll(object sender, ScrollEventArgs e)
		{
			if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
			{
				dataGridView.Invalidate(); 
			}
		}

		/// <summary>
		/// Clears the focus part from each row's painting, so no focus rectangle is drawn.
		/// </summary>
		private void dataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
			e.PaintParts &= ~DataGridViewPaintParts.Focus;
		}

		/// <summary>
		/// While the grid has focus, the selected row uses the highlight colors.
		/// </summary>
		private void dataGridView_Enter(object sender, EventArgs e)
		{
			dataGridView.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridView.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
		}

		/// <summary>
		/// On leaving, the selection goes back to the control colors the designer set as defaults,
		/// so the selected row looks inactive.
		/// </summary>
		private void dataGridView_Leave(object sender, EventArgs e)
		{
			dataGridView.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Control;
			dataGridView.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
		}

		/// <summary>
		/// Applies only to columns after the first and before the last, and only while the
		/// empty-list label is visible: the label is brought forward and repainted.
		/// </summary>
		private void dataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			if (e.Column.Index > 0 && e.Column.Index < dataGridView.Columns.Count-1 && lblEmptyList.Visible)
			{
				lblEmptyList.BringToFront();
				lblEmptyList.Invalidate();
			}
		}
		/// <summary>
		/// Handles left clicks on sortable headers. A new column starts ascending and the same
		/// column toggles; clicking column 2 twice gives Ascending, then Descending.
		/// </summary>
		private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left &&
				dataGridView.Columns[e.ColumnIndex].SortMode != DataGridViewColumnSortMode.NotSortable)
			{
				if (sortedColumnIndex != e.ColumnIndex)
				{
					sortedColumnIndex = e.ColumnIndex;
					sortOrder = System.Windows.Forms.SortOrder.Ascending;
				}
				else
				{
					sortOrder = sortOrder == System.Windows.Forms.SortOrder.Descending ? 
						System.Windows.Forms.SortOrder.Ascending : System.Windows.Forms.SortOrder.Descending;
				}

				SetColumnHeaderImage();
				SortList(e.ColumnIndex);
				SetNewData();
			}
		}
		#endregion datagridview methods



		#region sort dataGridView		
		/// <summary>
		/// Clears the sort glyph on every sortable column from index 1 onward, then sets it on the
		/// sorted column when its index is between 1 and the last column.
		/// </summary>
		private void SetColumnHeaderImage()
		{
			for (int i = 1; i < dataGridView.Columns.Count; i++)
			{
				if (dataGridView.Columns[i].SortMode != DataGridViewColumnSortMode.NotSortable)
				{
					dataGridView.Columns[i].HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
				}
			}
			if (sortedColumnIndex > 0 && sortedColumnIndex < dataGridView.Columns.Count)
			{
				dataGridView.Columns[sortedColumnIndex].HeaderCell.SortGlyphDirection = sortOrder;
			}
		}
		/// <summary>
		/// Ascending uses the x-to-y comparers and any other order the reversed ones. Column 0 or
		/// an unknown index leaves the order unchanged.
		/// </summary>
		private void SortList(int columnIndex)
		{
			if (sortOrder == SortOrder.Ascending)
			{
				switch (columnIndex)
				{
					case 1:
						jobInfos.Sort(SortByJobId);
						break;
					case 2:
						jobInfos.Sort(SortByTargetComputer);
						break;
					case 3:
						jobInfos.Sort(SortByProgress);
						break;
					case 4:
						jobInfos.Sort(SortByTargetLog);
						break;
					default:
						break;
				}
			}
			else
			{
				switch (columnIndex)
				{
					case 1:
						jobInfos.Sort(SortByJobIdDesc);
						break;
					case 2:
						jobInfos.Sort(SortByTargetComputerDesc);
						break;
					case 3:
						jobInfos.Sort(SortByProgressDesc);
						break;
					case 4:
						jobInfos.Sort(SortByTargetLogDesc);
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// The ascending comparers place null items after all others. Each descending comparer
		/// swaps x and y, which also puts null items first.
		/// </summary>
		private int SortByJobId(JobInfo x, JobInfo y)
		{
			if (x != null && y != null)
			{
				return x.JobId.CompareTo(y.JobId);
			}
			else
			{
				if (x == null && y == null)
				{
					return 0;
				}
				else
				{
					if (x == null && y != null)
					{
						return 1;
					}
					else
					{
						return -1;
					}
				}
			}
		}
		private int SortByJobIdDesc(JobInfo x, JobInfo y)
		{
			if (x != null && y != null)
			{
				return y.JobId.CompareTo(x.JobId);
			}
			else
			{
				if (x == null && y == null)
				{
					return 0;
				}
				else
				{
					if (x == null && y != null)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				}
			}
		}
		private int SortByProgress(JobInfo x, JobInfo y)
		{
			if (x != null && y != null)
			{
				return x.Progress.CompareTo(y.Progress);
			}
			else
			{
				if (x == null && y == null)
				{
					return 0;
				}
				else
				{
					if (x == null && y != null)
					{
						return 1;
					}
					else
					{
						return -1;
					}
				}
			}
		}
		private int SortByProgressDesc(JobInfo x, JobInfo y)
		{
			if (x != null && y != null)
			{
				return y.Progress.CompareTo(x.Progress);
			}
			else
			{
				if (x == null && y == null)
				{
					return 0;
				}
				else
				{
					if (x == null && y != null)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				}
			}
		}
		private int SortByTargetComputer(JobInfo x, JobInfo y)
		{
			if (x != null && y != null)
			{
				return x.TargetComputer.CompareTo(y.TargetComputer);
			}
			else
			{
				if (x == null && y == null)
				{
					return 0;
				}
				else
				{
					if (x == null && y != null)
					{
						return 1;
					}
					else
					{
						return -1;
					}
				}
			}
		}
		private int SortByTargetComputerDesc(JobInfo x, JobInfo y)
		{
			if (x != null && y != null)
			{
				return y.TargetComputer.CompareTo(x.TargetComputer);
			}
			else
			{
				if (x == null && y == null)
				{
					return 0;
				}
				else
				{
					if (x == null && y != null)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				}
			}
		}
		private int SortByTargetLog(JobInfo x, JobInfo y)
		{
			if (x != null && y != null)
			{
				return x.TargetLog.CompareTo(y.TargetLog);
			}
			else
			{
				if (x == null && y == null)
				{
					return 0;
				}
				else
				{
					if (x == null && y != null)
					{
						return 1;
					}
					else
					{
						return -1;
					}
				}
			}
		}
		private int SortByTargetLogDesc(JobInfo x, JobInfo y)
		{
			if (x != null && y != null)
			{
				return y.TargetLog.CompareTo(x.TargetLog);
			}
			else
			{
				if (x == null && y == null)
				{
					return 0;
				}
				else
				{
					if (x == null && y != null)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				}
			}
		}
		#endregion sort dataGridView
	}
}
