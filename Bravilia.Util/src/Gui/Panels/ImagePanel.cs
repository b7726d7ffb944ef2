/*
 * An abstract bordered panel that draws an optional image at its left and right edges and leaves
 * the area between them to subclasses through PaintForeground. OnPaint shrinks the client
 * rectangle by the offsets, and by the border width when a border is shown. It then places each
 * image at its vertical alignment and computes the text rectangle between them. Both images share
 * one ImageAttributes, which keys out TransparentColor and, while the panel is disabled, also
 * applies a gray color matrix; OnEnabledChanged rebuilds it. Each appearance setter invalidates
 * the panel only when the value actually changes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Bravilia.Util.Gui.Panels
{
	public abstract class ImagePanel : BorderPanel
	{
		private Image leftImage;
		private ImageAlignment leftImageAlignment;
		private Image rightImage;
		private ImageAlignment rightImageAlignment;
		private int offsetTopBottom;
		private int offsetLeftRight;

		/// <summary>
		/// The first three columns hold identical weights, so the output red, green and blue are
		/// equal and the image turns gray. The last row adds 0.38 to each of those channels,
		/// lightening the result.
		/// </summary>
		private ColorMatrix grayMatrix;
		/// <summary>
		/// OnEnabledChanged replaces this instance, so the color key must be set again on each new
		/// one.
		/// </summary>
		private ImageAttributes imageAttributes;
		private Color transparentColor;

		protected ImagePanel()
		{
			offsetTopBottom = 2;
			offsetLeftRight = 4;

			grayMatrix = new ColorMatrix(new float[][] 
										 {
											 new float[]{0.2125f, 0.2125f, 0.2125f, 0, 0},
											 new float[]{0.2577f, 0.2577f, 0.2577f, 0, 0},
											 new float[]{0.0361f, 0.0361f, 0.0361f, 0, 0},
											 new float[]{     0,      0,      0, 1, 0},
											 new float[]{ 0.38f,  0.38f, 0.38f, 0, 1}
										 });
			imageAttributes = new ImageAttributes();
			imageAttributes.ClearColorKey();
			// Going through the setter puts the color key on imageAttributes. The setter's change
			// check passes because the field still holds Color.Empty, which differs from Magenta.
			TransparentColor = Color.Magenta;

			leftImageAlignment = ImageAlignment.Center;
			rightImageAlignment = ImageAlignment.Center;
		}

		[Category("Appearance"), DefaultValue(null), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual Image LeftImage
		{
			get
			{
				return this.leftImage;
			}

			set
			{
				if(this.leftImage != value)
				{
					this.leftImage = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// The designer finds this method by its ShouldSerialize naming convention, so a null image
		/// is left out of generated code.
		/// </summary>
		public virtual bool ShouldSerializeLeftImage()
		{
			return leftImage != null;
		}

		[Category("Appearance"), DefaultValue(ImageAlignment.Center), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual ImageAlignment LeftImageAlignment
		{
			get
			{
				return this.leftImageAlignment;
			}

			set
			{
				if(this.leftImageAlignment != value)
				{
					this.leftImageAlignment = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance"), DefaultValue(ImageAlignment.Center), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual ImageAlignment RightImageAlignment
		{
			get
			{
				return this.rightImageAlignment;
			}

			set
			{
				if(this.rightImageAlignment != value)
				{
					this.rightImageAlignment = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance"), DefaultValue(null), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual Image RightImage
		{
			get
			{
				return this.rightImage;
			}

			set
			{
				if(this.rightImage != value)
				{
					this.rightImage = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance"), DefaultValue(2), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual int OffsetTopBottom
		{
			get
			{
				return this.offsetTopBottom;
			}

			set
			{
				if(this.offsetTopBottom != value)
				{
					this.offsetTopBottom = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance"), DefaultValue(4), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual int OffsetLeftRight
		{
			get
			{
				return this.offsetLeftRight;
			}

			set
			{
				if(this.offsetLeftRight != value)
				{
					this.offsetLeftRight = value;
					Invalidate();
				}
			}
		}
		
		[Category("Appearance"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual Color TransparentColor
		{
			get
			{
				return transparentColor;
			}

			set
			{
				if(transparentColor != value)
				{
					transparentColor = value;
					// The same color serves as low and high bound, so only pixels of exactly that
					// color become transparent.
					imageAttributes.SetColorKey(transparentColor, transparentColor, ColorAdjustType.Bitmap);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// A fresh ImageAttributes is built rather than the matrix being removed from the old one.
		/// The gray matrix is added only while the panel is disabled, and the color key is restored
		/// in both states before the base raises EnabledChanged.
		/// </summary>
		protected override void OnEnabledChanged(System.EventArgs e)
		{
			imageAttributes.Dispose();
			imageAttributes = new ImageAttributes();
			imageAttributes.ClearColorKey();

			if(!Enabled)
				imageAttributes.SetColorMatrix(grayMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

			imageAttributes.SetColorKey(transparentColor, transparentColor, ColorAdjustType.Bitmap);
			base.OnEnabledChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle paintRect = ClientRectangle;
			// For a 100x30 client area with the default offsets of 4 and 2 and a shown border of
			// width 1, paintRect becomes 90x24 at (5,3).
			paintRect.Inflate(-offsetLeftRight, -offsetTopBottom);

			if(ShowBorder)
				paintRect.Inflate(-BorderWidth, -BorderWidth);

			Rectangle leftImageDst = Rectangle.Empty;
			if(LeftImage != null)
			{
				// Images larger than paintRect are clipped, not scaled: the source rectangle
				// starts at the image's top-left pixel and is as large as the destination. For a
				// 24-high area and a 16-high centered image, Y moves down by 4; Top leaves Y at
				// paintRect.Top.
				Size imageSize = new Size(
					System.Math.Min(paintRect.Width, LeftImage.Width),
					System.Math.Min(paintRect.Height, LeftImage.Height));
				Point location = paintRect.Location;
				if(leftImageAlignment == ImageAlignment.Center)
					location.Y += (paintRect.Height - imageSize.Height) / 2;
				else if(leftImageAlignment == ImageAlignment.Bottom)
					location.Y += paintRect.Height - imageSize.Height;

				leftImageDst = new Rectangle(location, imageSize);

				e.Graphics.DrawImage(
					LeftImage, 
					leftImageDst,
					0, 
					0, 
					leftImageDst.Width, 
					leftImageDst.Height,
					GraphicsUnit.Pixel,
					imageAttributes);
			}

			Rectangle rightImageDst = Rectangle.Empty;
			if(RightImage != null)
			{
				Size imageSize = new Size(
					System.Math.Min(paintRect.Width, RightImage.Width),
					System.Math.Min(paintRect.Height, RightImage.Height));
				// The right image is placed flush against paintRect.Right.
				Point location = new Point(
					paintRect.Right - imageSize.Width, 
					paintRect.Top);
				if(rightImageAlignment == ImageAlignment.Center)
					location.Y += (paintRect.Height - imageSize.Height) / 2;
				else if(rightImageAlignment == ImageAlignment.Bottom)
					location.Y += paintRect.Height - imageSize.Height;

				rightImageDst = new Rectangle(location, imageSize);

				e.Graphics.DrawImage(
					RightImage, 
					rightImageDst,
					0, 
					0, 
					rightImageDst.Width, 
					rightImageDst.Height,
					GraphicsUnit.Pixel,
					imageAttributes);
			}

			// Each image that is present takes its width plus one horizontal offset as a gap. In
			// the example, a 16-wide left image alone gives width 90 - 20 = 70, and the text
			// starts at X 21 + 4 = 25, ending at paintRect.Right 95.
			int width = paintRect.Width;
			if(LeftImage != null)
				width -= leftImageDst.Width + offsetLeftRight;
			if(RightImage != null)
				width -= rightImageDst.Width + offsetLeftRight; 
			
			Rectangle textRect = new Rectangle(
				new Point(LeftImage != null ? leftImageDst.Right + offsetLeftRight : paintRect.X, paintRect.Top),
				new Size(width, paintRect.Height));

			PaintForeground(e, paintRect, leftImageDst, rightImageDst, textRect);
		}

		/// <summary>
		/// Subclasses draw here after the images, using the rectangles OnPaint computed; this base
		/// version draws nothing.
		/// </summary>
		protected virtual void PaintForeground(PaintEventArgs e, Rectangle drawRect, Rectangle leftImageRect, Rectangle rightImageRect, Rectangle textRect)
		{
		}
	}
}
