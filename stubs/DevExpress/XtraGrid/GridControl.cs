// Stand-in for the DevExpress XtraGrid GridControl, written for this project from the project's own
// calls on top of System.Windows.Forms; it is not DevExpress' code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Data
{
	public enum ColumnSortOrder
	{
		None,
		Ascending,
		Descending
	}
}

namespace DevExpress.XtraGrid
{
	/// <summary>
	/// The record navigator under the grid; the stand-in shows none.
	/// </summary>
	public class GridEmbeddedNavigator
	{
		private string name = String.Empty;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}
	}

	public class ViewCollection : CollectionBase
	{
		public void AddRange(BaseView[] views)
		{
			foreach (BaseView view in views)
				List.Add(view);
		}
	}

	/// <summary>
	/// Shows its DataSource, an IList, through its MainView in a read-only DataGridView.
	/// </summary>
	public class GridControl : Control, ISupportInitialize
	{
		/// <summary>
		/// The row handle that stands for no row.
		/// </summary>
		public const int InvalidRowHandle = Int32.MinValue;

		private DataGridView grid;
		private object dataSource;
		private BaseView mainView;
		private ViewCollection viewCollection = new ViewCollection();
		private GridEmbeddedNavigator embeddedNavigator = new GridEmbeddedNavigator();

		public GridControl()
		{
			grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.AllowUserToOrderColumns = false;
			grid.MultiSelect = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			grid.BackgroundColor = System.Drawing.SystemColors.Window;
			grid.CurrentCellChanged += new EventHandler(grid_CurrentCellChanged);
			grid.CellDoubleClick += new DataGridViewCellEventHandler(grid_CellDoubleClick);
			Controls.Add(grid);
		}

		internal DataGridView Grid
		{
			get { return grid; }
		}

		/// <summary>
		/// Setting it shows the list anew.
		/// </summary>
		public object DataSource
		{
			get { return dataSource; }
			set
			{
				dataSource = value;
				RefreshDataSource();
			}
		}

		public BaseView MainView
		{
			get { return mainView; }
			set { mainView = value; }
		}

		public BaseView FocusedView
		{
			get { return mainView; }
		}

		public ViewCollection ViewCollection
		{
			get { return viewCollection; }
		}

		public GridEmbeddedNavigator EmbeddedNavigator
		{
			get { return embeddedNavigator; }
		}

		/// <summary>
		/// Reads the list again, for changes made to the same list.
		/// </summary>
		public void RefreshDataSource()
		{
			if (mainView != null)
				mainView.RefreshData();
		}

		private void grid_CurrentCellChanged(object sender, EventArgs e)
		{
			if (mainView != null)
				mainView.OnCurrentRowChanged();
		}

		private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (mainView != null && e.RowIndex >= 0)
				mainView.RaiseDoubleClick();
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			RefreshDataSource();
		}
	}
}
