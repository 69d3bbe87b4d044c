/*
 * Shows a dialog that lists server names found by a background enumeration and lets the user tick
 * any of them. Loading the form starts the BackgroundWorker. DoWork calls SQLInfoEnumerator on a
 * worker thread, and the completion handler, on the UI thread, copies the names into
 * sqlServerList, sizes checkedItems to match and sets the virtual list size. The list view runs in
 * virtual mode, so the tick state lives only in checkedItems. Mouse clicks, Space and the context
 * menu change the flags and redraw, and RetrieveVirtualItem renders them. After the dialog closes,
 * SqlServerList reads back the ticked names.
 */
using System;
using System.Collections.Generic;
namespace Computers.Dialogs
{
	public class DSelectSqlServer : System.Windows.Forms.Form
	{
		#region Private fields
        /// <summary>
        /// Names shown as rows. After completion, index i here, row i of the list view and
        /// checkedItems[i] all refer to the same server.
        /// </summary>
        private List<String> sqlServerList;
        /// <summary>
        /// Tick flags parallel to sqlServerList: 1 means ticked, 0 unticked. The array is empty
        /// until the enumeration completes, when it is sized to the list.
        /// </summary>
        private int[] checkedItems;
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView lvSqlServer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ColumnHeader columnHeaderSqlServer;
        private System.Windows.Forms.Label lblLoading;
        /// <summary>
        /// Runs the enumeration. Its DoWork and RunWorkerCompleted handlers are wired in
        /// InitializeComponent.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundFillSqlServers;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripList;
        private System.Windows.Forms.ToolStripMenuItem toolStripCheckSelected;
        private System.Windows.Forms.ToolStripMenuItem toolStripUncheckSelected;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripCheckAll;
        private System.Windows.Forms.ToolStripMenuItem toolStripUncheckAll;

		#endregion
        #region "Public properties"
        /// <summary>
        /// Returns the ticked names in list order. For example, flags {0,1,1} over {A,B,C} give
        /// {B,C}.
        /// </summary>
        public List<string> SqlServerList
        {
            get
            {
                List<string> SelSqlServerList = new List<String>();
                // Before the enumeration completes, checkedItems is empty, so this returns an
                // empty list.
                for (int i = 0; i < checkedItems.Length; i++)
                {
                    if (checkedItems[i] == 1)
                    {
                        SelSqlServerList.Add ( sqlServerList[i]);
                    }
                }

                return SelSqlServerList;
            }
        }
        #endregion
		#region Constructors
		public DSelectSqlServer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Starts empty, so the completion handler still has a list if the enumeration result
            // is not a string array.
            sqlServerList = new List<String>();
            // A zero-length array lets SqlServerList and CheckIfAnySelected run before the worker
            // finishes, returning nothing and false.
            checkedItems = new int[0];
		}
        #endregion
		#region Public Methods
		#endregion 
		#region Public Properties
		#endregion 
		#region FormEvents
		private void DSelectSqlServer_Load(object sender, System.EventArgs e)
		{
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
            // RunWorkerAsync throws if the worker is already running.
            if (!backgroundFillSqlServers.IsBusy)
            {
                // The dialog stays responsive while the names load, with lblLoading shown over the
                // list.
                this.backgroundFillSqlServers.RunWorkerAsync();
            }         
            // OK stays disabled until at least one server is ticked.
            btnOk.Enabled = false;
            
		}
        #endregion 
        #region ListView handling
        /// <summary>
        /// In virtual mode the list view stores no items. Each row is rebuilt on demand from
        /// sqlServerList and checkedItems. State image 0 shows unticked and 1 shows ticked.
        /// </summary>
        private void lvSqlServer_RetrieveVirtualItem(object sender, System.Windows.Forms.RetrieveVirtualItemEventArgs e)
        {
            // e.ItemIndex is below VirtualListSize, which the completion handler sets equal to
            // sqlServerList.Count and checkedItems.Length.
            e.Item = new System.Windows.Forms.ListViewItem(sqlServerList[e.ItemIndex]);
            e.Item.StateImageIndex = checkedItems[e.ItemIndex] == 0 ? 0 : 1;
            // Image 0 of imageList is the icon for every row.
            e.Item.ImageIndex = 0;
        }
        /// <summary>
        /// Only a click on the check box image toggles the flag; clicks elsewhere on the row just
        /// select it. Only that row is redrawn.
        /// </summary>
        private void lvSqlServer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.ListViewHitTestInfo info = lvSqlServer.HitTest(e.X, e.Y);
            // With CheckBoxes on, the state image is the check box. The hit test tells it apart
            // from a click on the label or icon.
            if (info.Location == System.Windows.Forms.ListViewHitTestLocations.StateImage)
            {
                if (checkedItems[info.Item.Index] == 0)
                    checkedItems[info.Item.Index] = 1;
                else
                    checkedItems[info.Item.Index] = 0;
                // The list view keeps no copy of the state, so the row must be redrawn to make it
                // call RetrieveVirtualItem again.
                lvSqlServer.RedrawItems(info.Item.Index, info.Item.Index, false);
                if (!CheckIfAnySelected())
                    this.btnOk.Enabled = false;
                else
                    this.btnOk.Enabled = true;            
                
            }
        }
        /// <summary>
        /// Only the first selected row is changed, even when several are selected.
        /// </summary>
        private void toolStripCheckSelected_Click(object sender, EventArgs e)
        {
            if (lvSqlServer.SelectedIndices.Count > 0)
                checkedItems[lvSqlServer.SelectedIndices[0]] = 1;
            // Refresh repaints the whole control, so every visible row is rebuilt from the flags.
            lvSqlServer.Refresh();
            this.btnOk.Enabled = true;
        }

        private void toolStripUncheckSelected_Click(object sender, EventArgs e)
        {
            if (lvSqlServer.SelectedIndices.Count > 0)
                checkedItems[lvSqlServer.SelectedIndices[0]] = 0;
            lvSqlServer.Refresh();
            if (!CheckIfAnySelected())
                this.btnOk.Enabled = false;
            else
                this.btnOk.Enabled = true;            
        }

        private void toolStripCheckAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedItems.Length; i++)
                checkedItems[i] = 1;
            lvSqlServer.Refresh();
            this.btnOk.Enabled = true;
        }

        private void toolStripUncheckAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedItems.Length; i++)
                checkedItems[i] = 0;
            lvSqlServer.Refresh();
            this.btnOk.Enabled = false;
        }
        /// <summary>
        /// Space toggles the first selected row. The OK state is recomputed after every key.
        /// </summary>
        private void lvSqlServer_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Space && lvSqlServer.SelectedIndices.Count > 0)
            {

                // Flips that row's flag: 0 becomes 1 and 1 becomes 0.
                checkedItems[lvSqlServer.SelectedIndices[0]] = (checkedItems[lvSqlServer.SelectedIndices[0]] == 0) ? checkedItems[lvSqlServer.SelectedIndices[0]] = 1 : checkedItems[lvSqlServer.SelectedIndices[0]] = 0;
                lvSqlServer.Refresh();
            }
            // This runs for every key, not just Space, so the OK state is reset from the flags
            // after any key press.
            if (!CheckIfAnySelected())
                this.btnOk.Enabled = false;
            else
                this.btnOk.Enabled = true;
        }

        #endregion
        #region backGroundFillSqlServers handling
        /// <summary>
        /// Runs on a worker thread, so it touches no controls and hands the names back through
        /// e.Result.
        /// </summary>
        private void backgroundFillSqlServers_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The enumeration runs off the UI thread, and its return value reaches
            // RunWorkerCompleted through e.Result.
            CommonUtils.SQLInfoEnumerator sqlServerEnum = new CommonUtils.SQLInfoEnumerator();
            e.Result = sqlServerEnum.EnumerateSQLServers();
        }

        /// <summary>
        /// Runs on the UI thread. checkedItems must exist before VirtualListSize is set, because a
        /// nonzero size makes the list view request rows, which reads the flags.
        /// </summary>
        private void backgroundFillSqlServers_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // If DoWork threw, e.Error is set and reading e.Result would throw, so that case
            // becomes null. A result that is not a string array also becomes null. In both cases
            // the previous list, empty at first, is kept.
            string[] sqlServerArr = e.Error == null ? e.Result as string[] : null;
            if (sqlServerArr != null)
            {
                sqlServerList = new List<string>(sqlServerArr);
            }
            // For example, three names give flags {0,0,0} and, after VirtualListSize is set, three
            // rows.
            checkedItems = new int[sqlServerList.Count];

            for (int i = 0; i < checkedItems.Length; i++)
            {
                checkedItems[i] = 0;
            }
            // lblLoading was added to Controls first, so it sits in front of the list. Hiding it
            // uncovers the rows.
            lblLoading.Visible = false;
            lvSqlServer.VirtualListSize = sqlServerList.Count;
            // All new flags are 0, so nothing is ticked yet.
            btnOk.Enabled = false;
        }
        /// <summary>
        /// Returns false for an empty list.
        /// </summary>
        private bool CheckIfAnySelected()
        {
            bool result = false;
            for (int i = 0; i < checkedItems.Length; i++)
            {
                // Stops at the first ticked flag, so the scan is cut short as soon as one is
                // found.
                if (checkedItems[i] == 1)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
        #endregion

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Disposing components also disposes the context menu and image list, which were
				// created with it as their container.
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
        #region Windows Form Designer generated code
        /// <summary>
        /// Sets the list view to detail view with check boxes in virtual mode and wires its key,
        /// mouse and row handlers. btnOk and btnCancel close the dialog with the OK and Cancel
        /// results.
        /// </summary>
        private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSelectSqlServer));
            this.lvSqlServer = new System.Windows.Forms.ListView();
            this.columnHeaderSqlServer = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripCheckSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripUncheckSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripCheckAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripUncheckAll = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblLoading = new System.Windows.Forms.Label();
            this.backgroundFillSqlServers = new System.ComponentModel.BackgroundWorker();
            this.contextMenuStripList.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvSqlServer
            // 
            this.lvSqlServer.CheckBoxes = true;
            this.lvSqlServer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSqlServer});
            this.lvSqlServer.ContextMenuStrip = this.contextMenuStripList;
            this.lvSqlServer.FullRowSelect = true;
            resources.ApplyResources(this.lvSqlServer, "lvSqlServer");
            this.lvSqlServer.Name = "lvSqlServer";
            this.lvSqlServer.SmallImageList = this.imageList;
            this.lvSqlServer.UseCompatibleStateImageBehavior = false;
            this.lvSqlServer.View = System.Windows.Forms.View.Details;
            this.lvSqlServer.VirtualMode = true;
            this.lvSqlServer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvSqlServer_KeyDown);
            this.lvSqlServer.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvSqlServer_RetrieveVirtualItem);
            this.lvSqlServer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvSqlServer_MouseDown);
            // 
            // columnHeaderSqlServer
            // 
            resources.ApplyResources(this.columnHeaderSqlServer, "columnHeaderSqlServer");
            // 
            // contextMenuStripList
            // 
            this.contextMenuStripList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripCheckSelected,
            this.toolStripUncheckSelected,
            this.toolStripSeparator1,
            this.toolStripCheckAll,
            this.toolStripUncheckAll});
            this.contextMenuStripList.Name = "contextMenuStripList";
            resources.ApplyResources(this.contextMenuStripList, "contextMenuStripList");
            // 
            // toolStripCheckSelected
            // 
            this.toolStripCheckSelected.Name = "toolStripCheckSelected";
            resources.ApplyResources(this.toolStripCheckSelected, "toolStripCheckSelected");
            this.toolStripCheckSelected.Click += new System.EventHandler(this.toolStripCheckSelected_Click);
            // 
            // toolStripUncheckSelected
            // 
            this.toolStripUncheckSelected.Name = "toolStripUncheckSelected";
            resources.ApplyResources(this.toolStripUncheckSelected, "toolStripUncheckSelected");
            this.toolStripUncheckSelected.Click += new System.EventHandler(this.toolStripUncheckSelected_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripCheckAll
            // 
            this.toolStripCheckAll.Name = "toolStripCheckAll";
            resources.ApplyResources(this.toolStripCheckAll, "toolStripCheckAll");
            this.toolStripCheckAll.Click += new System.EventHandler(this.toolStripCheckAll_Click);
            // 
            // toolStripUncheckAll
            // 
            this.toolStripUncheckAll.Name = "toolStripUncheckAll";
            resources.ApplyResources(this.toolStripUncheckAll, "toolStripUncheckAll");
            this.toolStripUncheckAll.Click += new System.EventHandler(this.toolStripUncheckAll_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "DbServer16.ico");
            this.imageList.Images.SetKeyName(1, "db16.ico");
            this.imageList.Images.SetKeyName(2, "Template.ico");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // lblLoading
            // 
            resources.ApplyResources(this.lblLoading, "lblLoading");
            this.lblLoading.BackColor = System.Drawing.Color.White;
            this.lblLoading.Name = "lblLoading";
            // 
            // backgroundFillSqlServers
            // 
            this.backgroundFillSqlServers.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundFillSqlServers_DoWork);
            this.backgroundFillSqlServers.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundFillSqlServers_RunWorkerCompleted);
            // 
            // DSelectSqlServer
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblLoading);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvSqlServer);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DSelectSqlServer";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DSelectSqlServer_Load);
            this.contextMenuStripList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    #endregion


    }
}
