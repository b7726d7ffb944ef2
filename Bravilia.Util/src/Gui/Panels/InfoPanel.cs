/*
 * A panel that paints a bold caption from Text on the system info background and, under it, an
 * indented explanation text, with the left image aligned to the top. Disabling the panel lightens
 * the caption, explanation and background colors through temporary brushes, which are disposed
 * after drawing. In the designer an empty explanation shows a placeholder, but serialization reads
 * the stored field, so the placeholder never reaches generated code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Bravilia.Util.Gui.Panels
{
	public class InfoPanel : ImagePanel
	{
		private Font headerFont;
		private Font detailFont;
		private StringFormat format;
		private Image ownImage;
		private string explanationText;

		public InfoPanel()
		{
			Text = Name;
			ShowBorder = true;
			BorderWidth = 2;
			LeftImageAlignment = ImageAlignment.Top;

			// The panel owns these fonts and the format and releases them in Dispose.
			headerFont = new Font(DefaultFont.FontFamily, DefaultFont.Size, FontStyle.Bold);
			detailFont = new Font(DefaultFont.FontFamily, DefaultFont.Size, FontStyle.Regular);

			format = new StringFormat();
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Near;
			// LineLimit lays out only whole lines that fit, and EllipsisCharacter ends the last
			// visible line with an ellipsis when text is cut off.
			format.Trimming = StringTrimming.EllipsisCharacter;
			format.FormatFlags |= StringFormatFlags.LineLimit;

			// explanationText starts empty rather than null, which the Length checks in the
			// getter, ShouldSerializeExplanationText and PaintForeground rely on.
			ResetExplanationText();
		}

		public override Image LeftImage
		{
			get
			{
				Image customImage = base.LeftImage;
				if(customImage == null)
					return ownImage;
				else
					return customImage;
			}

			set
			{
				base.LeftImage = value;
			}
		}

		protected override Size DefaultSize
		{
			get
			{
				return new Size(200, 56);
			}
		}

		[Category("Appearance"), Browsable(true), DefaultValue(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool ShowBorder
		{
			get
			{
				return base.ShowBorder;
			}
			set
			{
				base.ShowBorder = value;
			}
		}

		[Category("Appearance"), DefaultValue(2), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override int BorderWidth
		{
			get
			{
				return base.BorderWidth;
			}

			set
			{
				base.BorderWidth = value;
			}
		}

		[Category("Appearance"), DefaultValue(ImageAlignment.Top), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override ImageAlignment LeftImageAlignment
		{
			get
			{
				return base.LeftImageAlignment;
			}
			set
			{
				base.LeftImageAlignment = value;
			}
		}

		[Category("Appearance"), Browsable(true), Localizable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual string ExplanationText
		{
			get
			{
				// GetService finds an IDesignerHost only while the panel is sited in a designer,
				// so the placeholder appears at design time and never at run time.
				if(GetService(typeof(System.ComponentModel.Design.IDesignerHost)) != null && explanationText.Length == 0)
					return "<put explanation text here>";
				else
					return explanationText;
			}

			set
			{
				if(explanationText != value)
				{
					// A null value is stored as an empty string.
					explanationText = value != null ? value : string.Empty;
					Invalidate();
				}
			}
		}
		public virtual bool ShouldSerializeExplanationText()
		{
			return explanationText.Length > 0;
		}
		public virtual void ResetExplanationText()
		{
			explanationText = string.Empty;
		}

		protected override void PaintForeground(PaintEventArgs e, Rectangle drawRect, Rectangle leftImageRect, Rectangle rightImageRect, Rectangle textRect)
		{
			e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            // The caption starts 6 pixels below the top of textRect, while the bottom edge stays
            // where it was.
            textRect.Y += 6;
			textRect.Height -= 6;

			Brush captionBrush = SystemBrushes.ControlText;
			// A new brush is created only when the panel is disabled and is disposed under the
			// same condition, so the shared SystemBrushes objects are never disposed.
			if(!Enabled)
				captionBrush = new SolidBrush(ControlPaint.LightLight(SystemColors.ControlText));

			e.Graphics.DrawString(Text, headerFont, captionBrush, textRect, format);
			if(!Enabled)
				captionBrush.Dispose();

			if(ExplanationText.Length > 0)
			{
				// If textRect is 40 high after the shift and the header measures 13, then
				// heightLeft = 40 - 13 - 6 = 21. The explanation then starts 19 pixels below
				// textRect.Y and 8 to the right, with height min(measured height, 21).
				SizeF headerSize = e.Graphics.MeasureString(Text, headerFont, textRect.Width, format);
				SizeF explanationSize = e.Graphics.MeasureString(ExplanationText, detailFont, textRect.Width - 8, format);

				int heightLeft = textRect.Height - Convert.ToInt32(headerSize.Height) - 6;
				Rectangle explanationRect = new Rectangle(new Point(textRect.X + 8, textRect.Y + Convert.ToInt32(headerSize.Height) + 6), 
					new Size(textRect.Width - 8, Math.Min(Convert.ToInt32(explanationSize.Height), heightLeft)));

				Brush infoBrush = SystemBrushes.ActiveCaption;
				if(!Enabled)
					infoBrush = new SolidBrush(ControlPaint.LightLight(SystemColors.ActiveCaption));

				e.Graphics.DrawString(ExplanationText, detailFont, infoBrush, explanationRect, format);
				if(!Enabled)
					infoBrush.Dispose();
			}
		}

		protected override void PaintBackground (PaintEventArgs e, Rectangle paintRect)
		{
			// This uses the same disabled-only brush pattern as the text, filling paintRect with
			// the lightened info color.
			Brush infoBrush = SystemBrushes.Info;
			if(!Enabled)
				infoBrush = new SolidBrush(ControlPaint.LightLight(SystemColors.Info));

			e.Graphics.FillRectangle(infoBrush, paintRect);
			if(!Enabled)
				infoBrush.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			// The fonts and format are released only on explicit disposal, not when called from a
			// finalizer.
			if(disposing)
			{
				headerFont.Dispose();
				detailFont.Dispose();
				format.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
