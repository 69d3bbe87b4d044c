using System;

namespace CommonUtils.Wizard
{
	/// <summary>
	/// Arguments of CloseFromNext / CloseFromBack: the page the wizard goes to. A handler sets
	/// Page to send the wizard elsewhere, or to the page being closed to stay on it.
	/// </summary>
	public class PageEventArgs : EventArgs
	{
		private int pageIndex;
		private PageCollection pages;

		public PageEventArgs(int pageIndex, PageCollection pages)
		{
			this.pageIndex = pageIndex;
			this.pages = pages;
		}

		/// <summary>
		/// Index in the wizard's Pages of the page to show next (-1 or Count: none).
		/// </summary>
		public int PageIndex
		{
			get { return pageIndex; }
		}

		public WizardPage Page
		{
			get
			{
				if (pageIndex >= 0 && pageIndex < pages.Count)
					return pages[pageIndex];
				return null;
			}
			set { pageIndex = pages.IndexOf(value); }
		}
	}
}
