/*
 * Keeps InfoPanelListBoxItems for the InfoPanelListBox and rejects any other type. When an item is
 * attached, the collection subscribes to its ItemChanged event and gives the item a link to the
 * owning list box; detaching undoes both steps.
 */
using System;
using DevExpress.XtraEditors.Controls;
using System.ComponentModel;

namespace Bravilia.Util.Gui.DevExpressExtensions.XtraEditors
{
	/// <summary>
	/// Collection of InfoPanelListBoxItems.
	/// </summary>
	[ListBindable(false)]
	public class InfoPanelListBoxItemCollection : ListBoxItemCollection
	{
		public InfoPanelListBoxItemCollection() : base()
		{
		}
		/// <summary>
		/// Gets an item at the specified position.
		/// </summary>
		[Description("Gets or sets an item at the specified position.")]
		public new InfoPanelListBoxItem this[int index] {
			// Uses an as-cast, so a slot that holds something else reads as null rather than
			// throwing.
			get { return List[index] as InfoPanelListBoxItem; }
			set { List[index] = value; }
		}
	
		protected override void OnValidate(object value) {
			// A null value fails here with NullReferenceException, because GetType is called on
			// it.
			if (!(value is InfoPanelListBoxItem))
				throw new ArgumentException(value.GetType().Name);
		}


		private InfoPanelListBox infoPanelListBox; 
		/// <summary>
		/// Copied into each item by Attach at the moment it is added, so it has to be set before
		/// items are added; InfoPanelListBox sets it right after creating the collection.
		/// </summary>
		protected internal InfoPanelListBox InfoPanelListBox
		{
			get
			{
				return infoPanelListBox;
			}
			set
			{
				infoPanelListBox=value;
			}
		}


		/// <summary>
		/// Adds an array of items to the current collection.
		/// </summary>
		/// <param name="items">The array of items to add.</param>
		public void AddRange(InfoPanelListBoxItem[] items) {
			base.AddRange(items);
		}
		

		protected override object ExtractItem(object item)
		{
			// Items are stored as given, with no unwrapping.
			return item;
		}
		protected override void Attach(object item)
		{
			InfoPanelListBoxItem infoPanelListBoxItem=(InfoPanelListBoxItem)item;
			infoPanelListBoxItem.ItemChanged+= new System.EventHandler(this.OnItemChanged);
			infoPanelListBoxItem.InfoPanelListBox=this.InfoPanelListBox;
		}
		protected override void Detach(object item)
		{
			InfoPanelListBoxItem infoPanelListBoxItem=(InfoPanelListBoxItem)item;
			// Removes the handler added in Attach, using an equal delegate for the same method and
			// target.
			infoPanelListBoxItem.ItemChanged-= new System.EventHandler(this.OnItemChanged);
			infoPanelListBoxItem.InfoPanelListBox=null;
		}
	}
}
