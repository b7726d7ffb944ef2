using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Bravilia.Util.Gui.Panels.Design;

namespace Bravilia.Util.Gui.Panels
{
	/// <summary>
	/// Panel that divides areas of a form: it paints its BackColor, or with
	/// AdvancedBrush.UseAdvancedBrush the colour or gradient the brush settings describe.
	/// </summary>
	[Designer(typeof(DividerPanelDesigner))]
	public class DividerPanel : BasePanel, ISupportInitialize
	{
		private AdvancedBrushSettings advancedBrush;
		private bool fixedWidth;
		private bool fixedHeight;

		public DividerPanel()
		{
			advancedBrush = new AdvancedBrushSettings();
			advancedBrush.OnChanged += new EventHandler(advancedBrush_OnChanged);
		}

		[Category("Appearance"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AdvancedBrushSettings AdvancedBrush
		{
			get { return advancedBrush; }
		}

		/// <summary>
		/// The designer offers no handles to change the width.
		/// </summary>
		[Category("Layout"), DefaultValue(false), Browsable(true)]
		public bool FixedWidth
		{
			get { return fixedWidth; }
			set { fixedWidth = value; }
		}

		/// <summary>
		/// The designer offers no handles to change the height.
		/// </summary>
		[Category("Layout"), DefaultValue(false), Browsable(true)]
		public bool FixedHeight
		{
			get { return fixedHeight; }
			set { fixedHeight = value; }
		}

		private void advancedBrush_OnChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle rectangle = ClientRectangle;
			Brush brush;

			if (!advancedBrush.UseAdvancedBrush)
				brush = new SolidBrush(BackColor);
			else
			{
				switch (advancedBrush.Type)
				{
					case AdvancedBrushType.Solid:
						brush = new SolidBrush(advancedBrush.StartColor);
						break;
					case AdvancedBrushType.VerticalGradient:
						brush = AdvancedBrushSettings.CreateLinearGradientBrush(rectangle, advancedBrush.StartColor, advancedBrush.EndColor, LinearGradientMode.Vertical);
						break;
					case AdvancedBrushType.DiagonalGradient:
						brush = AdvancedBrushSettings.CreateLinearGradientBrush(rectangle, advancedBrush.StartColor, advancedBrush.EndColor, LinearGradientMode.ForwardDiagonal);
						break;
					case AdvancedBrushType.DarkerColor:
						brush = AdvancedBrushSettings.CreateLinearGradientBrush(rectangle, advancedBrush.StartColor, ControlPaint.Dark(advancedBrush.StartColor), LinearGradientMode.Vertical);
						break;
					case AdvancedBrushType.LighterColor:
						brush = AdvancedBrushSettings.CreateLinearGradientBrush(rectangle, advancedBrush.StartColor, ControlPaint.Light(advancedBrush.StartColor), LinearGradientMode.Vertical);
						break;
					case AdvancedBrushType.FreeAngleGradient:
						brush = AdvancedBrushSettings.CreateLinearGradientBrush(rectangle, advancedBrush.StartColor, advancedBrush.EndColor, advancedBrush.Angle);
						break;
					default:
						brush = AdvancedBrushSettings.CreateLinearGradientBrush(rectangle, advancedBrush.StartColor, advancedBrush.EndColor, LinearGradientMode.Horizontal);
						break;
				}
			}

			// The gradient brushes are null for an empty rectangle; then there is nothing to paint.
			if (brush != null)
			{
				e.Graphics.FillRectangle(brush, rectangle);
				brush.Dispose();
			}
			base.OnPaint(e);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			Invalidate();
		}
	}
}
