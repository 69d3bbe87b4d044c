namespace CalvaTro.UI
{
    partial class TreeNavigationPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeNavigationPanel));
            this.navigationTree = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // navigationTree
            // 
            this.navigationTree.AllowDrop = true;
            resources.ApplyResources(this.navigationTree, "navigationTree");
            this.navigationTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.navigationTree.HideSelection = false;
            this.navigationTree.HotTracking = true;
            this.navigationTree.ItemHeight = 17;
            this.navigationTree.Name = "navigationTree";
            this.navigationTree.ShowRootLines = false;
            this.navigationTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.navigationTree_AfterCollapse);
            this.navigationTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.navigationTree_DragDrop);
            this.navigationTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.navigationTree_BeforeExpand);
            this.navigationTree.DragOver += new System.Windows.Forms.DragEventHandler(this.navigationTree_DragOver);
            this.navigationTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.navigationTree_AfterLabelEdit);
            this.navigationTree.DragLeave += new System.EventHandler(this.navigationTree_DragLeave);
            this.navigationTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.navigationTree_AfterSelect);
            this.navigationTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.navigationTree_MouseUp);
            this.navigationTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.navigationTree_DragEnter);
            this.navigationTree.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.navigationTree_BeforeLabelEdit);
            this.navigationTree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.navigationTree_BeforeSelect);
            this.navigationTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.navigationTree_KeyDown);
            this.navigationTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.navigationTree_AfterExpand);
            this.navigationTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.navigationTree_ItemDrag);
            this.navigationTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.navigationTree_MouseDown);
            // 
            // TreeNavigationPanel
            // 
            this.Controls.Add(this.navigationTree);
            this.Name = "TreeNavigationPanel";
            this.Controls.SetChildIndex(this.labelTitle, 0);
            this.Controls.SetChildIndex(this.navigationTree, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        protected System.Windows.Forms.TreeView navigationTree;
    }
}
