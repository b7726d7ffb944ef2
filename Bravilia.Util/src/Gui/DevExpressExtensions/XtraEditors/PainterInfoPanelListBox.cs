/*
 * Paints each item of an info-panel list box in this order: selection fill, optional border, left
 * and right images, a header line and an optional detail line, so later parts draw over earlier
 * ones. Item geometry comes from the view info's rectangles, while colors, fonts, border settings
 * and string format are read from the owning list box through the item. The default focus
 * rectangle is suppressed, so selection shows only through the fill.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors ;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing ;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.BaseEditListControls ;
using DevExpress.Utils ;
using Bravilia.Util.Gui.Panels;

namespace Bravilia.Util.Gui.DevExpressExtensions.XtraEditors
{
	public class PainterInfoPanelListBox : BasePainterListBox
	{
    /// <summary>
    /// Shared by every painter instance; its color key makes magenta pixels of item images
    /// transparent when drawn.
    /// </summary>
    private static System.Drawing.Imaging. ImageAttributes imageAttributes;

    static PainterInfoPanelListBox() 
    {
      imageAttributes = new System.Drawing.Imaging.ImageAttributes();
      imageAttributes.ClearColorKey();
      imageAttributes.SetColorKey(System.Drawing.Color.Magenta, System.Drawing.Color.Magenta, System.Drawing.Imaging.ColorAdjustType.Bitmap);
    }

    protected override void DrawItemCore(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo, ListBoxDrawItemEventArgs e)
    {
      // Any view info or item info of another type makes these casts throw InvalidCastException.
      InfoPanelListBoxViewInfo.InfoPanelItemInfo infoPanelItemInfo = (InfoPanelListBoxViewInfo.InfoPanelItemInfo)itemInfo;
      InfoPanelListBoxViewInfo viewInfo = (InfoPanelListBoxViewInfo)info.ViewInfo;
      InfoPanelListBoxItem infoPanelItem = viewInfo.OwnerControl.Items[e.Index];

      // A focused or selected item gets the selection fill; otherwise the background is left as it
      // is.
      if ((e.State & System.Windows.Forms.DrawItemState.Focus) > 0 || (e.State & System.Windows.Forms.DrawItemState.Selected) > 0)
        using (SolidBrush selectionBrush = new SolidBrush(infoPanelItem.InfoPanelListBox.SelectionColor))
          e.Graphics.FillRectangle(selectionBrush,infoPanelItemInfo.Bounds);

      if (infoPanelItem.InfoPanelListBox.ShowBorder)
      {
        Pen borderPen = new Pen(System.Drawing.SystemColors.ControlDark, infoPanelItem.InfoPanelListBox.BorderWidth);
        // Inset keeps the whole stroke inside the item bounds, so a wide border does not spill
        // into neighbouring items.
        borderPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
        e.Graphics.DrawRectangle(borderPen, infoPanelItemInfo.Bounds);
        borderPen.Dispose();
      }

      if (infoPanelItem.LeftImage != null)
      {
        // The source rectangle starts at the image's top-left and matches the target size, so the
        // image is drawn unscaled and cropped: a 20x20 image in a 16x16 rectangle shows its
        // top-left 16x16 pixels.
        e.Graphics.DrawImage(infoPanelItem.LeftImage,
                             infoPanelItemInfo.LeftImageRect,0,0,infoPanelItemInfo.LeftImageRect.Width,infoPanelItemInfo.LeftImageRect.Height,
                             System.Drawing.GraphicsUnit.Pixel,imageAttributes);
      }

      if (infoPanelItem.RightImage != null)
      {
        e.Graphics.DrawImage(infoPanelItem.RightImage,
                             infoPanelItemInfo.RightImageRect,0,0,infoPanelItemInfo.RightImageRect.Width,infoPanelItemInfo.RightImageRect.Height,
                             System.Drawing.GraphicsUnit.Pixel,imageAttributes);
      }

      e.Graphics.DrawString((string)infoPanelItem.Value,infoPanelItem.InfoPanelListBox.HeaderFont,
                            System.Drawing.SystemBrushes.ControlText,
                            infoPanelItemInfo.HeaderRect,
                            infoPanelItem.InfoPanelListBox.StringFormat);

      // An empty detail rectangle means no detail line was laid out, so only the header is drawn.
      if (infoPanelItemInfo.DetailRect != System.Drawing.Rectangle.Empty)
      {
        e.Graphics.DrawString(infoPanelItem.DetailValue, infoPanelItem.InfoPanelListBox.DetailFont,
                              System.Drawing.SystemBrushes.ActiveCaption,
                              infoPanelItemInfo.DetailRect,
                              infoPanelItem.InfoPanelListBox.StringFormat);
      }
    }

    protected override void DrawFocusRect(ControlGraphicsInfoArgs info)
    {
    }
  }
}
