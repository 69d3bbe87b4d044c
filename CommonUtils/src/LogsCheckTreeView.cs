using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using selmcrmi.DbStructure;

namespace CommonUtils
{
	/// <summary>
	/// Tree of the Windows event logs (the Windows and the Vista log trees of DbStructureInfo)
	/// with a check box per log. The tree is filled just after the control is created, through
	/// the message loop, and AfterLoading is raised then; until that the checked logs are the
	/// ones last set.
	/// </summary>
	public class LogsCheckTreeView : TreeView
	{
		private System.Windows.Forms.Timer timerLoad;
		private System.Windows.Forms.ContextMenuStrip contextMenu;
		private System.Windows.Forms.ToolStripMenuItem menuCheckAll;
		private System.Windows.Forms.ToolStripMenuItem menuUncheckAll;
		private System.ComponentModel.IContainer components = null;

		private bool loaded = false;
		private bool showContextMenu = false;
		private List<Guid> checkedLogsIds = new List<Guid>();
		private List<string> checkedLogs = new List<string>();

		/// <summary>
		/// Raised once the tree is filled.
		/// </summary>
		public event EventHandler AfterLoading;

		public LogsCheckTreeView()
		{
			InitializeComponent();
			CheckBoxes = true;
			timerLoad.Start();
		}

		/// <summary>
		/// Ids of the checked logs.
		/// </summary>
		[Browsable(false)]
		public List<Guid> CheckedLogsIds
		{
			get
			{
				if (!loaded)
					return new List<Guid>(checkedLogsIds);
				List<Guid> ids = new List<Guid>();
				CollectChecked(Nodes, ids, null);
				return ids;
			}
			set
			{
				checkedLogsIds = value != null ? new List<Guid>(value) : new List<Guid>();
				checkedLogs.Clear();
				if (loaded)
					ApplyChecks(Nodes);
			}
		}

		/// <summary>
		/// Names of the checked logs.
		/// </summary>
		[Browsable(false)]
		public List<string> CheckedLogs
		{
			get
			{
				if (!loaded)
					return new List<string>(checkedLogs);
				List<string> names = new List<string>();
				CollectChecked(Nodes, null, names);
				return names;
			}
			set
			{
				checkedLogs = value != null ? new List<string>(value) : new List<string>();
				if (loaded)
					ApplyChecks(Nodes);
			}
		}

		/// <summary>
		/// Offers Check all / Uncheck all on a right click.
		/// </summary>
		[DefaultValue(false)]
		public bool ShowContextMenu
		{
			get { return showContextMenu; }
			set
			{
				showContextMenu = value;
				ContextMenuStrip = showContextMenu ? contextMenu : null;
			}
		}

		/// <summary>
		/// Fills the tree again from DbStructureInfo (after a log was added), keeping the checked
		/// logs, and raises AfterLoading.
		/// </summary>
		public void RefreshTree()
		{
			if (loaded)
			{
				checkedLogsIds = CheckedLogsIds;
				checkedLogs.Clear();
			}

			BeginUpdate();
			try
			{
				Nodes.Clear();
				AddNodes(Nodes, DbStructureInfo.GetWindowsLogTree());
				AddNodes(Nodes, DbStructureInfo.GetVistaLogTree());
				loaded = true;
				ApplyChecks(Nodes);
				ExpandAll();
			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
			}
			finally
			{
				EndUpdate();
			}

			if (AfterLoading != null)
				AfterLoading(this, EventArgs.Empty);
		}

		private static void AddNodes(TreeNodeCollection nodes, Dictionary<string, LogTableInfo> logs)
		{
			if (logs == null)
				return;
			foreach (KeyValuePair<string, LogTableInfo> log in logs)
			{
				TreeNode node = nodes.Add(log.Value.ToString());
				node.Tag = log.Value;
				AddNodes(node.Nodes, log.Value.Children);
			}
		}

		private void ApplyChecks(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				LogTableInfo info = node.Tag as LogTableInfo;
				if (info != null && info.Id != Guid.Empty)
				{
					bool check = checkedLogsIds.Contains(info.Id) || checkedLogs.Contains(info.LogName);
					if (node.Checked != check)
						node.Checked = check;
				}
				ApplyChecks(node.Nodes);
			}
		}

		private static void CollectChecked(TreeNodeCollection nodes, List<Guid> ids, List<string> names)
		{
			foreach (TreeNode node in nodes)
			{
				LogTableInfo info = node.Tag as LogTableInfo;
				if (node.Checked && info != null && info.Id != Guid.Empty)
				{
					if (ids != null && !ids.Contains(info.Id))
						ids.Add(info.Id);
					if (names != null && !names.Contains(info.LogName))
						names.Add(info.LogName);
				}
				CollectChecked(node.Nodes, ids, names);
			}
		}

		private static void CheckNodes(TreeNodeCollection nodes, bool check)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Checked != check)
					node.Checked = check;
				CheckNodes(node.Nodes, check);
			}
		}

		protected override void OnAfterCheck(TreeViewEventArgs e)
		{
			// A group node checked by the user checks or clears the logs below it.
			if (e.Action != TreeViewAction.Unknown)
				CheckNodes(e.Node.Nodes, e.Node.Checked);
			base.OnAfterCheck(e);
		}

		private void timerLoad_Tick(object sender, EventArgs e)
		{
			timerLoad.Stop();
			if (!loaded)
				RefreshTree();
		}

		private void menuCheckAll_Click(object sender, EventArgs e)
		{
			CheckNodes(Nodes, true);
		}

		private void menuUncheckAll_Click(object sender, EventArgs e)
		{
			CheckNodes(Nodes, false);
		}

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
			this.components = new System.ComponentModel.Container();
			this.timerLoad = new System.Windows.Forms.Timer(this.components);
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuCheckAll = new System.Windows.Forms.ToolStripMenuItem();
			this.menuUncheckAll = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// timerLoad
			// 
			this.timerLoad.Interval = 1;
			this.timerLoad.Tick += new System.EventHandler(this.timerLoad_Tick);
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuCheckAll,
			this.menuUncheckAll});
			this.contextMenu.Name = "contextMenu";
			// 
			// menuCheckAll
			// 
			this.menuCheckAll.Name = "menuCheckAll";
			this.menuCheckAll.Text = "&Check all";
			this.menuCheckAll.Click += new System.EventHandler(this.menuCheckAll_Click);
			// 
			// menuUncheckAll
			// 
			this.menuUncheckAll.Name = "menuUncheckAll";
			this.menuUncheckAll.Text = "&Uncheck all";
			this.menuUncheckAll.Click += new System.EventHandler(this.menuUncheckAll_Click);
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
