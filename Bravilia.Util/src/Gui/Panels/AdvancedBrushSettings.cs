/*
 * Holds the settings for a gradient fill as designer-visible properties: an on/off flag, the
 * gradient type, start and end colors, and an angle. It also offers static helpers that create
 * linear gradient brushes. Each setter stores its value and raises OnChanged so an owner can
 * repaint; all except Angle do so only when the value actually changes. The helpers return null
 * instead of a brush for a zero-area rectangle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Bravilia.Util.Gui.Panels
{
    public class AdvancedBrushSettings
    {
        private bool useAdvancedBrush;
        private AdvancedBrushType type;
        private Color startColor;
        private Color endColor;
        private float angle;


        /// <summary>
        /// The type field is set directly and raises nothing. The colors go through their setters,
        /// but no handler can be attached yet, so those changes are not observed either.
        /// </summary>
        public AdvancedBrushSettings()
        {
            this.type = AdvancedBrushType.HorizontalGradient;
            this.StartColor = Color.Red;
            this.EndColor = Color.Black;
        }

        public event EventHandler OnChanged;

        private void DoChanged()
        {
            // Handlers receive this settings object as sender and null, not EventArgs.Empty, as
            // the event argument.
            if (this.OnChanged != null)
                this.OnChanged(this, null);
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool UseAdvancedBrush
        {
            get
            {
                return this.useAdvancedBrush;
            }
            set
            {
                if (this.useAdvancedBrush != value)
                {
                    this.useAdvancedBrush = value;
                    this.DoChanged();
                }
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(AdvancedBrushType.HorizontalGradient)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AdvancedBrushType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                if (this.type != value)
                {
                    this.type = value;
                    this.DoChanged();
                }
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color StartColor
        {
            get
            {
                return this.startColor;
            }
            set
            {
                if (startColor!= value)
                {
                    this.startColor = value;
                    this.DoChanged();
                }
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color EndColor
        {
            get
            {
                return this.endColor;
            }
            set
            {
                if (this.endColor != value)
                {
                    this.endColor = value;
                    this.DoChanged();
                }
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public float Angle
        {
            get
            {
                return angle;
            }
            set
            {
                // Unlike the other setters there is no equality check, so assigning the same angle
                // still raises OnChanged.
                angle = value;
                DoChanged();
            }
        }


        public static Brush CreateLinearGradientBrush(Rectangle rectangle, Color color1, Color color2, LinearGradientMode linearGradientMode)
        {
            // LinearGradientBrush rejects a rectangle with zero width or height, so a 100x0
            // rectangle, for example, yields null. Callers must test for null and dispose any
            // brush they get.
            return ((rectangle.Width == 0) || (rectangle.Height == 0)) ? null : new LinearGradientBrush(rectangle, color1, color2, linearGradientMode);
        }

        public static Brush CreateLinearGradientBrush(Rectangle rectangle, Color color1, Color color2, float angle)
        {
            // Same zero-size guard as above. The angle is in degrees, measured clockwise from the
            // x-axis, and sets the direction of the gradient across the rectangle.
            return ((rectangle.Width == 0) || (rectangle.Height == 0)) ? null : new LinearGradientBrush(rectangle, color1, color2, angle);
        }
    }
 }
