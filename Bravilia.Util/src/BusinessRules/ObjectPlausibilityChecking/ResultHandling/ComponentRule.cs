/*
 * Links a component to a rule key and lets the Windows Forms designer write that link into
 * generated code. ComponentRule holds the two values and raises ComponentChanged with the old and
 * new component when Component is set to a different reference; changing RuleKey raises no event.
 * ComponentRuleTypeConverter is attached through the TypeConverter attribute. It makes the rule
 * expandable in property grids and turns an instance into an InstanceDescriptor naming the
 * two-argument constructor, so serialized code rebuilds it as new ComponentRule(component,
 * ruleKey).
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Windows.Forms;


namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.ResultHandling
{
	/// <summary>
	/// Carries the component before and after a change of ComponentRule.Component; either may be
	/// null, since the default constructor leaves the component null and the setter accepts null.
	/// </summary>
	public class ComponentRuleComponentChangedEventArgs : EventArgs
	{
		private Component oldComponent;
		private Component newComponent;

		public ComponentRuleComponentChangedEventArgs(Component oldComponent, Component newComponent)
		{
			this.oldComponent = oldComponent;
			this.newComponent = newComponent;
		}

		public Component OldComponent
		{
			get { return oldComponent; }
		}

		public Component NewComponent
		{
			get { return newComponent; }
		}
	}

	public class ComponentRuleTypeConverter : ExpandableObjectConverter 
    {
        /// <summary>
        /// Declaring InstanceDescriptor as a supported target lets code serialization reach
        /// ConvertTo; every other target is left to ExpandableObjectConverter.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context,System.Type destinationType) 
        {
            if (destinationType  == typeof(InstanceDescriptor)) 
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
                                        object value, Type destinationType) 
        {
            if (destinationType == null) 
            {
                throw new ArgumentNullException("destinationType");
            }
            if (destinationType.Equals(typeof(InstanceDescriptor))) 
            {
                return GetInstanceDescriptor(value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }


        /// <summary>
        /// value must be a ComponentRule, because the cast throws InvalidCastException for any
        /// other type.
        /// </summary>
        protected InstanceDescriptor GetInstanceDescriptor(object value) 
        {
            ComponentRule componentRule = (ComponentRule)value;

            // The constructor signature here and the argument array below must stay in the same
            // order (Component, string), because the descriptor passes its arguments to this
            // constructor by position.
            ConstructorInfo constructorInfo = typeof(ComponentRule).GetConstructor(new Type[]{
                typeof(Component), typeof(string)
            });
            object[] arguments = new object[] {
                componentRule.Component, componentRule.RuleKey
            };
           

            return new InstanceDescriptor(constructorInfo, arguments);
        }
    }

    [TypeConverterAttribute(typeof(ComponentRuleTypeConverter))]
    public class ComponentRule
    {
        private Component component;
        private string ruleKey;

        public ComponentRule(Component component, string ruleKey)
        {
            this.component = component;
            this.ruleKey = ruleKey;
        }

        /// <summary>
        /// Both shorter constructors use an empty rule key, which ToString reports as unused.
        /// </summary>
        public ComponentRule(Component component) : this(component,string.Empty)
        {
        }

        public ComponentRule()
            : this(null, string.Empty)
        {
        }
        #region observer
        public event ComponentRuleComponentChangedEventHandler ComponentChanged;

        void DoComponentChanged(Component oldComponent, Component newComponent)
        {
            if (ComponentChanged != null)
                ComponentChanged(this, new ComponentRuleComponentChangedEventArgs(oldComponent, newComponent));
        }
        #endregion observer
        
        // basic data
        public Component Component
        {
            get { return component; }
            set
            {
                // This is a reference comparison, so assigning the same component raises nothing.
                // Setting null on a rule that has a component raises ComponentChanged(old, null).
                if (value != component) 
                {
                    Component oldComponent = component;
                    component = value;
                    DoComponentChanged(oldComponent,component);
                }
            }
        }
        public string RuleKey
        {
            get{return ruleKey;}
            set
            {
                // Strings compare by value here, and a changed key is stored without raising any
                // event.
                if (value != ruleKey)
                {
                    ruleKey = value;
                }
            }
        }

        /// <summary>
        /// A key counts as used only when it is non-empty. For a Control named saveButton with key
        /// Required the result is "saveButton (Required)", and with an empty key it is "-
        /// saveButton (unused)". With key Required and no component it is "-  (Required)". A
        /// component that is not a Control shows its own ToString.
        /// </summary>
        public override string ToString()
        {
            bool hasUsage = RuleKey != null && RuleKey.Length > 0;
            bool hasComponent = hasUsage && Component != null;
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,"{0}{1} ({2})",hasComponent ? "" : "- ",(Component is Control ? ((Control)Component).Name : (Component != null ? Component.ToString() : string.Empty)),hasUsage ? RuleKey : "unused");
        }

    } // end of class ComponentRule
} // end of namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.ResultHandling
