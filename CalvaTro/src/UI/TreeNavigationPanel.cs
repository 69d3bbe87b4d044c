/*
 * Wraps a designer-built TreeView inside a NavigationPanel, so host forms work with the panel
 * instead of reaching into the inner tree. Most properties and methods pass straight through to
 * navigationTree. Each private tree handler re-raises a matching public event when someone has
 * subscribed. AutoResize sizes the panel to its visible node rows by adding up node bounds
 * recursively. A right mouse press also selects the node under the cursor before any context menu
 * opens.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace CalvaTro.UI
{
    public partial class TreeNavigationPanel : NavigationPanel
    {
        public TreeNavigationPanel()
        {
            InitializeComponent();
        }

        // Exposed Properties
        [Category("TreeView")]
        public ImageList Images
        {
            get { return this.navigationTree.ImageList; }
            set { this.navigationTree.ImageList = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("TreeView")] 
        public TreeNodeCollection Nodes
        {
            get { return this.navigationTree.Nodes; }
            // Replaces the tree's nodes by clearing them first and then adding each node from the
            // given collection, in order.
            set
            {
                navigationTree.Nodes.Clear();
                foreach (TreeNode node in value)
                {
                    this.navigationTree.Nodes.Add(node);
                }
            }
        }
        [Browsable(false)]
        public TreeNode SelectedNode
        {
            get { return this.navigationTree.SelectedNode; }
            set { this.navigationTree.SelectedNode = value; }
        }
        [Category("TreeView")]
        public bool HotTracking
        {
            get { return this.navigationTree.HotTracking; }
            set { this.navigationTree.HotTracking = value; }
        }
        [Category("TreeView")]
        public bool ShowRootLines
        {
            get { return this.navigationTree.ShowRootLines; }
            set 
            {
                // Besides toggling the lines, this shifts the tree horizontally, so the offset
                // changes whenever this property is set.
                if (value == true)
                    navigationTree.Left = 5;
                else
                    navigationTree.Left = 9; 
                this.navigationTree.ShowRootLines = value; }
        }
        [Category("TreeView")]
        public bool ShowLines
        {
            get { return this.navigationTree.ShowLines; }
            set { this.navigationTree.ShowLines = value; }
        }
        [Category("TreeView")]
        public bool LabelEdit
        {
            get { return this.navigationTree.LabelEdit; }
            set { this.navigationTree.LabelEdit = value; }
        }
        [Category("TreeView")]
        public ContextMenuStrip TreeContextMenu
        {
            get { return this.navigationTree.ContextMenuStrip; }
            set { this.navigationTree.ContextMenuStrip = value; }
        }

        [Category("TreeView")]
        public System.Collections.IComparer NodeSorter
        {
            get { return this.navigationTree.TreeViewNodeSorter; }
            set { this.navigationTree.TreeViewNodeSorter = value; }
        }

        // events exposed
        [Category("TreeView")] public event TreeViewEventHandler AfterSelect;
        [Category("TreeView")] public event TreeViewCancelEventHandler BeforeSelect;
        [Category("TreeView")] public event NodeLabelEditEventHandler BeforeLabelEdit;
        [Category("TreeView")] public event NodeLabelEditEventHandler AfterLabelEdit;
        [Category("TreeView")] public event TreeViewCancelEventHandler BeforeExpand;
        [Category("TreeView")] public event TreeViewEventHandler AfterExpand;
        [Category("TreeView")] public event TreeViewEventHandler AfterCollapse;
        [Category("TreeView")] public event KeyEventHandler TreeKeyDown;
        [Category("TreeView")]
        public event DragEventHandler TreeDragOver;
        [Category("TreeView")]
        public event DragEventHandler TreeDragDrop;
        [Category("TreeView")]
        public event DragEventHandler TreeDragEnter;
        [Category("TreeView")]
        public event EventHandler TreeDragLeave;
        [Category("TreeView")]
        public event EventHandler TreeItemDrag;

        #region Public Methods

        /// <summary>
        /// Sizes the panel so the tree shows all its rows, clamped between the two limits. If
        /// maxHeight is below minHeight, minHeight wins.
        /// </summary>
        public void AutoResize(int minHeight, int maxHeight)
        {
            //if user wants all the tree nodes to be visible then this function would be used
            if (maxHeight < minHeight)
                maxHeight = minHeight;
            int treeHeight = CalculateTreeHeight();
            // The panel's chrome around the tree, such as the title label, keeps its size. For
            // example, a panel of 200 holding a tree of 180 has 20 of chrome, so content of 100
            // gives 120, which is kept when the limits are 50 and 300.
            int autoResizedHeight = this.Height - navigationTree.Height + treeHeight;
            if (autoResizedHeight >= minHeight)
            {
                if (autoResizedHeight <= maxHeight)
                    this.Height = autoResizedHeight;
                else
                    this.Height = maxHeight;
            }
            else
                //if the new height is less than the min height then set this height to min height
                this.Height = minHeight;
        }
        /// <summary>
        /// Takes a point in the tree's client coordinates and reports which node, and which part of
        /// it, lies there.
        /// </summary>
        public TreeViewHitTestInfo TreeHitTest(Point pnt)
        {
            return this.navigationTree.HitTest(pnt);
        }
        /// <summary>
        /// Converts a screen point, such as the X and Y of a DragEventArgs, into tree coordinates
        /// so it can be passed to TreeHitTest or GetNodeAt.
        /// </summary>
        public Point TreeviewPointToClient(Point pnt)
        {
            return this.navigationTree.PointToClient(pnt);
        }

        #endregion

        /// <summary>
        /// Only root nodes are always counted. A root's children are added only when that root is
        /// expanded and has children.
        /// </summary>
        private int CalculateTreeHeight()
        {
            int sum = 0;
            foreach (TreeNode node in navigationTree.Nodes)
            {
                sum += node.Bounds.Height;
                if (node.IsExpanded && node.Nodes.Count > 0)
                {
                    sum += CalculateTreeHeightHelper(node);				
                }
            }
            return sum + 17; // 17 for padding
        }
		public void Sort()
		{
			this.navigationTree.Sort();
		}
		/// <summary>
		/// Adds the bounds height of every descendant at all depths by recursing into each child,
		/// without checking IsExpanded.
		/// </summary>
		private int CalculateTreeHeightHelper(TreeNode parentNode)
        {
            int sum = 0;
            foreach (TreeNode childNode in parentNode.Nodes)
            {
                sum += childNode.Bounds.Height;
                sum += CalculateTreeHeightHelper(childNode);
            }
            return sum;
        }
        #region ...delegates

        /// <summary>
        /// Call this before bulk node changes and pair it with ResumeTreeLayout, so the tree lays
        /// itself out once instead of on every change.
        /// </summary>
        public void SuspendTreeLayout()
        {
            this.navigationTree.SuspendLayout();
        }
        public void ResumeTreeLayout()
        {
            this.navigationTree.ResumeLayout();
        }
        public Point TreePointToClient(Point p)
        {
            return navigationTree.PointToClient(p);
        }
        /// <summary>
        /// Starts a drag with the tree as the source, typically from a TreeItemDrag handler, and
        /// returns the effect the drop target chose.
        /// </summary>
        public DragDropEffects DoTreeDragAndDrop(object data, DragDropEffects allowedEffects)
        {
            return navigationTree.DoDragDrop(data, allowedEffects);
        }

        #endregion


        #region ...events

        /// <summary>
        /// Unlike the other forwarders, this one passes the panel as the sender rather than the
        /// inner tree.
        /// </summary>
        private void navigationTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (AfterSelect != null)
                AfterSelect(this, e);
        }
        /// <summary>
        /// Passing e through unchanged lets a subscriber set CancelEdit and veto the edit.
        /// </summary>
        private void navigationTree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (BeforeLabelEdit != null)
                BeforeLabelEdit(sender, e);
        }
        private void navigationTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (AfterLabelEdit != null)
                AfterLabelEdit(sender, e);
        }
        /// <summary>
        /// Subscribers receive the same TreeViewCancelEventArgs, so setting Cancel here stops the
        /// expansion, which makes this a place to fill child nodes on demand.
        /// </summary>
        private void navigationTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (BeforeExpand != null)
                BeforeExpand(sender, e);
        }
        private void navigationTree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (this.AfterExpand != null)
                this.AfterExpand(sender, e);
        }
        /// <summary>
        /// Setting e.Cancel in a subscriber keeps the current selection.
        /// </summary>
        private void navigationTree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (this.BeforeSelect != null)
                this.BeforeSelect(sender, e);
        }
        private void navigationTree_KeyDown(object sender, KeyEventArgs e)
        {
            if (TreeKeyDown != null)
                TreeKeyDown(sender, e);
        }
        private void navigationTree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            if (this.AfterCollapse != null)
                this.AfterCollapse(sender, e);
        }
        private void navigationTree_MouseUp(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// By default a right click does not move the selection, so selecting here makes a context
        /// menu act on the clicked node. Right clicks on empty space leave the selection as it was.
        /// </summary>
        private void navigationTree_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode nodeAtPoint = navigationTree.GetNodeAt(e.X, e.Y);
                if (nodeAtPoint != null)
                {
                    navigationTree.SelectedNode = nodeAtPoint;
                }
            }
        }
        /// <summary>
        /// Subscribers handle the drop themselves and can use TreeviewPointToClient with
        /// TreeHitTest to find the target node.
        /// </summary>
        private void navigationTree_DragDrop(object sender, DragEventArgs e)
        {
            if (TreeDragDrop != null)
                TreeDragDrop(sender, e);
        }

        private void navigationTree_DragEnter(object sender, DragEventArgs e)
        {
            if (TreeDragEnter != null)
                TreeDragEnter(sender, e);
        }

        private void navigationTree_DragLeave(object sender, EventArgs e)
        {
            if (TreeDragLeave != null)
                TreeDragLeave(sender, e);
        }

        /// <summary>
        /// Subscribers must set e.Effect while dragging over the tree, because a drop is refused
        /// when the effect stays None.
        /// </summary>
        private void navigationTree_DragOver(object sender, DragEventArgs e)
        {
            if (TreeDragOver != null)
                TreeDragOver(sender, e);
        }

        /// <summary>
        /// The public event is typed as EventHandler, so subscribers cast the args to
        /// ItemDragEventArgs to reach the dragged item and mouse button.
        /// </summary>
        private void navigationTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (TreeItemDrag != null)
                TreeItemDrag(sender, e);
        }

        #endregion

    }
}
