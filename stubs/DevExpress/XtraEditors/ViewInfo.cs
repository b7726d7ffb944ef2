// Stand-in for the DevExpress XtraEditors view infos and painters, written for this project from the
// project's own calls on top of System.Drawing; it is not DevExpress' code.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.Utils
{
	/// <summary>
	/// Keeps the namespace, which the project names; the stand-in has nothing else in it.
	/// </summary>
	internal class NamespaceMarker
	{
	}
}

namespace DevExpress.XtraEditors.BaseEditListControls
{
	/// <summary>
	/// Keeps the namespace, which the project names; the stand-in has nothing else in it.
	/// </summary>
	internal class NamespaceMarker
	{
	}
}

namespace DevExpress.XtraEditors
{
	public class ListBoxDrawItemEventArgs : DrawItemEventArgs
	{
		public ListBoxDrawItemEventArgs(Graphics graphics, Font font, Rectangle bounds, int index, DrawItemState state)
			: base(graphics, font, bounds, index, state)
		{
		}
	}
}

namespace DevExpress.XtraEditors.ViewInfo
{
	/// <summary>
	/// The layout of a control, worked out before the painter draws it.
	/// </summary>
	public class BaseStyleControlViewInfo
	{
		private Control ownerControl;

		public BaseStyleControlViewInfo(Control ownerControl)
		{
			this.ownerControl = ownerControl;
		}

		public Control OwnerControl
		{
			get { return ownerControl; }
		}
	}

	public class BaseListBoxViewInfo : BaseStyleControlViewInfo
	{
		/// <summary>
		/// The layout of one item.
		/// </summary>
		public class ItemInfo
		{
			private Rectangle bounds;
			private object item;
			private string text;
			private int index;

			public ItemInfo(Rectangle bounds, object item, string text, int index)
			{
				this.bounds = bounds;
				this.item = item;
				this.text = text;
				this.index = index;
			}

			public Rectangle Bounds
			{
				get { return bounds; }
			}

			public object Item
			{
				get { return item; }
			}

			public string Text
			{
				get { return text; }
			}

			public int Index
			{
				get { return index; }
			}
		}

		private Rectangle focusRect = Rectangle.Empty;

		public BaseListBoxViewInfo(BaseListBoxControl listBox) : base(listBox)
		{
		}

		/// <summary>
		/// The bounds of the selected item when the list box has the focus, else empty.
		/// </summary>
		public Rectangle FocusRect
		{
			get { return focusRect; }
		}

		internal void SetFocusRect(Rectangle rectangle)
		{
			focusRect = rectangle;
		}

		internal ItemInfo CalcItemInfo(Rectangle bounds, object item, string itemText, int itemIndex)
		{
			return CalcItemInfoCore(bounds, item, itemText, itemIndex);
		}

		protected virtual ItemInfo CalcItemInfoCore(Rectangle bounds, object item, string itemText, int itemIndex)
		{
			return new ItemInfo(bounds, item, itemText, itemIndex);
		}
	}
}

namespace DevExpress.XtraEditors.Drawing
{
	public class ControlGraphicsInfoArgs
	{
		private BaseStyleControlViewInfo viewInfo;
		private Graphics graphics;

		public ControlGraphicsInfoArgs(BaseStyleControlViewInfo viewInfo, Graphics graphics)
		{
			this.viewInfo = viewInfo;
			this.graphics = graphics;
		}

		public BaseStyleControlViewInfo ViewInfo
		{
			get { return viewInfo; }
		}

		public Graphics Graphics
		{
			get { return graphics; }
		}
	}

	public class BaseControlPainter
	{
	}

	/// <summary>
	/// Draws the items of a list box: the selection and the item's text.
	/// </summary>
	public class BasePainterListBox : BaseControlPainter
	{
		internal void DrawItem(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo, ListBoxDrawItemEventArgs e)
		{
			DrawItemCore(info, itemInfo, e);
		}

		internal void DrawFocus(ControlGraphicsInfoArgs info)
		{
			DrawFocusRect(info);
		}

		protected virtual void DrawItemCore(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo, ListBoxDrawItemEventArgs e)
		{
			bool selected = (e.State & DrawItemState.Selected) > 0;
			if (selected)
				e.Graphics.FillRectangle(SystemBrushes.Highlight, itemInfo.Bounds);
			TextRenderer.DrawText(e.Graphics, itemInfo.Text, e.Font, itemInfo.Bounds, selected ? SystemColors.HighlightText : SystemColors.WindowText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}

		protected virtual void DrawFocusRect(ControlGraphicsInfoArgs info)
		{
			Rectangle focusRect = ((BaseListBoxViewInfo)info.ViewInfo).FocusRect;
			if (!focusRect.IsEmpty)
				ControlPaint.DrawFocusRectangle(info.Graphics, focusRect);
		}
	}
}
