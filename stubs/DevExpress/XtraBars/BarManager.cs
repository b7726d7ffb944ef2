// Stand-in for the DevExpress XtraBars BarManager, written for this project from the project's own
// calls on top of System.Windows.Forms; it is not DevExpress' code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public delegate void QueryShowPopupMenuEventHandler(object sender, QueryShowPopupMenuEventArgs e);

	public class QueryShowPopupMenuEventArgs : CancelEventArgs
	{
		private PopupMenu menu;
		private Control control;

		public QueryShowPopupMenuEventArgs(PopupMenu menu, Control control)
		{
			this.menu = menu;
			this.control = control;
		}

		public PopupMenu Menu
		{
			get { return menu; }
		}

		/// <summary>
		/// The control the popup menu is bound to.
		/// </summary>
		public Control Control
		{
			get { return control; }
		}
	}

	/// <summary>
	/// The strip along one side of the form that holds the bars docked there.
	/// </summary>
	public class BarDockControl : Panel
	{
	}

	public class BarDockControls : CollectionBase
	{
		public void Add(BarDockControl dockControl)
		{
			List.Add(dockControl);
		}

		public BarDockControl this[int index]
		{
			get { return (BarDockControl)List[index]; }
		}
	}

	/// <summary>
	/// A context menu of links, shown by the BarManager on a right click of its control.
	/// </summary>
	public class PopupMenu : Component, ISupportInitialize
	{
		private LinksInfo linksPersistInfo = new LinksInfo();
		private BarManager manager;
		private string name = String.Empty;

		public LinksInfo LinksPersistInfo
		{
			get { return linksPersistInfo; }
		}

		public BarManager Manager
		{
			get { return manager; }
			set { manager = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public void ShowPopup(Point screenPoint)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			BarItem.FillItems(menu.Items, linksPersistInfo, true);
			menu.Show(screenPoint);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	/// <summary>
	/// Shows the bars on its form: the MainMenu bar as the menu, the StatusBar bar as a status
	/// strip and every other bar as a toolbar, and shows popup menus on a right click of their
	/// controls. The bars are built on EndInit. The dock controls are taken in the order they are
	/// added: top, bottom, left, right.
	/// </summary>
	public class BarManager : Component, ISupportInitialize
	{
		private Bars bars = new Bars();
		private BarManagerCategoryCollection categories = new BarManagerCategoryCollection();
		private BarDockControls dockControls = new BarDockControls();
		private BarItems items = new BarItems();
		private Hashtable popupMenus = new Hashtable();
		private Form form;
		private Bar mainMenu;
		private Bar statusBar;
		private int maxItemId;

		public event QueryShowPopupMenuEventHandler QueryShowPopupMenu;

		public Bars Bars
		{
			get { return bars; }
		}

		public BarManagerCategoryCollection Categories
		{
			get { return categories; }
		}

		public BarDockControls DockControls
		{
			get { return dockControls; }
		}

		public BarItems Items
		{
			get { return items; }
		}

		public Form Form
		{
			get { return form; }
			set { form = value; }
		}

		public Bar MainMenu
		{
			get { return mainMenu; }
			set { mainMenu = value; }
		}

		public Bar StatusBar
		{
			get { return statusBar; }
			set { statusBar = value; }
		}

		public int MaxItemId
		{
			get { return maxItemId; }
			set { maxItemId = value; }
		}

		/// <summary>
		/// A right click on the control, or on any control inside it, shows the popup menu.
		/// </summary>
		public void SetPopupContextMenu(Control control, PopupMenu popupMenu)
		{
			popupMenus[control] = popupMenu;
			HookMouse(control);
		}

		private void HookMouse(Control target)
		{
			target.MouseUp += new MouseEventHandler(popupControl_MouseUp);
			foreach (Control child in target.Controls)
				HookMouse(child);
		}

		private void popupControl_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;

			Control control = (Control)sender;
			while (control != null && !popupMenus.Contains(control))
				control = control.Parent;
			if (control == null)
				return;

			PopupMenu popupMenu = (PopupMenu)popupMenus[control];
			QueryShowPopupMenuEventArgs args = new QueryShowPopupMenuEventArgs(popupMenu, control);
			if (QueryShowPopupMenu != null)
				QueryShowPopupMenu(this, args);
			if (!args.Cancel)
				popupMenu.ShowPopup(Control.MousePosition);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			if (form == null || dockControls.Count < 2)
				return;

			BarDockControl top = dockControls[0];
			BarDockControl bottom = dockControls[1];
			top.Dock = DockStyle.Top;
			bottom.Dock = DockStyle.Bottom;
			for (int i = 2; i < dockControls.Count; i++)
				dockControls[i].Size = Size.Empty;

			// Toolbars of one dock row share a strip, in the order of their dock columns.
			ArrayList toolBars = new ArrayList();
			foreach (Bar bar in bars)
				if (bar != mainMenu && bar != statusBar)
					toolBars.Add(bar);
			toolBars.Sort(new BarPositionComparer());

			ToolStrip toolStrip = null;
			int dockRow = 0;
			foreach (Bar bar in toolBars)
			{
				if (toolStrip == null || bar.DockRow != dockRow)
				{
					toolStrip = new ToolStrip();
					toolStrip.GripStyle = ToolStripGripStyle.Hidden;
					toolStrip.Dock = DockStyle.Top;
					top.Controls.Add(toolStrip);
					toolStrip.BringToFront();
					dockRow = bar.DockRow;
				}
				else
					toolStrip.Items.Add(new ToolStripSeparator());
				BarItem.FillItems(toolStrip.Items, bar.LinksPersistInfo, false);
			}

			if (mainMenu != null)
			{
				MenuStrip menuStrip = new MenuStrip();
				menuStrip.Dock = DockStyle.Top;
				BarItem.FillItems(menuStrip.Items, mainMenu.LinksPersistInfo, true);
				top.Controls.Add(menuStrip);
				menuStrip.SendToBack();
				form.MainMenuStrip = menuStrip;
			}

			if (statusBar != null)
			{
				StatusStrip statusStrip = new StatusStrip();
				statusStrip.Dock = DockStyle.Bottom;
				BarItem.FillItems(statusStrip.Items, statusBar.LinksPersistInfo, false);
				bottom.Controls.Add(statusStrip);
				bottom.Height = statusStrip.Height;
			}

			int height = 0;
			foreach (Control strip in top.Controls)
				height += strip.Height;
			top.Height = height;
		}

		private class BarPositionComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				Bar barX = (Bar)x;
				Bar barY = (Bar)y;
				return barX.DockRow != barY.DockRow ? barX.DockRow.CompareTo(barY.DockRow) : barX.DockCol.CompareTo(barY.DockCol);
			}
		}
	}
}
