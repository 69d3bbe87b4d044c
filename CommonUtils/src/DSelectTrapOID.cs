using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using selmcrmi.SnmpInfo;

namespace CommonUtils
{
	/// <summary>
	/// Lets the user pick a trap OID from the SNMP OID tree (SnmpInfoMgr). TrapOid holds the
	/// chosen OID after OK.
	/// </summary>
	public class DSelectTrapOID : Form
	{
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TreeView treeOids;
		private System.Windows.Forms.Label lblOid;
		private System.Windows.Forms.TextBox edOid;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.IContainer components = null;

		public DSelectTrapOID()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The chosen OID.
		/// </summary>
		public string TrapOid
		{
			// Trimmed, so an OID of only spaces counts as empty for the OK button and for
			// double-click.
			get { return edOid.Text.Trim(); }
		}

		private void DSelectTrapOID_Load(object sender, EventArgs e)
		{
			// BeginUpdate stops the tree from repainting once per added node.
			treeOids.BeginUpdate();
			try
			{
				SnmpOid root = SnmpInfoMgr.LoadSnmpInfo();
				// A null root or a load failure leaves the tree empty or partly filled. An OID can
				// still be typed by hand.
				if (root != null)
					AddNode(treeOids.Nodes, root);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
			}
			finally
			{
				treeOids.EndUpdate();
			}
		}

		private static void AddNode(TreeNodeCollection nodes, SnmpOid oid)
		{
			// Name "x" with Oid "1.2.3" gives "x (1.2.3)". An empty name gives "1.2.3".
			TreeNode node = nodes.Add(string.IsNullOrEmpty(oid.Name) ? oid.Oid : oid.Name + " (" + oid.Oid + ")");
			node.Tag = oid;
			if (oid.SubItems == null)
				return;
			for (int i = 0; i < oid.SubItems.Count; i++)
				AddNode(node.Nodes, oid.SubItems[i]);
		}

		private void treeOids_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// A node without a SnmpOid tag leaves the typed OID unchanged.
			SnmpOid oid = e.Node.Tag as SnmpOid;
			if (oid != null)
				edOid.Text = oid.Oid;
		}

		private void treeOids_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Only a leaf closes the dialog on double-click. Double-clicking an inner node just
			// expands or collapses it.
			if (e.Node.Nodes.Count == 0 && TrapOid.Length > 0)
			{
				DialogResult = DialogResult.OK;
			}
		}

		private void edOid_TextChanged(object sender, EventArgs e)
		{
			btnOK.Enabled = TrapOid.Length > 0;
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
			this.lblDescription = new System.Windows.Forms.Label();
			this.treeOids = new System.Windows.Forms.TreeView();
			this.lblOid = new System.Windows.Forms.Label();
			this.edOid = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(12, 9);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(381, 18);
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "Select the trap OID:";
			// 
			// treeOids
			// 
			this.treeOids.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.treeOids.HideSelection = false;
			this.treeOids.Location = new System.Drawing.Point(12, 30);
			this.treeOids.Name = "treeOids";
			this.treeOids.Size = new System.Drawing.Size(381, 220);
			this.treeOids.TabIndex = 1;
			this.treeOids.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeOids_AfterSelect);
			this.treeOids.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeOids_NodeMouseDoubleClick);
			// 
			// lblOid
			// 
			this.lblOid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblOid.AutoSize = true;
			this.lblOid.Location = new System.Drawing.Point(12, 259);
			this.lblOid.Name = "lblOid";
			this.lblOid.TabIndex = 2;
			this.lblOid.Text = "&OID:";
			// 
			// edOid
			// 
			this.edOid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.edOid.Location = new System.Drawing.Point(50, 256);
			this.edOid.Name = "edOid";
			this.edOid.Size = new System.Drawing.Size(343, 20);
			this.edOid.TabIndex = 3;
			this.edOid.TextChanged += new System.EventHandler(this.edOid_TextChanged);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(237, 286);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(318, 286);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// DSelectTrapOID
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(405, 321);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.edOid);
			this.Controls.Add(this.lblOid);
			this.Controls.Add(this.treeOids);
			this.Controls.Add(this.lblDescription);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DSelectTrapOID";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Trap OID";
			this.Load += new System.EventHandler(this.DSelectTrapOID_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
