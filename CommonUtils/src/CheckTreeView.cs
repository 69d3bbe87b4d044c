using System;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	/// Tree view with a check box per node; checking a node checks or clears all the nodes
	/// below it.
	/// </summary>
	public class CheckTreeView : TreeView
	{
		public CheckTreeView()
		{
			CheckBoxes = true;
		}

		protected override void OnAfterCheck(TreeViewEventArgs e)
		{
			base.OnAfterCheck(e);
			// Only a user's check spreads; the checks set here come back with Action Unknown.
			if (e.Action != TreeViewAction.Unknown)
				CheckChildren(e.Node, e.Node.Checked);
		}

		private static void CheckChildren(TreeNode node, bool check)
		{
			foreach (TreeNode child in node.Nodes)
			{
				if (child.Checked != check)
					child.Checked = check;
				CheckChildren(child, check);
			}
		}
	}
}
