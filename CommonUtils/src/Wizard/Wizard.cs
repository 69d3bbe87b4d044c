using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.Wizard
{
	/// <summary>
	/// Wizard control: shows one page of Pages at a time above Back / Next / Cancel. Next raises
	/// the page's CloseFromNext (whose e.Page may redirect or keep the wizard on the page) and
	/// ends the wizard with OK on a finish page or the last page; Cancel raises CloseFromCancel
	/// and, unless cancelled, ends it with Cancel.
	/// </summary>
	public class Wizard : UserControl
	{
		public System.Windows.Forms.Button btnNext;
		public System.Windows.Forms.Button btnBack;
		public System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Label separator;
		private System.ComponentModel.IContainer components = null;

		private PageCollection pages;
		private WizardPage activePage;
		private bool isDisableButtons = false;

		private const string NextText = "&Next >";
		private const string FinishText = "&Finish";

		/// <summary>
		/// Raised by Cancel before the wizard closes; e.Cancel keeps it open.
		/// </summary>
		public event CancelEventHandler CloseFromCancel;

		public Wizard()
		{
			pages = new PageCollection(this);
			InitializeComponent();
		}

		[Category("Wizard"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PageCollection Pages
		{
			get { return pages; }
		}

		[Category("Wizard"), DefaultValue(true)]
		public bool NextEnabled
		{
			get { return btnNext.Enabled; }
			set { btnNext.Enabled = value; }
		}

		[Category("Wizard"), DefaultValue(true)]
		public bool BackEnabled
		{
			get { return btnBack.Enabled; }
			set { btnBack.Enabled = value; }
		}

		[Category("Wizard"), DefaultValue(true)]
		public bool CancelEnabled
		{
			get { return btnCancel.Enabled; }
			set { btnCancel.Enabled = value; }
		}

		/// <summary>
		/// While true, the page shown next keeps Back and Next disabled (a page doing background
		/// work); EnableButtons turns them on again.
		/// </summary>
		[Category("Wizard"), DefaultValue(false)]
		public bool IsDisableButtons
		{
			get { return isDisableButtons; }
			set { isDisableButtons = value; }
		}

		/// <summary>
		/// Enables Back (except on the first page) and Next.
		/// </summary>
		public void EnableButtons()
		{
			btnBack.Enabled = pages.IndexOf(activePage) > 0;
			btnNext.Enabled = true;
		}

		public void EnableCancel()
		{
			btnCancel.Enabled = true;
		}

		public void DisableCancel()
		{
			btnCancel.Enabled = false;
		}

		/// <summary>
		/// Shows the page (one of Pages) as if reached with Next.
		/// </summary>
		public void NextTo(WizardPage page)
		{
			ActivatePage(pages.IndexOf(page), true);
		}

		public void Next()
		{
			int index = pages.IndexOf(activePage);
			if (index < 0)
				return;

			PageEventArgs e = new PageEventArgs(index + 1, pages);
			activePage.OnCloseFromNext(e);

			if (e.PageIndex == index)
				return;
			if (e.PageIndex == index + 1 && (activePage.IsFinishPage || index == pages.Count - 1))
			{
				CloseParent(DialogResult.OK);
				return;
			}
			ActivatePage(e.PageIndex, true);
		}

		public void Back()
		{
			int index = pages.IndexOf(activePage);
			if (index < 0)
				return;

			PageEventArgs e = new PageEventArgs(index - 1, pages);
			activePage.OnCloseFromBack(e);

			if (e.PageIndex == index)
				return;
			ActivatePage(e.PageIndex, false);
		}

		private void CloseParent(DialogResult result)
		{
			Form form = FindForm();
			if (form == null)
				return;
			form.DialogResult = result;
			if (!form.Modal)
				form.Close();
		}

		private void ActivatePage(int index, bool fromNext)
		{
			if (index < 0 || index >= pages.Count)
				return;

			WizardPage page = pages[index];
			if (activePage != null && activePage != page)
				activePage.Visible = false;

			activePage = page;
			page.Visible = true;
			page.BringToFront();

			bool last = page.IsFinishPage || index == pages.Count - 1;
			btnNext.Text = last ? FinishText : NextText;
			btnBack.Enabled = !isDisableButtons && index > 0;
			btnNext.Enabled = !isDisableButtons;

			if (fromNext)
				page.OnShowFromNext();
		}

		internal void PageAdded(WizardPage page)
		{
			if (!Controls.Contains(page))
				Controls.Add(page);
			if (page != activePage)
				page.Visible = false;
		}

		internal void PageRemoved(WizardPage page)
		{
			if (page == activePage)
			{
				activePage = null;
			}
			page.Visible = false;
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			// The button strip docks first so that the pages fill the space above it.
			if (e.Control != pnlButtons && pnlButtons != null && Controls.Contains(pnlButtons))
				Controls.SetChildIndex(pnlButtons, Controls.Count - 1);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (activePage == null && pages.Count > 0)
				ActivatePage(0, true);
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			Next();
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			Back();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			CancelEventArgs args = new CancelEventArgs();
			if (CloseFromCancel != null)
				CloseFromCancel(this, args);
			if (!args.Cancel)
				CloseParent(DialogResult.Cancel);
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
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.separator = new System.Windows.Forms.Label();
			this.btnBack = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Controls.Add(this.btnNext);
			this.pnlButtons.Controls.Add(this.btnBack);
			this.pnlButtons.Controls.Add(this.separator);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 318);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(505, 48);
			this.pnlButtons.TabIndex = 0;
			// 
			// separator
			// 
			this.separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.separator.Dock = System.Windows.Forms.DockStyle.Top;
			this.separator.Location = new System.Drawing.Point(0, 0);
			this.separator.Name = "separator";
			this.separator.Size = new System.Drawing.Size(505, 2);
			this.separator.TabIndex = 3;
			// 
			// btnBack
			// 
			this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBack.Location = new System.Drawing.Point(258, 14);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(75, 23);
			this.btnBack.TabIndex = 0;
			this.btnBack.Text = "< &Back";
			this.btnBack.UseVisualStyleBackColor = true;
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// btnNext
			// 
			this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNext.Location = new System.Drawing.Point(333, 14);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(75, 23);
			this.btnNext.TabIndex = 1;
			this.btnNext.Text = NextText;
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(420, 14);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// Wizard
			// 
			this.Controls.Add(this.pnlButtons);
			this.Name = "Wizard";
			this.Size = new System.Drawing.Size(505, 366);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
