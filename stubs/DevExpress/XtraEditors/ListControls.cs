// Stand-in for the DevExpress XtraEditors list box models and helpers, written for this project from
// the project's own calls on top of System.Windows.Forms; it is not DevExpress' code.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.ListControls
{
	/// <summary>
	/// How the items of a list box are sized and scrolled.
	/// </summary>
	public abstract class ListBoxModel
	{
		protected BaseListBoxControl fListBox;
		protected VScrollBar fScrollBar;
		private int topIndex;

		protected ListBoxModel(BaseListBoxControl listBox)
		{
			fListBox = listBox;
			fScrollBar = new VScrollBar();
			fScrollBar.Dock = DockStyle.Right;
			fScrollBar.Visible = false;
			fScrollBar.SmallChange = 1;
			fScrollBar.LargeChange = 1;
			fScrollBar.ValueChanged += new EventHandler(fScrollBar_ValueChanged);
		}

		/// <summary>
		/// The index of the first item shown.
		/// </summary>
		public int TopIndex
		{
			get { return topIndex; }
			set
			{
				value = Math.Max(0, Math.Min(value, fListBox.ItemCount - 1));
				if (topIndex != value)
				{
					topIndex = value;
					if (fScrollBar.Value != value && value <= fScrollBar.Maximum)
						fScrollBar.Value = value;
					fListBox.Invalidate();
				}
			}
		}

		internal ScrollBar ScrollBar
		{
			get { return fScrollBar; }
		}

		protected virtual bool IsNeededScrollBar(Rectangle wndRect)
		{
			int summHeight = 0;
			for (int itemIndex = 0; itemIndex < fListBox.ItemCount; itemIndex++)
			{
				summHeight += GetItemSize(itemIndex, wndRect.Width).Height;
				if (summHeight > wndRect.Height) return true;
			}
			return false;
		}

		protected virtual Size GetItemSize(int index, int width)
		{
			return new Size(fListBox.ClientSize.Width, fListBox.ItemHeight);
		}

		internal Size CalcItemSize(int index, int width)
		{
			return GetItemSize(index, width);
		}

		/// <summary>
		/// Shows the scroll bar when the items need it, one step an item.
		/// </summary>
		internal void UpdateScrollBar()
		{
			int count = fListBox.ItemCount;
			bool needed = count > 0 && IsNeededScrollBar(fListBox.ClientRectangle);
			fScrollBar.Maximum = Math.Max(0, count - 1);
			if (!needed)
				TopIndex = 0;
			else if (topIndex >= count)
				TopIndex = count - 1;
			fScrollBar.Visible = needed;
		}

		private void fScrollBar_ValueChanged(object sender, EventArgs e)
		{
			TopIndex = fScrollBar.Value;
		}
	}

	/// <summary>
	/// Lays the items out in one column, top to bottom.
	/// </summary>
	public class SingleColumnModel : ListBoxModel
	{
		public SingleColumnModel(BaseListBoxControl listBox) : base(listBox)
		{
		}
	}

	/// <summary>
	/// Measures the items of a list box.
	/// </summary>
	public class ItemSizeHelper
	{
		private BaseListBoxControl listBox;
		private IList items;

		public ItemSizeHelper(BaseListBoxControl listBox, IList items)
		{
			this.listBox = listBox;
			this.items = items;
		}
	}

	/// <summary>
	/// Orders the items of a list box by their text.
	/// </summary>
	public class SortItemsHelper
	{
		private IList items;
		private BaseListBoxControl listBox;

		public SortItemsHelper(IList items, BaseListBoxControl listBox)
		{
			this.items = items;
			this.listBox = listBox;
		}

		public void DoSort()
		{
			ArrayList sorted = new ArrayList(items);
			sorted.Sort(new ItemTextComparer());
			items.Clear();
			foreach (object item in sorted)
				items.Add(item);
			listBox.Invalidate();
		}

		private class ItemTextComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return String.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCulture);
			}
		}
	}
}
