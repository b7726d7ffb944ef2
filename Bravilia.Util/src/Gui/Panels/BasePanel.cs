/*
 * Provides abstract bases for owner-drawn panels. BasePanel makes a control that paints itself
 * with double buffering, takes no focus and repaints when its text changes. BorderPanel adds an
 * optional border: it keeps one Pen in step with the border colour, the width and the Enabled
 * state. It paints its background inside the border and then draws the border, and it hides
 * inherited appearance and focus properties from the designer and from IntelliSense.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Bravilia.Util.Gui.Panels
{
	/// <summary>
	/// Base class for owner-drawn, non-selectable panels.
	/// </summary>
	public abstract class BasePanel : Control
	{
		protected BasePanel()
		{
			// User painting with double buffering, redraw on resize, and painting only in
			// WM_PAINT, so subclasses draw everything themselves without flicker.
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.UserMouse | 
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint,true);
			// Turns off selection, container behaviour, click and double-click handling and
			// transparent back colours, so the panel never takes focus and a transparent BackColor
			// is not supported.
			SetStyle(ControlStyles.ContainerControl | ControlStyles.StandardClick | 
				ControlStyles.StandardDoubleClick | ControlStyles.SupportsTransparentBackColor | 
				ControlStyles.Selectable,false);
			TabStop=false;
		}

		public override string Text 
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// Text may be drawn by a subclass, so changing it forces a repaint.
				Invalidate();
			}
		}

		/// <summary>
		/// Hidden and defaulting to false, matching the constructor, so the designer neither shows
		/// nor writes it.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(false)]
		public new bool TabStop
		{
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}
	}

	/// <summary>
	/// Panel with an optional border.
	/// </summary>
	public abstract class BorderPanel : BasePanel
	{
		#region General Data
		/// <summary>
		/// One pen, reused for the whole life of the panel; CreatePen updates it in place.
		/// </summary>
		private Pen borderPen;
		private Color borderColor;
		private int borderWidth;
		private bool showBorder;
		#endregion

		#region Constructor
		protected BorderPanel()
		{
			// Goes through the BorderColor setter, which already creates the pen with width 0,
			// since borderWidth is not yet set; the following CreatePen then sets it to 1.
			ResetBorderColor();
			borderWidth = 1;
			CreatePen();
		}
		#endregion

		#region Private Methods
		private void CreatePen()
		{
			// A disabled panel draws its border in a much lighter version of BorderColor.
			Color borderPaintingColor = Enabled ? borderColor : ControlPaint.LightLight(borderColor);
			if(borderPen==null)
			{
				borderPen = new Pen(borderPaintingColor,borderWidth);
				// Inset alignment keeps the stroke inside the rectangle, so drawing on
				// ClientRectangle does not clip the border.
				borderPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
			}
			else
			{
				borderPen.Color = borderPaintingColor;
				borderPen.Width = borderWidth;
			}
		}
		#endregion
		#region Overrides
		/// <summary>
		/// Raises the EnabledChanged event.
		/// </summary>
		/// <param name="e">An EventArgs containing event data.</param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			// Recolours the pen before the base raises EnabledChanged, so handlers and the repaint
			// see the new colour.
			CreatePen();
			base.OnEnabledChanged (e);
		}
		#endregion


		[Category("Appearance"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] 
		public virtual Color BorderColor 
		{
			get 
			{
				return borderColor;
			}
			set 
			{
				if(borderColor!=value)
				{
					borderColor = value;
					CreatePen();
					// Without a visible border the pen changes, but no repaint is needed.
					if(ShowBorder)
					{
						Invalidate();
					}
				}
			}
		}

		public virtual bool ShouldSerializeBorderColor()
		{
			// Together with ResetBorderColor, this follows the designer's ShouldSerialize/Reset
			// pattern: only a colour other than SystemColors.ControlDark is written.
			return borderColor!=SystemColors.ControlDark;
		}

		/// <summary>
		/// Goes through BorderColor, so the pen takes the colour and the border is repainted.
		/// </summary>
		public virtual void ResetBorderColor() 
		{
			BorderColor = SystemColors.ControlDark;
		}

		[Category("Appearance"), DefaultValue(1), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] 
		public virtual int BorderWidth 
		{
			get 
			{
				return borderWidth;
			}
			set 
			{
				if(borderWidth!=value)
				{
					borderWidth = value;
					CreatePen();
					// The pen width is updated even when the border is hidden, so it is right once
					// ShowBorder is turned on.
					if(ShowBorder)
					{
						Invalidate();
					}
				}
			}
		}

		[Category("Appearance"), DefaultValue(false), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] 
		public virtual bool ShowBorder 
		{
			get
			{
				return showBorder;
			}
			set 
			{
				if(showBorder!=value)
				{
					showBorder = value;
					// Always repaints, because the background area and the border both depend on
					// this flag.
					Invalidate();
				}
			}
		}

		#region Paint Methods

		/// <summary>
		/// Raises the <see cref="Control.OnPaintBackground"/> method.
		/// </summary>
		/// <param name="pevent">A <see cref="PaintEventArgs"/> containing information about the control to paint.</param>
		protected override void OnPaintBackground(PaintEventArgs pevent) 
		{
			Rectangle paintRect = ClientRectangle;
			if(ShowBorder)
			{
				// The background gets the area inside the border; for example, a 100x50 client
				// area with width 2 gives 96x46 at (2,2).
				paintRect.Inflate(-borderWidth,-borderWidth);
			}
			// The base OnPaintBackground is not called, so nothing but PaintBackground fills the
			// background; BackColor is not painted here.
			PaintBackground(pevent,paintRect);
			if(ShowBorder)
			{
				// Drawn after the background, so the border stays on top.
				pevent.Graphics.DrawRectangle(borderPen,ClientRectangle);
			}
		}

		/// <summary>
		/// Paints the background of the control.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> containing information about the control to paint.</param>
		/// <param name="paintRect">The area inside the border.</param>
		protected virtual void PaintBackground(PaintEventArgs e,Rectangle paintRect)
		{
		}

		#endregion

		/// <summary>
		/// Hidden from the designer and IntelliSense, because this panel does not paint BackColor
		/// itself.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}
	
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Font Font
		{
			// Hidden the same way; a subclass decides whether Font is used at all.
			get { return base.Font; }
			set { base.Font = value; }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new int TabIndex
		{
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}

		/// <summary>
		/// Defaults to false, in line with the panel never taking focus.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(false)]
		public new bool CausesValidation
		{
			get { return base.CausesValidation; }
			set { base.CausesValidation = value; }
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new ImeMode ImeMode
		{
			get { return base.ImeMode; }
			set { base.ImeMode = value; }
		}
	}
}
