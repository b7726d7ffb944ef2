/*
 * Holds the data for one panel in an InfoPanelListBox: the header Value from the base ListBoxItem,
 * a detail string, left and right images with vertical alignments, and inner offsets. Most setters
 * call Changed only when the value differs. Changed is meant to raise ItemChanged, which
 * InfoPanelListBoxItemCollection subscribes to when it attaches the item. The four convenience
 * constructors chain into the eight-argument one, and the type converter rebuilds items in
 * designer code through that same constructor. The header Value is cast to string when it is
 * measured, so any non-string value throws InvalidCastException.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

namespace Bravilia.Util.Gui.DevExpressExtensions.XtraEditors
{
	/// <summary>
	/// ListBoxItem for a InfoPanelListBox
	/// </summary>
	[TypeConverter("Bravilia.Util.Gui.DevExpressExtensions.XtraEditors.InfoPanelListBoxItemTypeConverter, Bravilia.Util")]
	public class InfoPanelListBoxItem : ListBoxItem
	{
		#region Private Fields

		private string detailValue;
		private Image leftImage;
		private Image rightImage;
		private InfoPanelListBox infoPanelListBox;
		/// <summary>
		/// Subtracted on both sides of the text area, and once more beside each image that is
		/// present.
		/// </summary>
		private int offsetLeftRight;
		/// <summary>
		/// Inset above and below the text; the measured height adds it twice.
		/// </summary>
		private int offsetTopBottom;
		private ImageAlignment leftImageAlignment;
		private ImageAlignment rightImageAlignment;
		private object tag;
		/// <summary>
		/// Layout rectangles for this item, of the type produced by InfoPanelListBoxViewInfo.
		/// </summary>
		private InfoPanelListBoxViewInfo.InfoPanelItemInfo itemInfo;


		internal InfoPanelListBoxViewInfo.InfoPanelItemInfo ItemInfo 
		{
			get
			{
				return itemInfo;
			}
			set
			{
				itemInfo=value;
			}
		}
		#endregion
		#region Public Constructors

		/// <summary>
		/// Value is null and the detail is empty, so the item measures a null header and no detail
		/// block.
		/// </summary>
		public InfoPanelListBoxItem() : this(null)
		{
		}
		public InfoPanelListBoxItem(object value) : this(value, string.Empty, null, null)
		{
		}
		/// <summary>
		/// Defaults of 4 horizontal, 2 vertical and top-aligned images, matching the DefaultValue
		/// attributes on the properties.
		/// </summary>
		public InfoPanelListBoxItem(object value, string detailValue, Image leftImage, 
			Image rightImage) : this (value, detailValue, leftImage, rightImage, 4, 2, ImageAlignment.Top, ImageAlignment.Top)
		{

		}
		/// <summary>
		/// Parameter order must match the argument array built in
		/// InfoPanelListBoxItemTypeConverter.GetInstanceDescriptor.
		/// </summary>
		public InfoPanelListBoxItem(object value, string detailValue, Image leftImage, 
				Image rightImage, int offsetLeftRight, int offsetTopBottom, 
			ImageAlignment leftImageAlignment, ImageAlignment rightImageAlignment): base (value)
		{
			this.detailValue		= detailValue;
			this.leftImage			= leftImage;
			this.rightImage			= rightImage;
			this.offsetLeftRight	= offsetLeftRight;
			this.offsetTopBottom	= offsetTopBottom;
			this.leftImageAlignment = leftImageAlignment;
			this.rightImageAlignment= rightImageAlignment;
		}


		#endregion

		#region Properties
		/// <summary>
		/// Vertical offset between text and inner items borders.
		/// </summary>
		[DefaultValue(2), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual int OffsetTopBottom 
		{
			get 
			{
				return offsetTopBottom;
			}
			set 
			{
				if(offsetTopBottom!=value)
				{
					offsetTopBottom = value;
					Changed();
				}
			}
		}

		/// <summary>
		/// Horizontal offset between text and inner items borders.
		/// </summary>
		[DefaultValue(4), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual int OffsetLeftRight 
		{
			get 
			{
				return offsetLeftRight;
			}
			set 
			{
				if(offsetLeftRight!=value)
				{
					offsetLeftRight = value;
					Changed();
				}
			}
		}

		/// <summary>
		/// Center and Bottom move the left image down inside the text bounds; any other value keeps
		/// it at the top.
		/// </summary>
		[DefaultValue(ImageAlignment.Top), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ImageAlignment LeftImageAlignment {
			get { return leftImageAlignment; }
			// Unlike the other setters, this one does not call Changed, so no ItemChanged
			// notification is raised.
			set { 
							  leftImageAlignment = value;
						  }
		}

		[DefaultValue(ImageAlignment.Top), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ImageAlignment RightImageAlignment 
		{
			get { return rightImageAlignment; }
			// Does not call Changed either, so no ItemChanged notification is raised.
			set { 
							  rightImageAlignment = value;
						  }
		}

		/// <summary>
		/// Gets or sets the Detail value to be displayed.
		/// </summary>
		[Localizable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual string DetailValue {
			get { return detailValue; }
			set {
				// An empty or null detail is treated as absent: no detail rectangle is laid out
				// and no detail height is added.
				if (detailValue != value){
					detailValue = value;
					Changed();
				}
			}
		}

		/// <summary>
		/// Gets or sets the image displayed to right of the listbox item.
		/// </summary>
		[DefaultValue(null), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual Image RightImage {
			get { return rightImage; }
			set {
				if (rightImage != value){
					rightImage = value;
					Changed();
				}
			}
		}

		/// <summary>
		/// Gets or sets the image displayed to left of the listbox item.
		/// </summary>
		[DefaultValue(null), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual Image LeftImage {
			get { return leftImage; }
			set {
				if (leftImage != value){
					leftImage = value;
					Changed();
				}
			}
		}

		/// <summary>
		/// Gets or sets the user value associated with the item.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Tag {
			// Not serialized by the designer, not part of the type converter's constructor
			// arguments, and not passed to Changed.
			get { return tag; }
			set { tag = value; }
		}
		protected internal InfoPanelListBox InfoPanelListBox
		{
			get
			{
				// Set by InfoPanelListBoxItemCollection.Attach and cleared by Detach.
				return infoPanelListBox;
			}
			set
			{
				infoPanelListBox=value;
			}
		}



		#endregion Public Properties	

		#region Events
		/// <summary>
		/// Re-exposes the base event; add and remove go straight to the base, so handlers attached
		/// here are the ones the collection relies on.
		/// </summary>
		public new event EventHandler ItemChanged 
		{
			add
			{
				base.ItemChanged += value;
			}
			remove
			{
				base.ItemChanged -= value;
			}
		}
		#endregion

	}
}
