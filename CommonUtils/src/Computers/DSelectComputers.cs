using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.Computers
{
	/// <summary>
	/// Lets the user check computers of the known domains. Refresh looks for domains and
	/// computers again and adds what it finds to Domains (the caller saves them).
	/// SelectedComputers holds the checked names after OK.
	/// </summary>
	public class DSelectComputers : Form
	{
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TreeView treeComputers;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.IContainer components = null;

		private Domains domains = new Domains();
		private List<string> selectedComputers = new List<string>();

		public DSelectComputers()
		{
			InitializeComponent();
		}

		public Domains Domains
		{
			get { return domains; }
			// Null becomes an empty collection, so FillTree and Refresh never see null.
			set { domains = value != null ? value : new Domains(); }
		}

		public List<string> SelectedComputers
		{
			get { return selectedComputers; }
		}

		private void FillTree()
		{
			treeComputers.BeginUpdate();
			// The tree is rebuilt from Domains, so a refresh loses the current check marks.
			treeComputers.Nodes.Clear();
			foreach (Domain domain in domains)
			{
				TreeNode domainNode = treeComputers.Nodes.Add(domain.Name);
				foreach (Computer computer in domain.Computers)
				{
					TreeNode node = domainNode.Nodes.Add(computer.Name);
					node.Tag = computer;
				}
				domainNode.Expand();
			}
			treeComputers.EndUpdate();
		}

		private void DSelectComputers_Load(object sender, EventArgs e)
		{
			FillTree();
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				// Any failure is logged, and the tree is refilled with whatever was found before
				// it.
				EnumerateComputers.RetrieveDomains(domains);
				foreach (Domain domain in domains)
					EnumerateComputers.RetrieveComputers(domain);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			FillTree();
		}

		private void treeComputers_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Checking a domain checks its computers.
			if (e.Action != TreeViewAction.Unknown)
			{
				foreach (TreeNode child in e.Node.Nodes)
					child.Checked = e.Node.Checked;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Only computer nodes are read, and a name found under two domains is kept once.
			// Cancel leaves the previous list.
			selectedComputers = new List<string>();
			foreach (TreeNode domainNode in treeComputers.Nodes)
			{
				foreach (TreeNode node in domainNode.Nodes)
				{
					if (node.Checked && !selectedComputers.Contains(node.Text))
						selectedComputers.Add(node.Text);
				}
			}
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
			this.treeComputers = new System.Windows.Forms.TreeView();
			this.btnRefresh = new System.Windows.Forms.Button();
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
			this.lblDescription.Text = "Select the computers to add:";
			// 
			// treeComputers
			// 
			this.treeComputers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.treeComputers.CheckBoxes = true;
			this.treeComputers.HideSelection = false;
			this.treeComputers.Location = new System.Drawing.Point(12, 30);
			this.treeComputers.Name = "treeComputers";
			this.treeComputers.Size = new System.Drawing.Size(381, 240);
			this.treeComputers.TabIndex = 1;
			this.treeComputers.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeComputers_AfterCheck);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnRefresh.Location = new System.Drawing.Point(12, 280);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(75, 23);
			this.btnRefresh.TabIndex = 2;
			this.btnRefresh.Text = "&Refresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(237, 280);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(318, 280);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// DSelectComputers
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(405, 315);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.treeComputers);
			this.Controls.Add(this.lblDescription);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DSelectComputers";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Computers";
			this.Load += new System.EventHandler(this.DSelectComputers_Load);
			this.ResumeLayout(false);
		}
	}
}
