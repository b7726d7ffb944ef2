using System;
using System.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors;

namespace Bravilia.Util.Gui.DevExpressExtensions.XtraEditors
{
	/// <summary>
	/// ViewInfo for the InfoPanelListBox
	/// </summary>
	public class InfoPanelListBoxViewInfo : BaseListBoxViewInfo
	{
		#region InfoPanelItemInfo
		/// <summary>
		/// ItemInfo (PaintInformation) for one ItemPanel.
		/// </summary>
		internal class InfoPanelItemInfo : BaseListBoxViewInfo.ItemInfo
		{
			private Rectangle leftImageRect;
			private Rectangle rightImageRect;
			private Rectangle headerRect;
			private Rectangle detailRect;

			/// <summary>
			/// Constructor of outer ItemPanel
			/// </summary>
			/// <param name="leftImageRect">the bounds of the left image</param>
			/// <param name="rightImageRect">the bounds of the right image</param>
			/// <param name="headerRect">the text bounds of the main-string (identified with item.Value) </param>
			/// <param name="detailRect">the text bounds of the sub-string (identified with item.Detail)</param>
			/// <param name="bounds">the bounds of the inner ItemPanel</param>
			/// <param name="item">the item to be rendered</param>
			/// <param name="itemText">the main string to be rendered</param>
			/// <param name="itemIndex">the index of this item in the ParentCollection</param>
			public InfoPanelItemInfo(Rectangle leftImageRect , Rectangle rightImageRect , 
				Rectangle headerRect, Rectangle detailRect,  Rectangle bounds, object item,
				string itemText, int itemIndex) : base(bounds, item,itemText,itemIndex)
			{
				this.leftImageRect=leftImageRect;
				this.rightImageRect=rightImageRect;
				this.headerRect=headerRect;
				this.detailRect=detailRect;
			}
			/// <summary>
			/// The bounds of the left image
			/// </summary>
			public Rectangle LeftImageRect
			{
				get
				{
					return leftImageRect;
				}
			}
			/// <summary>
			/// The bounds of the right image
			/// </summary>
			public Rectangle RightImageRect
			{
				get
				{
					return rightImageRect;
				}
			}
			/// <summary>
			/// The bounds of the Header
			/// </summary>
			public Rectangle HeaderRect
			{
				get
				{
					return headerRect;
				}
			}
			/// <summary>
			/// The bounds of the detail strinf
			/// </summary>
			public Rectangle DetailRect
			{
				get
				{
					return detailRect;
				}
			}
		}//class InfoPanelItemInfo
		#endregion InfoPanelItemInfo
		public InfoPanelListBoxViewInfo(InfoPanelListBox listBox) : base(listBox)
		{
		}

		protected override BaseListBoxViewInfo.ItemInfo CalcItemInfoCore(Rectangle bounds, object item, string itemText, int itemIndex)
		{
			InfoPanelListBoxItem aInfoPanelItem=OwnerControl.Items[itemIndex];
			// One pixel is taken from the width and one from each side, so the panels are
			// separated by a gap.
			bounds.Width-=1;
			bounds.Inflate(-1,-1);
			Rectangle aFullRect=bounds;

			Rectangle aTextBounds=aFullRect;
			// The content box shrinks by the item offsets and, when a border is shown, by the
			// border width as well. For example, a 200x60 item with offsets 4/2 and a border of 1
			// gives a 190x54 content box.
			aTextBounds.Inflate(-aInfoPanelItem.OffsetLeftRight, -aInfoPanelItem.OffsetTopBottom);
			if(OwnerControl.ShowBorder) 
				aTextBounds.Inflate(-OwnerControl.BorderWidth, -OwnerControl.BorderWidth);

			Rectangle aLeftImageRect=Rectangle.Empty;
			Size aLeftImageSize;
			Point aLeftImageLocation;
			if (aInfoPanelItem.LeftImage!=null) 
			{
				// Images are clipped to the content box. Alignment offsets use the real image
				// height, so a tall image can start above the box.
				aLeftImageSize=new Size(Math.Min(aTextBounds.Width, aInfoPanelItem.LeftImage.Width),
					Math.Min(aTextBounds.Height, aInfoPanelItem.LeftImage.Height));
				aLeftImageLocation=aTextBounds.Location;
				if (aInfoPanelItem.LeftImageAlignment==ImageAlignment.Center) 
					aLeftImageLocation.Y+=(aTextBounds.Height - aInfoPanelItem.LeftImage.Height) / 2;
				else
					if (aInfoPanelItem.LeftImageAlignment==ImageAlignment.Bottom) 
					aLeftImageLocation.Y+=(aTextBounds.Height - aInfoPanelItem.LeftImage.Height); 
				aLeftImageRect=new Rectangle(aLeftImageLocation, aLeftImageSize);
			}
			Rectangle aRightImageRect=Rectangle.Empty;
			Size aRightImageSize;
			Point aRightImageLocation;
			if (aInfoPanelItem.RightImage!=null) 
			{
				aRightImageSize=new Size(Math.Min(aTextBounds.Width, aInfoPanelItem.RightImage.Width),
					Math.Min(aTextBounds.Height, aInfoPanelItem.RightImage.Height));
				// The right image sits against the right edge of the content box.
				aRightImageLocation=new Point(aTextBounds.Right - aRightImageSize.Width, 
					aTextBounds.Top);
				if (aInfoPanelItem.RightImageAlignment==ImageAlignment.Center) 
					aRightImageLocation.Y+=(aTextBounds.Height - aInfoPanelItem.RightImage.Height) / 2;
				else
					if (aInfoPanelItem.RightImageAlignment==ImageAlignment.Bottom) 
					aRightImageLocation.Y+=(aTextBounds.Height - aInfoPanelItem.RightImage.Height); 

				aRightImageRect=new Rectangle(aRightImageLocation, aRightImageSize);
			}

			// Each image takes its own width plus one horizontal offset from the text width. For
			// example, 190 minus a 16 px image and 4 leaves 170.
			int aTextAreaWidth=aTextBounds.Width;
			if (aInfoPanelItem.LeftImage!=null) 
				aTextAreaWidth-=aLeftImageRect.Width + aInfoPanelItem.OffsetLeftRight;
			if (aInfoPanelItem.RightImage!=null) 
				aTextAreaWidth-=aRightImageRect.Width + aInfoPanelItem.OffsetLeftRight;
			Rectangle aTextRect = new Rectangle(
				new Point(aInfoPanelItem.LeftImage!=null ? aLeftImageRect.Right + aInfoPanelItem.OffsetLeftRight : aTextBounds.X, 
				aTextBounds.Top), new Size(aTextAreaWidth, aTextBounds.Height));
			// Six pixels of space above the header. GetItemSize adds the same 6 so that the
			// heights agree.
			aTextRect.Y+=6;
			aTextRect.Height-=6;

			//Calculate DetailBounds
			Rectangle aDetailBounds=Rectangle.Empty;
			// The detail area is only calculated when there is detail text. Otherwise it stays
			// Rectangle.Empty.
			if (aInfoPanelItem.DetailValue!=null && aInfoPanelItem.DetailValue.Length>0) 
			{
				Graphics aGraphics=OwnerControl.CreateGraphics();
				SizeF aHeaderSize;
				SizeF aDetailSize;
				try
				{
					// The cast means Value must be a string (or null), or an InvalidCastException
					// is thrown.
					aHeaderSize=aGraphics.MeasureString((string)aInfoPanelItem.Value, OwnerControl.HeaderFont, aTextRect.Width, OwnerControl.StringFormat);
					aDetailSize=aGraphics.MeasureString(aInfoPanelItem.DetailValue, 
						OwnerControl.DetailFont, aTextRect.Width - 8, OwnerControl.StringFormat);
				}
				finally
				{
					aGraphics.Dispose();
				}
				// The detail height is limited to the space left under the header and its 6 px
				// gap. It can become negative when the header fills the item.
				int aMaxDetailHeight=aTextRect.Height-Convert.ToInt32(aHeaderSize.Height)-6;
				// The detail text is indented by 8 px, and the same 8 is taken off its width when
				// it is measured.
				aDetailBounds=new Rectangle(
					new Point(aTextRect.X+8, aTextRect.Y + 6 + Convert.ToInt32(aHeaderSize.Height)),
					new Size(aTextRect.Width - 8, Math.Min(Convert.ToInt32(aDetailSize.Height), aMaxDetailHeight)));
			}

			return new InfoPanelItemInfo(
				aLeftImageRect,
				aRightImageRect , 
				aTextRect,
				aDetailBounds,
				aFullRect,
				item,
				itemText,
				itemIndex);
		}
		protected internal InfoPanelListBox OwnerControl 
		{
			get 
			{
				return base.OwnerControl as InfoPanelListBox;
			}
		}
	}//class InfoPanelListBoxViewInfo
}//namespace
