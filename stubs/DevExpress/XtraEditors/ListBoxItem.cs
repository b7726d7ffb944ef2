// Stand-in for the DevExpress XtraEditors list box items, written for this project from the
// project's own calls; it is not DevExpress' code.
using System;
using System.Collections;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
	/// <summary>
	/// An item of a list box; a change of it raises ItemChanged.
	/// </summary>
	public class ListBoxItem
	{
		private object value;

		public event EventHandler ItemChanged;

		public ListBoxItem(object value)
		{
			this.value = value;
		}

		public object Value
		{
			get { return value; }
			set
			{
				if (this.value != value)
				{
					this.value = value;
					Changed();
				}
			}
		}

		protected void Changed()
		{
			if (ItemChanged != null)
				ItemChanged(this, EventArgs.Empty);
		}

		public override string ToString()
		{
			return value != null ? value.ToString() : String.Empty;
		}
	}

	/// <summary>
	/// The items of a list box. Every change, and every change of an item in it, raises ListChanged.
	/// </summary>
	public class ListBoxItemCollection : CollectionBase
	{
		public event ListChangedEventHandler ListChanged;

		public object this[int index]
		{
			get { return List[index]; }
			set { List[index] = value; }
		}

		public int Add(object item)
		{
			return List.Add(ExtractItem(item));
		}

		public void AddRange(object[] items)
		{
			foreach (object item in items)
				Add(item);
		}

		public int IndexOf(object item)
		{
			return List.IndexOf(item);
		}

		/// <summary>
		/// The item stored for a value that is added.
		/// </summary>
		protected virtual object ExtractItem(object item)
		{
			return item is ListBoxItem ? item : new ListBoxItem(item);
		}

		protected virtual void Attach(object item)
		{
			((ListBoxItem)item).ItemChanged += new EventHandler(OnItemChanged);
		}

		protected virtual void Detach(object item)
		{
			((ListBoxItem)item).ItemChanged -= new EventHandler(OnItemChanged);
		}

		protected virtual void OnItemChanged(object sender, EventArgs e)
		{
			RaiseListChanged(ListChangedType.ItemChanged, List.IndexOf(sender));
		}

		protected override void OnInsertComplete(int index, object value)
		{
			Attach(value);
			RaiseListChanged(ListChangedType.ItemAdded, index);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			Detach(value);
			RaiseListChanged(ListChangedType.ItemDeleted, index);
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			Detach(oldValue);
			Attach(newValue);
			RaiseListChanged(ListChangedType.ItemChanged, index);
		}

		protected override void OnClear()
		{
			foreach (object item in List)
				Detach(item);
		}

		protected override void OnClearComplete()
		{
			RaiseListChanged(ListChangedType.Reset, -1);
		}

		private void RaiseListChanged(ListChangedType changeType, int index)
		{
			if (ListChanged != null)
				ListChanged(this, new ListChangedEventArgs(changeType, index));
		}
	}
}
