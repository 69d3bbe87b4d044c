using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	/// List box whose items have ColumnsCount check boxes each, drawn in columns at the right
	/// (Items[i][col] reads or sets one). Clicking a check box toggles it.
	/// </summary>
	public class MultiCheckListBox : ListBox
	{
		/// <summary>
		/// Each check box column is 60 px wide. The columns fill the right edge of the client area.
		/// </summary>
		private const int ColumnWidth = 60;
		private int columnsCount = 1;
		private CheckItemCollection items;

		/// <summary>
		/// An item: its text and one flag per column.
		/// </summary>
		public class CheckItem
		{
			private string text;
			private bool[] values;

			public CheckItem(string text, int columns)
			{
				this.text = text;
				// The number of columns is fixed here. Items must have at least ColumnsCount
				// columns, because drawing and clicking index every column below ColumnsCount.
				values = new bool[columns];
			}

			public bool this[int column]
			{
				get { return values[column]; }
				set { values[column] = value; }
			}

			public override string ToString()
			{
				return text;
			}
		}

		/// <summary>
		/// The list's items as CheckItem.
		/// </summary>
		public class CheckItemCollection
		{
			private MultiCheckListBox owner;

			internal CheckItemCollection(MultiCheckListBox owner)
			{
				this.owner = owner;
			}

			public CheckItem this[int index]
			{
				// This cast throws for an item that was added through the base Items and is not a
				// CheckItem.
				get { return (CheckItem)owner.BaseItems[index]; }
			}

			public int Count
			{
				get { return owner.BaseItems.Count; }
			}

			public int Add(CheckItem item)
			{
				return owner.BaseItems.Add(item);
			}
		}

		public MultiCheckListBox()
		{
			items = new CheckItemCollection(this);
			// Owner drawing is needed for OnDrawItem to run. Rows are a fixed 18 px high.
			DrawMode = DrawMode.OwnerDrawFixed;
			ItemHeight = 18;
		}

		[DefaultValue(1)]
		public int ColumnsCount
		{
			get { return columnsCount; }
			set
			{
				columnsCount = value;
				Invalidate();
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new CheckItemCollection Items
		{
			get { return items; }
		}

		internal ObjectCollection BaseItems
		{
			get { return base.Items; }
		}

		private Rectangle CheckRect(Rectangle bounds, int column)
		{
			// With a width of 300 and 2 columns, column 0 gives 300 - 120 + 23 = 203 and column 1
			// gives 263. That centres each 13 px box in its 60 px column.
			int x = ClientSize.Width - (columnsCount - column) * ColumnWidth + (ColumnWidth - 13) / 2;
			return new Rectangle(x, bounds.Top + (bounds.Height - 13) / 2, 13, 13);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// OnDrawItem can be called with index -1, for example when the list is empty.
			if (e.Index < 0 || e.Index >= base.Items.Count)
				return;
			e.DrawBackground();
			CheckItem item = base.Items[e.Index] as CheckItem;
			// The text stops where the columns start. Math.Max keeps the width at 0 when the
			// control is narrower than the columns.
			Rectangle textRect = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top, Math.Max(0, ClientSize.Width - columnsCount * ColumnWidth - 2), e.Bounds.Height);
			TextRenderer.DrawText(e.Graphics, base.Items[e.Index].ToString(), e.Font, textRect, e.ForeColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
			// Items that are not CheckItem are drawn with text only.
			if (item != null)
			{
				for (int col = 0; col < columnsCount; col++)
				{
					ControlPaint.DrawCheckBox(e.Graphics, CheckRect(e.Bounds, col),
						item[col] ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
				}
			}
			e.DrawFocusRectangle();
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			int index = IndexFromPoint(e.Location);
			if (index < 0 || index >= base.Items.Count)
				return;
			CheckItem item = base.Items[index] as CheckItem;
			if (item == null)
				return;
			Rectangle bounds = GetItemRectangle(index);
			for (int col = 0; col < columnsCount; col++)
			{
				Rectangle r = CheckRect(bounds, col);
				// The hit area is 21 x 19, a little larger than the 13 px box, to make it easier
				// to click.
				r.Inflate(4, 3);
				if (r.Contains(e.Location))
				{
					item[col] = !item[col];
					Invalidate(bounds);
				}
			}
		}
	}
}
