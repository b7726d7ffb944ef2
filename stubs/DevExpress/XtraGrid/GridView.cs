// Stand-in for the DevExpress XtraGrid views and columns, written for this project from the
// project's own calls on top of System.Windows.Forms; it is not DevExpress' code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Columns
{
	public class OptionsColumn
	{
		private bool allowSize = true;
		private bool fixedWidth;

		/// <summary>
		/// AllowSize is only stored in this stub and nothing reads it, unlike DevExpress, where
		/// false keeps the user from resizing the column.
		/// </summary>
		public bool AllowSize
		{
			get { return allowSize; }
			set { allowSize = value; }
		}

		public bool FixedWidth
		{
			get { return fixedWidth; }
			set { fixedWidth = value; }
		}
	}

	/// <summary>
	/// A column: the text of the property FieldName of each item, under Caption.
	/// </summary>
	public class GridColumn
	{
		private string caption = String.Empty;
		private string fieldName = String.Empty;
		private string name = String.Empty;
		private bool visible;
		private int visibleIndex = -1;
		private OptionsColumn optionsColumn = new OptionsColumn();

		public string Caption
		{
			get { return caption; }
			set { caption = value; }
		}

		public string FieldName
		{
			get { return fieldName; }
			set { fieldName = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public int VisibleIndex
		{
			get { return visibleIndex; }
			set { visibleIndex = value; }
		}

		public OptionsColumn OptionsColumn
		{
			get { return optionsColumn; }
		}

		internal object GetValue(object item)
		{
			PropertyDescriptor property = item != null ? TypeDescriptor.GetProperties(item)[fieldName] : null;
			return property != null ? property.GetValue(item) : null;
		}
	}

	public class GridColumnCollection : CollectionBase
	{
		public void AddRange(GridColumn[] columns)
		{
			foreach (GridColumn column in columns)
				List.Add(column);
		}
	}

	public class GridColumnSortInfo
	{
		private GridColumn column;
		private ColumnSortOrder sortOrder;

		public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
		{
			this.column = column;
			this.sortOrder = sortOrder;
		}

		public GridColumn Column
		{
			get { return column; }
		}

		public ColumnSortOrder SortOrder
		{
			get { return sortOrder; }
		}
	}

	public class GridColumnSortInfoCollection : CollectionBase
	{
		public void AddRange(GridColumnSortInfo[] sortInfos)
		{
			foreach (GridColumnSortInfo sortInfo in sortInfos)
				List.Add(sortInfo);
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	public class FocusedRowChangedEventArgs : EventArgs
	{
		private int prevFocusedRowHandle;
		private int focusedRowHandle;

		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
		{
			this.prevFocusedRowHandle = prevFocusedRowHandle;
			this.focusedRowHandle = focusedRowHandle;
		}

		public int PrevFocusedRowHandle
		{
			get { return prevFocusedRowHandle; }
		}

		public int FocusedRowHandle
		{
			get { return focusedRowHandle; }
		}
	}

	public abstract class BaseView : Component, ISupportInitialize
	{
		private GridControl gridControl;
		private string name = String.Empty;

		public event EventHandler DoubleClick;

		public GridControl GridControl
		{
			get { return gridControl; }
			set { gridControl = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		internal abstract void RefreshData();

		internal abstract void OnCurrentRowChanged();

		internal void RaiseDoubleClick()
		{
			if (DoubleClick != null)
				DoubleClick(this, EventArgs.Empty);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			if (gridControl != null)
				RefreshData();
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
	public class GridHitInfo
	{
		private bool inColumnPanel;

		public GridHitInfo(bool inColumnPanel)
		{
			this.inColumnPanel = inColumnPanel;
		}

		/// <summary>
		/// True over the row of column headers.
		/// </summary>
		public bool InColumnPanel
		{
			get { return inColumnPanel; }
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;

	public class GridOptionsBehavior
	{
		private bool editable = true;

		public bool Editable
		{
			get { return editable; }
			set { editable = value; }
		}
	}

	public class GridOptionsCustomization
	{
		private bool allowFilter = true;
		private bool allowGroup = true;
		private bool allowSort = true;

		/// <summary>
		/// AllowFilter, AllowGroup and AllowSort are only stored in this stub; columns are always
		/// made not sortable, and there is no filtering or grouping, unlike DevExpress, where these
		/// settings turn those user actions on or off.
		/// </summary>
		public bool AllowFilter
		{
			get { return allowFilter; }
			set { allowFilter = value; }
		}

		public bool AllowGroup
		{
			get { return allowGroup; }
			set { allowGroup = value; }
		}

		public bool AllowSort
		{
			get { return allowSort; }
			set { allowSort = value; }
		}
	}

	public class GridOptionsDetail
	{
		private bool enableMasterViewMode = true;

		/// <summary>
		/// EnableMasterViewMode is only stored in this stub, which shows no detail views, unlike
		/// DevExpress, where true lets master rows expand into their detail views.
		/// </summary>
		public bool EnableMasterViewMode
		{
			get { return enableMasterViewMode; }
			set { enableMasterViewMode = value; }
		}
	}

	public class GridOptionsView
	{
		private bool showDetailButtons = true;
		private bool showFilterPanel = true;
		private bool showGroupPanel = true;
		private bool showIndicator = true;

		/// <summary>
		/// Of these settings, only ShowIndicator is read, as the row headers of the DataGridView;
		/// ShowDetailButtons, ShowFilterPanel and ShowGroupPanel are stored and ignored, unlike
		/// DevExpress, where ShowGroupPanel shows the group panel above the column headers.
		/// </summary>
		public bool ShowDetailButtons
		{
			get { return showDetailButtons; }
			set { showDetailButtons = value; }
		}

		public bool ShowFilterPanel
		{
			get { return showFilterPanel; }
			set { showFilterPanel = value; }
		}

		public bool ShowGroupPanel
		{
			get { return showGroupPanel; }
			set { showGroupPanel = value; }
		}

		public bool ShowIndicator
		{
			get { return showIndicator; }
			set { showIndicator = value; }
		}
	}

	/// <summary>
	/// Shows one row an item of the grid's DataSource, ordered by SortInfo. A row handle is the
	/// position of a row on screen.
	/// </summary>
	public class GridView : BaseView
	{
		private GridColumnCollection columns = new GridColumnCollection();
		private GridColumnSortInfoCollection sortInfo = new GridColumnSortInfoCollection();
		private GridOptionsBehavior optionsBehavior = new GridOptionsBehavior();
		private GridOptionsCustomization optionsCustomization = new GridOptionsCustomization();
		private GridOptionsDetail optionsDetail = new GridOptionsDetail();
		private GridOptionsView optionsView = new GridOptionsView();
		private int[] rowOrder = new int[0];
		private int focusedRowHandle = GridControl.InvalidRowHandle;
		private bool filling;

		public event FocusedRowChangedEventHandler FocusedRowChanged;

		public GridColumnCollection Columns
		{
			get { return columns; }
		}

		/// <summary>
		/// A change to SortInfo reorders the rows in this stub only when RefreshData next runs,
		/// unlike DevExpress, which sorts the view again as soon as the sort changes.
		/// </summary>
		public GridColumnSortInfoCollection SortInfo
		{
			get { return sortInfo; }
		}

		public GridOptionsBehavior OptionsBehavior
		{
			get { return optionsBehavior; }
		}

		public GridOptionsCustomization OptionsCustomization
		{
			get { return optionsCustomization; }
		}

		public GridOptionsDetail OptionsDetail
		{
			get { return optionsDetail; }
		}

		public GridOptionsView OptionsView
		{
			get { return optionsView; }
		}

		public object DataSource
		{
			get { return GridControl != null ? GridControl.DataSource : null; }
		}

		/// <summary>
		/// The handle of the selected row, or GridControl.InvalidRowHandle when there is no row.
		/// Setting it selects that row.
		/// </summary>
		public int FocusedRowHandle
		{
			get { return focusedRowHandle; }
			set
			{
				if (value < 0 || value >= rowOrder.Length)
					return;
				SelectRow(value);
				SetFocusedRowHandle(value);
			}
		}

		public int ViewRowHandleToDataSourceIndex(int rowHandle)
		{
			return rowHandle >= 0 && rowHandle < rowOrder.Length ? rowOrder[rowHandle] : GridControl.InvalidRowHandle;
		}

		/// <summary>
		/// The handle of the row that shows the item at that index of the data source.
		/// </summary>
		public int GetRowHandle(int dataSourceIndex)
		{
			int rowHandle = Array.IndexOf(rowOrder, dataSourceIndex);
			return rowHandle >= 0 ? rowHandle : GridControl.InvalidRowHandle;
		}

		/// <summary>
		/// The point is in the client coordinates of the grid control.
		/// </summary>
		public GridHitInfo CalcHitInfo(Point point)
		{
			DataGridView grid = GridControl.Grid;
			return new GridHitInfo(grid.ColumnHeadersVisible && point.X >= 0 && point.X < grid.Width && point.Y >= 0 && point.Y < grid.ColumnHeadersHeight);
		}

		internal override void RefreshData()
		{
			DataGridView grid = GridControl.Grid;
			IList list = DataSource as IList;
			int newHandle;

			filling = true;
			try
			{
				grid.Rows.Clear();
				grid.Columns.Clear();
				grid.ReadOnly = !optionsBehavior.Editable;
				grid.RowHeadersVisible = optionsView.ShowIndicator;

				ArrayList visibleColumns = new ArrayList();
				foreach (GridColumn column in columns)
					if (column.Visible)
						visibleColumns.Add(column);
				visibleColumns.Sort(new VisibleIndexComparer());
				foreach (GridColumn column in visibleColumns)
					grid.Columns[grid.Columns.Add(column.Name, column.Caption)].SortMode = DataGridViewColumnSortMode.NotSortable;

				int count = list != null ? list.Count : 0;
				rowOrder = new int[count];
				for (int i = 0; i < count; i++)
					rowOrder[i] = i;
				if (sortInfo.Count > 0)
					Array.Sort(rowOrder, new RowComparer(list, sortInfo));

				if (visibleColumns.Count > 0)
					foreach (int index in rowOrder)
					{
						string[] cells = new string[visibleColumns.Count];
						for (int i = 0; i < cells.Length; i++)
						{
							object value = ((GridColumn)visibleColumns[i]).GetValue(list[index]);
							cells[i] = value != null ? value.ToString() : String.Empty;
						}
						grid.Rows.Add(cells);
					}

				// The focus stays on its row while that row is there, else on the nearest one.
				if (count == 0)
					newHandle = GridControl.InvalidRowHandle;
				else if (focusedRowHandle == GridControl.InvalidRowHandle)
					newHandle = 0;
				else
					newHandle = Math.Min(focusedRowHandle, count - 1);
				SelectRow(newHandle);
			}
			finally
			{
				filling = false;
			}
			SetFocusedRowHandle(newHandle);
		}

		internal override void OnCurrentRowChanged()
		{
			if (!filling)
			{
				DataGridViewRow row = GridControl.Grid.CurrentRow;
				SetFocusedRowHandle(row != null ? row.Index : GridControl.InvalidRowHandle);
			}
		}

		private void SelectRow(int rowHandle)
		{
			DataGridView grid = GridControl.Grid;
			if (rowHandle >= 0 && rowHandle < grid.Rows.Count && grid.Columns.Count > 0)
			{
				grid.CurrentCell = grid.Rows[rowHandle].Cells[0];
				grid.Rows[rowHandle].Selected = true;
			}
			else
				grid.ClearSelection();
		}

		private void SetFocusedRowHandle(int rowHandle)
		{
			if (rowHandle != focusedRowHandle)
			{
				int prevFocusedRowHandle = focusedRowHandle;
				focusedRowHandle = rowHandle;
				if (FocusedRowChanged != null)
					FocusedRowChanged(this, new FocusedRowChangedEventArgs(prevFocusedRowHandle, focusedRowHandle));
			}
		}

		private class VisibleIndexComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return ((GridColumn)x).VisibleIndex.CompareTo(((GridColumn)y).VisibleIndex);
			}
		}

		/// <summary>
		/// Orders list indexes by the values of the sort columns.
		/// </summary>
		private class RowComparer : IComparer
		{
			private IList list;
			private GridColumnSortInfoCollection sortInfo;

			public RowComparer(IList list, GridColumnSortInfoCollection sortInfo)
			{
				this.list = list;
				this.sortInfo = sortInfo;
			}

			public int Compare(object x, object y)
			{
				int indexX = (int)x;
				int indexY = (int)y;
				foreach (GridColumnSortInfo info in sortInfo)
				{
					int result = Comparer.Default.Compare(info.Column.GetValue(list[indexX]), info.Column.GetValue(list[indexY]));
					if (info.SortOrder == ColumnSortOrder.Descending)
						result = -result;
					if (result != 0)
						return result;
				}
				return indexX.CompareTo(indexY);
			}
		}
	}
}
