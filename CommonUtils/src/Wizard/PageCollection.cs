using System.Collections.ObjectModel;

namespace CommonUtils.Wizard
{
	/// <summary>
	/// The wizard's pages in the order Next walks them.
	/// </summary>
	public class PageCollection : Collection<WizardPage>
	{
		private Wizard owner;

		internal PageCollection(Wizard owner)
		{
			this.owner = owner;
		}

		public void AddRange(WizardPage[] pages)
		{
			foreach (WizardPage page in pages)
				Add(page);
		}

		protected override void InsertItem(int index, WizardPage item)
		{
			base.InsertItem(index, item);
			owner.PageAdded(item);
		}

		protected override void RemoveItem(int index)
		{
			WizardPage page = this[index];
			base.RemoveItem(index);
			owner.PageRemoved(page);
		}
	}
}
