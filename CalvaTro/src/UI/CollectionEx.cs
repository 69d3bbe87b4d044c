/*
 * Collection that raises Change after every insert, removal, replacement or clear. AddRange goes
 * through Add one item at a time, so Change fires once per item, in array order. Change is raised
 * with null event args.
 */
using System;
using System.Collections.ObjectModel;


namespace CalvaTro.UI
{
	public class CollectionEx<T> : Collection<T>
	{
		public CollectionEx()
			: base()
		{ 
		}


		public event EventHandler Change;

		/// <summary>
		/// Adds the items in order (designers fill ActionsList with it).
		/// </summary>
		public void AddRange(T[] items)
		{
			foreach (T item in items)
				this.Add(item);
		}


		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			this.OnChange();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			this.OnChange();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			this.OnChange();
		}

		protected override void SetItem(int index, T item)
		{
			base.SetItem(index, item);
			this.OnChange();
		}

		private void OnChange()
		{
			if (this.Change != null)
				this.Change(this, null);
		}
	}
}
