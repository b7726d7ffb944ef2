/*
 * Lets the forms designer write InfoPanelListBoxItems as code. It converts an item to an
 * InstanceDescriptor that calls the eight-argument constructor with the item's current values. All
 * other conversions go to ExpandableObjectConverter, so the item also expands in the property
 * grid.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Reflection.Emit;
using System.Drawing;
using System.Globalization;
using System.ComponentModel.Design;

namespace Bravilia.Util.Gui.DevExpressExtensions.XtraEditors
{
	/// <summary>
	/// The InfoPanelListBoxItem TypeConverter class
	/// </summary>
	public class InfoPanelListBoxItemTypeConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			if (destinationType == typeof(InstanceDescriptor)) {
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			if (destinationType==null) 
			{
				throw new ArgumentNullException("destinationType");
			}
			// Only InstanceDescriptor is handled here; other targets, such as string, go to the
			// base converter.
			if (destinationType.Equals(typeof(InstanceDescriptor))) {
				return GetInstanceDescriptor(value);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		protected InstanceDescriptor GetInstanceDescriptor(object value) 
		{
			InfoPanelListBoxItem item=(InfoPanelListBoxItem) value;
			// Tag and ItemInfo have no constructor parameter, so they are not written to designer
			// code.
			ConstructorInfo ctor = typeof(InfoPanelListBoxItem).GetConstructor(new Type[] {typeof(object), typeof(string), typeof(Image), typeof(Image), 
											typeof(int), typeof(int), typeof(ImageAlignment), typeof(ImageAlignment)});
			object[] arguments = new object[] {item.Value,item.DetailValue,item.LeftImage,item.RightImage,item.OffsetLeftRight,item.OffsetTopBottom,item.LeftImageAlignment,item.RightImageAlignment};
			return new InstanceDescriptor(ctor, arguments);
		}
	}
}
