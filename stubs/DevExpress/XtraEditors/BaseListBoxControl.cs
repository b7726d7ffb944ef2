// Stand-in for the DevExpress XtraEditors list boxes, written for this project from the project's
// own calls on top of System.Windows.Forms; it is not DevExpress' code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ListControls;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
	/// <summary>
	/// An owner-drawn list: its model sizes and scrolls the items, its view info lays each item out
	/// and its painter draws it. By default it shows the items of DataSource, an IList.
	/// </summary>
	public class BaseListBoxControl : Control, ISupportInitialize
	{
		private ListBoxModel model;
		private BaseStyleControlViewInfo viewInfo;
		private BaseControlPainter painter;
		private ItemSizeHelper sizeHelper;
		private object dataSource;
		private int selectedIndex = -1;
		private int itemHeight = 13;
		private bool multiColumn;

		public event EventHandler SelectedIndexChanged;

		public BaseListBoxControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			InitializeComponent();
			model = CreateListBoxModelCore();
			viewInfo = CreateViewInfo();
			painter = CreatePainter();
			sizeHelper = CreateSizeHelper();
			Controls.Add(model.ScrollBar);
		}

		protected virtual void InitializeComponent()
		{
		}

		protected virtual void OnMeasureItemHandlerChanged()
		{
		}

		#region Parts

		protected virtual ListBoxModel CreateListBoxModelCore()
		{
			return new SingleColumnModel(this);
		}

		protected virtual BaseStyleControlViewInfo CreateViewInfo()
		{
			return new BaseListBoxViewInfo(this);
		}

		protected virtual BaseControlPainter CreatePainter()
		{
			return new BasePainterListBox();
		}

		protected virtual ItemSizeHelper CreateSizeHelper()
		{
			return new ItemSizeHelper(this, dataSource as IList);
		}

		protected BaseStyleControlViewInfo ViewInfo
		{
			get { return viewInfo; }
		}

		#endregion

		#region Items

		protected bool IsValidDataSource
		{
			get { return dataSource is IList; }
		}

		protected virtual int ItemCountCore
		{
			get { return IsValidDataSource ? ((IList)dataSource).Count : 0; }
		}

		protected virtual object GetItemCore(int index)
		{
			return ((IList)dataSource)[index];
		}

		/// <summary>
		/// Selects the item.
		/// </summary>
		protected virtual void SetItemCore(object item)
		{
			SelectedIndex = IsValidDataSource ? ((IList)dataSource).IndexOf(item) : -1;
		}

		protected virtual object GetItemValueCore(int index)
		{
			return GetItemCore(index);
		}

		protected virtual void SetItemValueCore(object itemValue, int index)
		{
			((IList)dataSource)[index] = itemValue;
		}

		/// <summary>
		/// Items of a data source keep its order.
		/// </summary>
		protected virtual void DoSort()
		{
		}

		/// <summary>
		/// Lays the items out anew; the selection stays on its item while there is one.
		/// </summary>
		protected virtual void OnListChanged(object sender, ListChangedEventArgs e)
		{
			model.UpdateScrollBar();
			int count = ItemCount;
			if (selectedIndex >= count)
				SelectedIndex = count - 1;
			else if (selectedIndex == -1 && count > 0)
				SelectedIndex = 0;
			Invalidate();
		}

		public object DataSource
		{
			get { return dataSource; }
			set
			{
				dataSource = value;
				OnListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
			}
		}

		public int ItemCount
		{
			get { return ItemCountCore; }
		}

		public int ItemHeight
		{
			get { return itemHeight; }
			set
			{
				itemHeight = value;
				Invalidate();
			}
		}

		public bool MultiColumn
		{
			get { return multiColumn; }
			set { multiColumn = value; }
		}

		/// <summary>
		/// SelectedIndexChanged is raised only when the index really changes.
		/// </summary>
		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if (value < -1 || value >= ItemCount)
					value = -1;
				if (selectedIndex != value)
				{
					selectedIndex = value;
					Invalidate();
					if (SelectedIndexChanged != null)
						SelectedIndexChanged(this, EventArgs.Empty);
				}
			}
		}

		public object SelectedItem
		{
			get { return selectedIndex >= 0 ? GetItemCore(selectedIndex) : null; }
			set { SetItemCore(value); }
		}

		#endregion

		#region Layout and painting

		private int ItemsWidth
		{
			get { return ClientSize.Width - (model.ScrollBar.Visible ? model.ScrollBar.Width : 0); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			BaseListBoxViewInfo listViewInfo = (BaseListBoxViewInfo)viewInfo;
			BasePainterListBox listPainter = (BasePainterListBox)painter;
			ControlGraphicsInfoArgs info = new ControlGraphicsInfoArgs(viewInfo, e.Graphics);
			int width = ItemsWidth;
			int top = 0;

			listViewInfo.SetFocusRect(Rectangle.Empty);
			for (int index = model.TopIndex; index < ItemCount && top < ClientSize.Height; index++)
			{
				Rectangle bounds = new Rectangle(0, top, width, model.CalcItemSize(index, width).Height);
				object item = GetItemCore(index);
				BaseListBoxViewInfo.ItemInfo itemInfo = listViewInfo.CalcItemInfo(bounds, item, item != null ? item.ToString() : String.Empty, index);
				DrawItemState state = DrawItemState.Default;
				if (index == selectedIndex)
				{
					state = DrawItemState.Selected | DrawItemState.Focus;
					if (Focused)
						listViewInfo.SetFocusRect(bounds);
				}
				listPainter.DrawItem(info, itemInfo, new ListBoxDrawItemEventArgs(e.Graphics, Font, bounds, index, state));
				top += bounds.Height;
			}
			listPainter.DrawFocus(info);
			base.OnPaint(e);
		}

		/// <summary>
		/// The index of the item shown at that height, or -1.
		/// </summary>
		private int IndexFromPoint(Point point)
		{
			int width = ItemsWidth;
			int top = 0;
			for (int index = model.TopIndex; index < ItemCount && top < ClientSize.Height; index++)
			{
				int height = model.CalcItemSize(index, width).Height;
				if (point.X < width && point.Y >= top && point.Y < top + height)
					return index;
				top += height;
			}
			return -1;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			int index = IndexFromPoint(new Point(e.X, e.Y));
			if (index != -1)
				SelectedIndex = index;
			base.OnMouseDown(e);
		}

		protected override void OnResize(EventArgs e)
		{
			if (model != null)
				model.UpdateScrollBar();
			base.OnResize(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			Invalidate();
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate();
			base.OnLostFocus(e);
		}

		#endregion

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	/// <summary>
	/// A list box that shows the text of each item of its DataSource.
	/// </summary>
	public class ListBoxControl : BaseListBoxControl
	{
	}
}
