/*
 * Shows a single-column DevExpress list box whose entries are InfoPanelListBoxItem panels, each
 * with a bold header, an optional detail text and optional left and right images. The control owns
 * the item collection and the shared header font, detail font and StringFormat.
 * InfoPanelSingleColumnModel measures item heights with these, and InfoPanelListBoxViewInfo lays
 * out each item's rectangles with the same values. The base class reaches the items through the
 * *Core overrides rather than through its own storage. Unbound collection changes are passed on to
 * the base list logic.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ListControls;
using System.ComponentModel;

namespace Bravilia.Util.Gui.DevExpressExtensions.XtraEditors
{
	/// <summary>
	/// Displays a list of information panels - like onlineshop
	/// </summary>
	[ToolboxItem(true)]
	public class InfoPanelListBox : BaseListBoxControl
	{
		/// <summary>
		/// Left empty, so this control does no work when the measure-item handler changes; item
		/// heights come from InfoPanelSingleColumnModel.GetItemSize.
		/// </summary>
		protected override void OnMeasureItemHandlerChanged()
		{
		}



        private InfoPanelListBoxItemCollection items;
		/// <summary>
		/// Bold version of Control.DefaultFont, used both to measure and to lay out the header, so
		/// both places get the same height for the same text.
		/// </summary>
		private Font headerFont;
		private Font detailFont;
		/// <summary>
		/// Near alignment, ellipsis trimming and LineLimit, so only whole lines are shown and a
		/// cut-off line ends in an ellipsis; both measuring and layout pass it to MeasureString.
		/// </summary>
		private StringFormat format;
		private bool showBorder;
		private int borderWidth;
		private Color selectionColor;
		/// <summary>
		/// Created on first request and then reused; see CreateListBoxModelCore.
		/// </summary>
		private InfoPanelSingleColumnModel listBoxModel;






		#region General Methods

		internal Font HeaderFont
		{
			get { return headerFont; }
		}
		internal Font DetailFont
		{
			get { return detailFont; }
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// This property indicates whether a border (outline)
		/// is painted around the control or not.
		/// </summary>
		[Category("Appearance"), DefaultValue(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool ShowBorder
		{
			get 
			{
				return showBorder;
			}
			set
			{
				// Repaints only when the value really changes; layout and item heights read
				// ShowBorder directly.
				if(showBorder!=value)
				{
					showBorder=value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// This property sets the with of the paintd border
		/// </summary>
		[Category("Appearance"), DefaultValue(1), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int BorderWidth
		{
			get
			{
				return borderWidth;
			}
			set 
			{
				// No range check: the width is subtracted twice from the text width and added
				// twice to the item height, so large values shrink the text area.
				if(borderWidth!=value)
				{
					borderWidth=value;
					Invalidate();
				}
			}
		}
		internal StringFormat StringFormat
		{
			get
			{
				return format;
			}
		}

		/// <summary>
		/// Overrides the base property and disables it.
		/// Single-column control.
		/// </summary>
		[Browsable(false)]
		public new bool MultiColumn
		{
			// Always reports false and the setter discards the value, so the control stays
			// single-column even if a designer or caller sets it.
			get { return false; }
			set { ; }
		}
		/// <summary>
		/// This property sets the color which is painted in the selected items background.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual Color SelectionColor 
		{
			get 
			{
				return selectionColor;
			}
			set 
			{
				if(selectionColor!=value)
				{
					selectionColor = value;
					Invalidate();
				}
			}
		}
		#endregion




		#region Component Designer generated code

		/// <summary>
		/// Initializes the control.
		/// </summary>
		protected override void InitializeComponent()
		{
			items=new InfoPanelListBoxItemCollection();
			Items.ListChanged+=new System.ComponentModel.ListChangedEventHandler(this.OnCollectionChanged);
			Items.InfoPanelListBox=this;
			headerFont=new Font(Control.DefaultFont.FontFamily,Control.DefaultFont.Size,FontStyle.Bold);
			detailFont=new Font(Control.DefaultFont.FontFamily,Control.DefaultFont.Size,FontStyle.Regular);
			format=new StringFormat();
			format.Alignment=StringAlignment.Near;
			format.LineAlignment=StringAlignment.Near;
			format.Trimming=StringTrimming.EllipsisCharacter;
			format.FormatFlags|=StringFormatFlags.LineLimit;
			showBorder=true;
			borderWidth=1;
			selectionColor=SystemColors.Info;
			base.InitializeComponent();
		}

		#endregion

		#region Overrides
		/// <summary>
		/// Handles changes of the items collection.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnCollectionChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			// While a valid data source is bound, changes to the Items collection are not passed
			// on to the base list logic.
			if (IsValidDataSource) return;
			base.OnListChanged(sender, e);
		}
		protected override BaseStyleControlViewInfo CreateViewInfo()
		{
			return new InfoPanelListBoxViewInfo(this);
		}

		/// <summary>
		/// Creates the control's painter.
		/// </summary>
		/// <returns></returns>
		protected override BaseControlPainter CreatePainter()
		{
			return new PainterInfoPanelListBox();
		}

		protected override ListBoxModel CreateListBoxModelCore()
		{
			// Caches the model, so every call returns the same InfoPanelSingleColumnModel
			// instance.
			if(listBoxModel==null)
			{
				listBoxModel=new InfoPanelSingleColumnModel(this);
			}
			return listBoxModel;
		}
		
		protected override int ItemCountCore
		{
			get { return Items.Count; }
		}
		
		protected override void DoSort()
		{
			SortItemsHelper itemsSort = new SortItemsHelper(Items, this);
			itemsSort.DoSort();
		}
		
		protected override object GetItemCore(int index)
		{
			return Items[index];
		}

		protected override void SetItemCore(object item)
		{
			// An item that is not in the collection leaves the current selection as it is.
			int index = Items.IndexOf(item);
			if (index != -1)
				SelectedIndex = index;
		}

		protected override object GetItemValueCore(int index)
		{
			// The item's Value is also the header text that is measured and drawn.
			return Items[index].Value;
        }
		
		protected override void SetItemValueCore(object itemValue, int index)
		{
			// A whole InfoPanelListBoxItem replaces the entry at the index; any other value only
			// becomes the existing item's Value, keeping its images, detail and offsets.
			InfoPanelListBoxItem item = itemValue as InfoPanelListBoxItem;
			if (item != null)
				Items[index] = item;
			else
				Items[index].Value = itemValue;
		}
		
		protected override ItemSizeHelper CreateSizeHelper()
		{
			return new ItemSizeHelper(this, Items);
		}
		#endregion Overrides

		#region Items
		[Description("Gets the items collection.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public InfoPanelListBoxItemCollection Items
		{
			get { return items; }
		}


		#endregion Items

		protected internal InfoPanelListBoxViewInfo ViewInfo
		{
			get
			{
				// Yields null if the base view info is not an InfoPanelListBoxViewInfo, although
				// CreateViewInfo always creates one.
				return base.ViewInfo as InfoPanelListBoxViewInfo;
			}
		}	
	}//class
}//namespace
