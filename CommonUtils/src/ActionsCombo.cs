using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils
{
	/// <summary>
	/// Combo box of action profiles: each entry shows the profile's name and, at the right, the
	/// actions it takes.
	/// </summary>
	public class ActionsCombo : ComboBox
	{
		/// <summary>
		/// A view over base.Items typed as Item; it holds no entries of its own.
		/// </summary>
		private ItemCollection items;

		/// <summary>
		/// An action profile entry.
		/// </summary>
		public class Item
		{
			public string Text = "";
			public Guid ID = Guid.Empty;
			public bool Archive;
			public bool RunFile;
			public bool SendEmail;
			public bool SendNetMessage;
			public bool SendSMS;
			public bool SendSNMP;

			/// <summary>
			/// The actions taken, as a short list ("Archive, E-mail ...").
			/// </summary>
			internal string ActionsText
			{
				get
				{
					string text = "";
					if (Archive) text += "Archive, ";
					if (SendEmail) text += "E-mail, ";
					if (SendNetMessage) text += "Net message, ";
					if (SendSMS) text += "SMS, ";
					if (RunFile) text += "Run file, ";
					if (SendSNMP) text += "SNMP, ";
					// Drops the trailing ", ", and no actions gives "". The order is fixed here,
					// not by field order.
					return text.TrimEnd(',', ' ');
				}
			}

			public override string ToString()
			{
				return Text;
			}
		}

		/// <summary>
		/// The combo box's entries as Item.
		/// </summary>
		public class ItemCollection
		{
			private ActionsCombo owner;

			internal ItemCollection(ActionsCombo owner)
			{
				this.owner = owner;
			}

			public Item this[int index]
			{
				get { return (Item)owner.BaseItems[index]; }
			}

			public int Count
			{
				get { return owner.BaseItems.Count; }
			}

			public int Add(Item item)
			{
				return owner.BaseItems.Add(item);
			}

			public void Insert(int index, Item item)
			{
				owner.BaseItems.Insert(index, item);
			}

			public void Clear()
			{
				owner.BaseItems.Clear();
			}
		}

		public ActionsCombo()
		{
			items = new ItemCollection(this);
			// Every entry is painted by OnDrawItem.
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ItemCollection Items
		{
			get { return items; }
		}

		internal ObjectCollection BaseItems
		{
			get { return base.Items; }
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			// Index is -1 when nothing is selected; only the background and focus are drawn then.
			if (e.Index >= 0 && e.Index < base.Items.Count)
			{
				Item item = base.Items[e.Index] as Item;
				string actions = item != null ? item.ActionsText : "";
				// An 80 px action list gives actionsWidth 84, leaving the name Width − 88 px
				// before it is cut with an ellipsis.
				int actionsWidth = actions.Length > 0 ? TextRenderer.MeasureText(actions, e.Font).Width + 4 : 0;
				Rectangle textRect = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top, Math.Max(0, e.Bounds.Width - actionsWidth - 4), e.Bounds.Height);
				TextRenderer.DrawText(e.Graphics, base.Items[e.Index].ToString(), e.Font, textRect, e.ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
				if (actionsWidth > 0)
				{
					Rectangle actionsRect = new Rectangle(e.Bounds.Right - actionsWidth, e.Bounds.Top, actionsWidth, e.Bounds.Height);
					// Gray text only when unselected, so the actions stay readable on the
					// highlight.
					Color color = (e.State & DrawItemState.Selected) != 0 ? e.ForeColor : SystemColors.GrayText;
					TextRenderer.DrawText(e.Graphics, actions, e.Font, actionsRect, color,
						TextFormatFlags.VerticalCenter | TextFormatFlags.Right | TextFormatFlags.NoPrefix);
				}
			}
			e.DrawFocusRectangle();
		}
	}
}
