/*
 * Supplies item heights and the scrollbar decision for InfoPanelListBox. Each height is measured
 * with the owner's fonts and StringFormat, over a text width that is derived the way
 * CalcItemInfoCore lays the text out. Each GetItemSize call creates and disposes a Graphics from
 * the owner control.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors.ListControls;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;

namespace Bravilia.Util.Gui.DevExpressExtensions.XtraEditors
{
	/// <summary>
	/// Single-column list model for the InfoPanelListBox.
	/// </summary>
	public class InfoPanelSingleColumnModel : SingleColumnModel
	{
		public InfoPanelSingleColumnModel(InfoPanelListBox listBox) : base(listBox)
		{
		}

		protected override bool IsNeededScrollBar(Rectangle wndRect)
		{
			// Once the list has scrolled, the scrollbar stays, whatever the item heights.
			if (TopIndex > 0) return true;
			// A window narrower than the scrollbar never gets one.
			if (wndRect.Width < fScrollBar.Width) return false;
			int sumHeight = 0;
			// Adds up item heights and stops at the first item that overflows the window; an empty
			// list gives false.
			for (int itemIndex = 0; itemIndex < fListBox.ItemCount; itemIndex++) 
			{
				sumHeight += GetItemSize(itemIndex, wndRect.Width).Height;
				if (sumHeight > wndRect.Height) return true;
			}
			return false;
		}

		protected override Size GetItemSize(int index, int width)
		{
			Size result = base.GetItemSize(index, width);
			InfoPanelListBoxItem item = InfoPanelListBox.Items[index];
			
			// This must mirror the text width in CalcItemInfoCore. If it differs, the measured
			// heights will not match the painted text. The 3 are the pixel taken off the width
			// there and the 1 px inset on each side.
			int textAreaWidth = width - 3;
			textAreaWidth -= 2*item.OffsetLeftRight;
			if (InfoPanelListBox.ShowBorder)
				textAreaWidth-=2*InfoPanelListBox.BorderWidth;
			if (item.LeftImage!=null) 
				textAreaWidth-=item.LeftImage.Width+item.OffsetLeftRight;
			if (item.RightImage!=null)
				textAreaWidth-=item.RightImage.Width+item.OffsetLeftRight;

			Graphics g=InfoPanelListBox.CreateGraphics();
			SizeF sizeHeader;
			SizeF sizeDetail;
			try
			{
				// The header is measured even when Value is null or empty; only the detail is
				// skipped when it is empty.
				sizeHeader=g.MeasureString((string)item.Value, InfoPanelListBox.HeaderFont, textAreaWidth, InfoPanelListBox.StringFormat);
				sizeDetail=SizeF.Empty;
				if (item.DetailValue!=null && item.DetailValue.Length>0) 
				{
					// Eight pixels narrower because the detail is indented by 8 in the layout.
					sizeDetail=g.MeasureString(item.DetailValue, 
						InfoPanelListBox.DetailFont, textAreaWidth - 8, InfoPanelListBox.StringFormat);
				}
			}
			finally
			{
				g.Dispose();
			}

			// The 2 is the 1 px inset at top and bottom, and the 6 is the gap above the header.
			// Example: OffsetTopBottom 2, border width 1 and a 15 px header give 2+4+6+15 = 27,
			// plus 2 for the border = 29; a 13 px detail adds 6+13 for 48.
			result.Height=2+2*item.OffsetTopBottom+6+Convert.ToInt32(sizeHeader.Height);
			if (InfoPanelListBox.ShowBorder)
				result.Height+=2*InfoPanelListBox.BorderWidth;
			if (item.DetailValue!=null && item.DetailValue.Length>0) 
				result.Height += 6+Convert.ToInt32(sizeDetail.Height);
			// Items are at least as tall as the taller image plus insets; for example, a 32 px
			// image with offset 2 and border 1 gives 2+4+2+32 = 40.
			int minimalHeight = 2 + 2*item.OffsetTopBottom 
				+ (InfoPanelListBox.ShowBorder ? 2*InfoPanelListBox.BorderWidth : 0) 
				+ Math.Max(item.LeftImage!=null ? item.LeftImage.Height : 0,
				item.RightImage!=null ? item.RightImage.Height : 0);
			result.Height = Math.Max(result.Height, minimalHeight);
			return result;
		}

		protected InfoPanelListBox InfoPanelListBox 
		{
			get { return fListBox as InfoPanelListBox; }
		}
	}
}
