using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CommonUtils.Wizard
{
	/// <summary>
	/// One page of a Wizard.
	/// </summary>
	public class WizardPage : Panel
	{
		private bool isFinishPage = false;

		/// <summary>
		/// Raised when Next leaves the page; e.Page is where the wizard goes.
		/// </summary>
		public event PageEventHandler CloseFromNext;

		/// <summary>
		/// Raised when Back leaves the page; e.Page is where the wizard goes.
		/// </summary>
		public event PageEventHandler CloseFromBack;

		/// <summary>
		/// Raised when the page is shown by Next.
		/// </summary>
		public event EventHandler ShowFromNext;

		public WizardPage()
		{
			Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Next on this page finishes the wizard (the button reads Finish).
		/// </summary>
		[Category("Wizard"), DefaultValue(false)]
		public bool IsFinishPage
		{
			get { return isFinishPage; }
			set { isFinishPage = value; }
		}

		internal void OnCloseFromNext(PageEventArgs e)
		{
			if (CloseFromNext != null)
				CloseFromNext(this, e);
		}

		internal void OnCloseFromBack(PageEventArgs e)
		{
			if (CloseFromBack != null)
				CloseFromBack(this, e);
		}

		internal void OnShowFromNext()
		{
			if (ShowFromNext != null)
				ShowFromNext(this, EventArgs.Empty);
		}
	}
}
