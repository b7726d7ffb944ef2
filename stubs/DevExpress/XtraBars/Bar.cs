// Stand-in for the DevExpress XtraBars bars and bar items, written for this project from the
// project's own calls on top of System.Windows.Forms; it is not DevExpress' code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public enum BarDockStyle
	{
		None,
		Top,
		Bottom,
		Left,
		Right
	}

	public enum BarCanDockStyle
	{
		All,
		Top,
		Bottom,
		Left,
		Right
	}

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class ItemClickEventArgs : EventArgs
	{
		private BarItem item;

		public ItemClickEventArgs(BarItem item)
		{
			this.item = item;
		}

		public BarItem Item
		{
			get { return item; }
		}
	}

	/// <summary>
	/// The key combination that runs a bar item from anywhere on the form.
	/// </summary>
	public class BarShortcut
	{
		private Keys key;

		public BarShortcut(Keys key)
		{
			this.key = key;
		}

		public Keys Key
		{
			get { return key; }
		}
	}

	/// <summary>
	/// A named group of items; it only shapes the customisation of the bars.
	/// </summary>
	public class BarManagerCategory
	{
		private string name;
		private Guid guid;

		public BarManagerCategory(string name, Guid guid)
		{
			this.name = name;
			this.guid = guid;
		}

		public string Name
		{
			get { return name; }
		}

		public Guid Guid
		{
			get { return guid; }
		}
	}

	public class BarManagerCategoryCollection : CollectionBase
	{
		public void AddRange(BarManagerCategory[] categories)
		{
			foreach (BarManagerCategory category in categories)
				List.Add(category);
		}
	}

	/// <summary>
	/// One entry of a bar, a menu or a popup: the item, with a separator before it when it begins a
	/// group.
	/// </summary>
	public class LinkPersistInfo
	{
		private BarItem item;
		private bool beginGroup;

		public LinkPersistInfo(BarItem item) : this(item, false)
		{
		}

		public LinkPersistInfo(BarItem item, bool beginGroup)
		{
			this.item = item;
			this.beginGroup = beginGroup;
		}

		public BarItem Item
		{
			get { return item; }
		}

		public bool BeginGroup
		{
			get { return beginGroup; }
		}
	}

	public class LinksInfo : CollectionBase
	{
		public void AddRange(LinkPersistInfo[] links)
		{
			foreach (LinkPersistInfo link in links)
				List.Add(link);
		}

		public LinkPersistInfo this[int index]
		{
			get { return (LinkPersistInfo)List[index]; }
		}
	}

	/// <summary>
	/// A command; the same item may stand in several menus, bars and popups, and a click on any of
	/// them raises its ItemClick.
	/// </summary>
	public abstract class BarItem : Component
	{
		private string caption = String.Empty;
		private Guid categoryGuid;
		private int id;
		private string name = String.Empty;
		private BarShortcut itemShortcut;

		public event ItemClickEventHandler ItemClick;

		public string Caption
		{
			get { return caption; }
			set { caption = value; }
		}

		public Guid CategoryGuid
		{
			get { return categoryGuid; }
			set { categoryGuid = value; }
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public BarShortcut ItemShortcut
		{
			get { return itemShortcut; }
			set { itemShortcut = value; }
		}

		public void PerformClick()
		{
			if (ItemClick != null)
				ItemClick(this, new ItemClickEventArgs(this));
		}

		/// <summary>
		/// The menu entry of the item: a plain command, or a drop-down for a sub item.
		/// </summary>
		internal virtual ToolStripItem CreateMenuItem()
		{
			ToolStripMenuItem menuItem = new ToolStripMenuItem(caption);
			if (itemShortcut != null)
				menuItem.ShortcutKeys = itemShortcut.Key;
			menuItem.Click += new EventHandler(toolStripItem_Click);
			return menuItem;
		}

		internal virtual ToolStripItem CreateToolBarItem()
		{
			ToolStripButton button = new ToolStripButton(caption);
			button.Click += new EventHandler(toolStripItem_Click);
			return button;
		}

		private void toolStripItem_Click(object sender, EventArgs e)
		{
			PerformClick();
		}

		/// <summary>
		/// Fills a menu or a strip with the links, in their order.
		/// </summary>
		internal static void FillItems(ToolStripItemCollection items, LinksInfo links, bool asMenu)
		{
			foreach (LinkPersistInfo link in links)
			{
				if (link.BeginGroup && items.Count > 0)
					items.Add(new ToolStripSeparator());
				items.Add(asMenu ? link.Item.CreateMenuItem() : link.Item.CreateToolBarItem());
			}
		}
	}

	public class BarButtonItem : BarItem
	{
	}

	/// <summary>
	/// An item that opens the links it holds.
	/// </summary>
	public class BarSubItem : BarItem
	{
		private LinksInfo linksPersistInfo = new LinksInfo();

		public LinksInfo LinksPersistInfo
		{
			get { return linksPersistInfo; }
		}

		internal override ToolStripItem CreateMenuItem()
		{
			ToolStripMenuItem menuItem = new ToolStripMenuItem(Caption);
			FillItems(menuItem.DropDownItems, linksPersistInfo, true);
			return menuItem;
		}

		internal override ToolStripItem CreateToolBarItem()
		{
			ToolStripDropDownButton button = new ToolStripDropDownButton(Caption);
			FillItems(button.DropDownItems, linksPersistInfo, true);
			return button;
		}
	}

	/// <summary>
	/// A text on a bar; it runs nothing.
	/// </summary>
	public class BarStaticItem : BarItem
	{
		private StringAlignment textAlignment;

		public StringAlignment TextAlignment
		{
			get { return textAlignment; }
			set { textAlignment = value; }
		}

		internal override ToolStripItem CreateMenuItem()
		{
			return CreateToolBarItem();
		}

		internal override ToolStripItem CreateToolBarItem()
		{
			ToolStripStatusLabel label = new ToolStripStatusLabel(Caption);
			label.TextAlign = textAlignment == StringAlignment.Near ? ContentAlignment.MiddleLeft : (textAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter);
			return label;
		}
	}

	public class BarItems : CollectionBase
	{
		public void AddRange(BarItem[] items)
		{
			foreach (BarItem item in items)
				List.Add(item);
		}
	}

	/// <summary>
	/// Options that shape how DevExpress lets a user move and customise a bar.
	/// </summary>
	public class BarOptions
	{
		private bool allowQuickCustomization = true;
		private bool drawDragBorder = true;
		private bool useWholeRow;
		private bool multiLine;

		public bool AllowQuickCustomization
		{
			get { return allowQuickCustomization; }
			set { allowQuickCustomization = value; }
		}

		public bool DrawDragBorder
		{
			get { return drawDragBorder; }
			set { drawDragBorder = value; }
		}

		public bool UseWholeRow
		{
			get { return useWholeRow; }
			set { useWholeRow = value; }
		}

		public bool MultiLine
		{
			get { return multiLine; }
			set { multiLine = value; }
		}
	}

	/// <summary>
	/// A bar of links: the BarManager shows it as the main menu, the status bar or a toolbar.
	/// </summary>
	public class Bar
	{
		private string barName = String.Empty;
		private string text = String.Empty;
		private BarCanDockStyle canDockStyle;
		private BarDockStyle dockStyle;
		private int dockCol;
		private int dockRow;
		private int offset;
		private LinksInfo linksPersistInfo = new LinksInfo();
		private BarOptions optionsBar = new BarOptions();

		public string BarName
		{
			get { return barName; }
			set { barName = value; }
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public BarCanDockStyle CanDockStyle
		{
			get { return canDockStyle; }
			set { canDockStyle = value; }
		}

		public BarDockStyle DockStyle
		{
			get { return dockStyle; }
			set { dockStyle = value; }
		}

		public int DockCol
		{
			get { return dockCol; }
			set { dockCol = value; }
		}

		public int DockRow
		{
			get { return dockRow; }
			set { dockRow = value; }
		}

		public int Offset
		{
			get { return offset; }
			set { offset = value; }
		}

		public LinksInfo LinksPersistInfo
		{
			get { return linksPersistInfo; }
		}

		public BarOptions OptionsBar
		{
			get { return optionsBar; }
		}
	}

	public class Bars : CollectionBase
	{
		public void AddRange(Bar[] bars)
		{
			foreach (Bar bar in bars)
				List.Add(bar);
		}

		public Bar this[int index]
		{
			get { return (Bar)List[index]; }
		}
	}
}
