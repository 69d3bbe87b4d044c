/*
 * A dialog for choosing event IDs, either by ticking them in a three-level tree (log, folder,
 * event) or by typing a numeric range. The constructor fills the tree from DbStructureInfo before
 * the form loads, and Load then enables whichever input matches the checked radio button. Ticks
 * are kept as state-image indices rather than TreeNode.Checked, so clicks, the EventsList setter
 * and the parent-state recomputation all read and write StateImageIndex. Callers set and read
 * SelectedEvents, whose value is either a comma-separated ID list or a "begin - end" range, and OK
 * closes the dialog only after ValidateData passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.PropertyPage;
using selmcrmi.DbStructure;
using ScanningProfiles.Properties;

namespace ScanningProfiles
{
    public partial class DSelectEvents : Form
    {
        PropertyPageHeader propertyPageHeader1;
        RadioButton rbSelectEvents;
        RadioButton rbRange;
        TreeView tvEvents;

        ImageList imageList, imageListStates;
        /// <summary>
        /// These three indices follow the key order of imageListStates set in InitializeComponent
        /// (Uncheck, check, MiddleCheck); changing either side alone breaks every state comparison
        /// below.
        /// </summary>
        int uncheckedImageIndex = 0;
        int checkedImageIndex = 1;
        int middleCheckImageIndex = 2;

        DbStructureInfo logsInfo = new DbStructureInfo();

        Button btnOK;
        Button btnCancel;
        private TextBox edRange;
        private Container components = null;

        #region Construction and Initialization Section

        public DSelectEvents()
        {
            InitializeComponent();
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // The tree is filled here, not in Load, so a caller can assign SelectedEvents between
            // construction and ShowDialog and find the nodes already present.
            LoadEventsLogs();
        }

        void DSelectEvents_Load(object sender, EventArgs e)
        {
            UpdateDialog();
        }

        // Загрузка журналов событий
        void LoadEventsLogs()
        {
            ArrayList infoLogs = logsInfo.GetLogTablesInfo(LogType.LT_EVENT);

            foreach (LogTableInfo logInfo in infoLogs)
            {
                TreeNode node = tvEvents.Nodes.Add(logInfo.DisplayString);
                // Image index 1 is the folder image in imageList; event leaves use index 0.
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                node.StateImageIndex = uncheckedImageIndex;

                // A log node is kept only when at least one of its folders survived with events,
                // so every remaining log has exactly three levels, which EventsList relies on.
                int folders = LoadFolders(logInfo.Id, node);
                if (folders == 0)
                    tvEvents.Nodes.Remove(node);
                else
                    node.Expand();
            }
            if (tvEvents.Nodes.Count > 0)
                tvEvents.SelectedNode = tvEvents.Nodes[0];
        }

        /// <summary>
        /// Adds one node per folder of the log and removes each folder that gets no events,
        /// returning the number kept.
        /// </summary>
        int LoadFolders(int logId, TreeNode parent)
        {
            int folders = 0;
            ArrayList infoFolders = logsInfo.GetEventsFolders(logId);
            foreach (EventsFolder folderInfo in infoFolders)
            {
                TreeNode node = parent.Nodes.Add(folderInfo.Name);
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                node.StateImageIndex = uncheckedImageIndex;

                int events = LoadEvents(folderInfo.Id, node);
                if (events == 0)
                    parent.Nodes.Remove(node);
                else
                    folders++;
            }
            return folders;
        }

        int LoadEvents(int folderId, TreeNode parent)
        {
            int events = 0;
            ArrayList infoEvents = logsInfo.GetEventsInfo(folderId);
            foreach (EventInfo eventInfo in infoEvents)
            {
                TreeNode node = parent.Nodes.Add(eventInfo.EventId + " - " + eventInfo.Description);
                node.ImageIndex = 0;
                node.SelectedImageIndex = 0;
                node.StateImageIndex = uncheckedImageIndex;
                // The event ID is stored in Tag as a boxed int; EventsList casts it back with
                // (int), so Tag must hold nothing else on leaf nodes.
                node.Tag = eventInfo.EventId;
                events++;
            }
            return events;
        }


        #endregion


        #region Properties

        /// <summary>
        /// Walks exactly log, folder and event levels and works only on the leaves; folder and log
        /// states are derived from them.
        /// </summary>
        string EventsList
        {
            get
            {
                string events = "";
                foreach (TreeNode parentNode in tvEvents.Nodes)
                {
                    foreach (TreeNode node2 in parentNode.Nodes)
                    {
                        foreach (TreeNode node3 in node2.Nodes)
                        {
                            if (node3.StateImageIndex == checkedImageIndex)
                            {
                                // Each ID is prefixed with ", ", so checked IDs 5 and 7 give ", 5,
                                // 7", which the Trim below turns into "5, 7". With nothing checked
                                // the result is an empty string.
                                events = events + ", " + (int) node3.Tag;
                            }
                        }
                    }
                }
                return events.Trim(", ".ToCharArray());
            }
            set
            {
                // Empty pieces from doubled commas are dropped. Convert.ToInt32 accepts
                // surrounding spaces, so "5, 7" yields 5 and 7; pieces that fail to parse become
                // -1 and are skipped, as are zero and negative values.
                string[] events = value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                List<int> checkedEvents = new List<int>();
                int val;
                foreach (string s in events)
                {
                    val = TryConvertToInt(s);
                    if (val > 0) 
                        checkedEvents.Add(val);
                }

                foreach (TreeNode parentNode in tvEvents.Nodes)
                {
                    foreach (TreeNode node2 in parentNode.Nodes)
                    {
                        foreach (TreeNode node3 in node2.Nodes)
                        {
                            // The setter only adds ticks; leaves that are already checked but
                            // absent from the value stay checked.
                            if (checkedEvents.IndexOf((int)node3.Tag) != -1)
                            {
                                node3.StateImageIndex = checkedImageIndex;
                            }
                        }
                        // Recomputes the folder from its leaves, and UpdateNodeState then climbs
                        // on to the log node.
                        UpdateNodeState(node2);
                    }
                }
            }
        }

        public string SelectedEvents
        {
            get
            {
                // In range mode the typed text is re-emitted through EventsRange, so "9-3" comes
                // back as "3 - 9".
                if (rbRange.Checked)
                    return Range.ToString();
                else
                    return EventsList;
            }
            set
            {
                // Any hyphen in the value selects range mode; everything else is treated as a
                // comma-separated ID list.
                if (value.IndexOf("-") != -1)
                {
                    rbRange.Checked = true;
                    edRange.Text = value;
                }
                else
                {
                    rbSelectEvents.Checked = true;
                    EventsList = value;
                }
            }
        }

        EventsRange Range
        {
            get
            {
                try
                {
                    // Parse errors are turned into null here, which ValidateData uses to reject
                    // the range.
                    return EventsRange.Parse(edRange.Text);
                }
                catch
                {
                    return null;
                }
            }
        }

        #endregion


        class EventsRange
        {
            int beginEvent, endEvent;

            public EventsRange(int event1, int event2)
            {
                beginEvent = event1;
                endEvent = event2;
            }

            public int BeginEvent
            {
                get { return beginEvent; }
                set { beginEvent = value; }
            }

            public int EndEvent
            {
                get { return endEvent; }
                set { endEvent = value; }
            }


            /// <summary>
            /// Spaces are removed before splitting, so "10 - 20" and "10-20" parse alike. A string
            /// without a hyphen leaves ss[1] out of range, and that failure, like a non-numeric
            /// part, is rethrown as ArgumentException. Parts after the second hyphen are ignored.
            /// The bounds are reordered so BeginEvent is never greater than EndEvent.
            /// </summary>
            public static EventsRange Parse(string s)
            {
                int[] nums = new int[2];
                s = s.Replace(" ", "");
                string[] ss = s.Split('-');
                try
                {
                    nums[0] = Int32.Parse(ss[0]);
                    nums[1] = Int32.Parse(ss[1]);
                }
                catch
                {
                    throw new ArgumentException(string.Format("The provided string {0} is not a valid events range", s));
                }
                return new EventsRange((Math.Min(nums[0], nums[1])), (Math.Max(nums[0], nums[1])));
            }

            public override string ToString()
            {
                return beginEvent + " - " + endEvent;
            }
        }


        /// <summary>
        /// Derives a node's state from its direct children: all unchecked gives unchecked, all
        /// checked gives checked, and any mix or any middle-state child gives the middle state. A
        /// node with no children keeps both flags true and becomes unchecked. It then repeats the
        /// calculation for each ancestor, so the whole path to the root stays consistent.
        /// </summary>
        void UpdateNodeState(TreeNode parentNode)
        {
            bool
                allChecked = true,
                allUnchecked = true;

            foreach (TreeNode node in parentNode.Nodes)
            {
                if (node.StateImageIndex == middleCheckImageIndex)
                {
                    allChecked = false;
                    allUnchecked = false;
                }
                if (node.StateImageIndex == uncheckedImageIndex)
                    allChecked = false;
                else
                    allUnchecked = false;
            }
            if (allUnchecked) 
                parentNode.StateImageIndex = uncheckedImageIndex;
            else if (allChecked)
                parentNode.StateImageIndex = checkedImageIndex;
            else
                parentNode.StateImageIndex = middleCheckImageIndex;

            if (parentNode.Parent != null)
            {
                UpdateNodeState(parentNode.Parent);
            }
        }

        /// <summary>
        /// Pushes one state down to every descendant, recursing through all levels below the given
        /// node.
        /// </summary>
        void UpdateParentNodeState(TreeNode parentNode, int state)
        {
            foreach (TreeNode node in parentNode.Nodes)
            {
                node.StateImageIndex = state;
                if(node.Nodes.Count > 0)
                {
                    UpdateParentNodeState(node, state);
                }
            }
        }

        void UpdateDialog()
        {
            // Only the input belonging to the checked radio button can be edited; both radio
            // handlers and Load call this to keep that true.
            tvEvents.Enabled = rbSelectEvents.Checked;
            edRange.Enabled = rbRange.Checked;
        }


        bool ValidateData()
        {
            // Range mode needs text that EventsRange.Parse accepts, and list mode needs at least
            // one checked leaf; on failure the offending control gets focus and the dialog stays
            // open.
            if (rbRange.Checked && Range == null)
            {
                MsgBox.Show(Resources.InvalidEventsRange, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edRange.Focus();
                return false;
            }
            else if (rbSelectEvents.Checked && EventsList.Length == 0)
            {
                MsgBox.Show(Resources.InvalidEventsSelection, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tvEvents.Focus();
                return false;
            }
            return true;
        }

        #region Helper Methods

        int TryConvertToInt(string s)
        {
            try
            {
                return Convert.ToInt32(s);
            }
            catch
            {
                return -1;
            }
        }

        #endregion

        #region Event handlers

        void tvEvents_MouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown (e);
            TreeViewHitTestInfo info = tvEvents.HitTest(e.X, e.Y);
            // Only a left click on the check image toggles a node; clicks on the label just select
            // it.
            if ((e.Button == MouseButtons.Left) && (info.Location == TreeViewHitTestLocations.StateImage))
            {
                // A node in the middle state is not equal to checkedImageIndex, so clicking it
                // makes it checked.
                if (info.Node.StateImageIndex == checkedImageIndex)
                {
                    info.Node.StateImageIndex = uncheckedImageIndex;
                }
                else
                {
                    info.Node.StateImageIndex = checkedImageIndex;
                }

                // Если есть вложеные ноды, обновить их состояние
                if (info.Node.Nodes.Count > 0)
                {
                    // Descendants take the clicked node's new state first, and ancestors are
                    // recomputed afterwards from the updated children.
                    UpdateParentNodeState(info.Node, info.Node.StateImageIndex);
                }
                if (info.Node.Parent != null)
                {
                    UpdateNodeState(info.Node.Parent);
                }
            }
        }

        void rbSelectEvents_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDialog();
        } 
 
        void rbRange_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDialog();
        } 
 
        void btnOK_Click(object sender, EventArgs e)
        {
            // Проверка данных
            if (ValidateData())
            {
                // Setting DialogResult closes the modal dialog; Cancel closes it through the
                // DialogResult set on btnCancel in InitializeComponent.
                DialogResult = DialogResult.OK;
            }
        }
        #endregion

        #region Resources Cleaning

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components owns the two image lists created in InitializeComponent.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
