/*
 * A Windows Forms extender component that adds a ComponentRule property to every control and uses
 * it to show plausibility check results beside those controls. Rules set through that property are
 * kept in a collection, and the collection's Changed event hooks or unhooks each control's
 * TextChanged, so every text edit reruns the check. CheckPlausibility runs the checker over the
 * rule set and the checkable object, then looks up each component rule's result by rule key and
 * sets or clears the error text on its control. CheckAndThrow runs the same check but raises the
 * result set's exception instead. Without a checker, both checks return at once.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.ResultHandling
{
	/// <summary>
	/// ProvideProperty makes the designer show ComponentRule on each extendable object and route it
	/// to GetComponentRule and SetComponentRule.
	/// </summary>
	[ProvideProperty("ComponentRule", typeof(Control))]
	public class ComponentRuleHandler : Component, IExtenderProvider
	{
		private PlausibilityChecker plausibilityChecker;
		private RuleSet ruleSet;
		private IPlausibilityCheckable checkable;
		private ErrorProvider errorProvider;
		private ComponentRuleCollection componentRules;

		public ComponentRuleHandler()
		{
			componentRules = new ComponentRuleCollection();
			// Subscribing here means every add, remove or component swap in the collection,
			// including those made by SetComponentRule, keeps the TextChanged hooks in step.
			componentRules.Changed += new ComponentRuleCollectionChangedEventHandler(componentRules_Changed);
		}

		#region Properties

		public PlausibilityChecker PlausibilityChecker
		{
			get
			{
				return plausibilityChecker;
			}
			set
			{
				if (value!=plausibilityChecker)
				{
					plausibilityChecker = value;
					// A new checker overwrites ruleSet with its Rules, so a RuleSet set earlier is
					// lost; assigning null leaves the old rule set in place.
					if (plausibilityChecker != null)
						ruleSet = plausibilityChecker.Rules;
				}
			}
		}

		public RuleSet RuleSet
		{
			get
			{
				return ruleSet;
			}
			set
			{
				if (value!=ruleSet)
					ruleSet = value;
			}
		}

		public IPlausibilityCheckable PlausibilityCheckable
		{
			get
			{
				return checkable;
			}
			set
			{
				if (value!=checkable)
					checkable = value;
			}
		}

		public ErrorProvider ErrorProvider
		{
			get
			{
				return errorProvider;
			}
			set
			{
				if (value!=errorProvider)
					errorProvider = value;
			}
		}

		public ComponentRuleCollection ComponentRules
		{
			get
			{
				return componentRules;
			}
		}

		#endregion

		#region Events

		private void componentRules_Changed(object sender, ComponentRuleCollectionChangedEventArgs e)
		{
			// For a component swap both branches run: the old control is unhooked before the new
			// one is hooked.
			if (e.ChangeType==ComponentRuleCollectionChangeType.RemoveComponentRule ||
				e.ChangeType==ComponentRuleCollectionChangeType.ChangeComponentRuleComponent)
				RemoveBindings(e.OldComponentRuleComponent);
			if (e.ChangeType==ComponentRuleCollectionChangeType.ChangeComponentRuleComponent||
				e.ChangeType==ComponentRuleCollectionChangeType.AddComponentRule)
				AddBindings(e.NewComponentRuleComponent);
		}

		private void AddBindings(Component component)
		{	
			Control control = component as Control;
			if (control != null)
			{
				control.TextChanged += new EventHandler(control_TextChanged);
			}
		}

		private void RemoveBindings(Component component)
		{
			Control control = component as Control;
			if (control != null)
			{
				// The new delegate has the same target and method as the one added, so it compares
				// equal and the earlier handler is removed.
				control.TextChanged -= new EventHandler(control_TextChanged);
			}
		}
		
		/// <summary>
		/// Any bound control's edit rechecks all rules and refreshes the errors on every bound
		/// control, not only the edited one.
		/// </summary>
		private void control_TextChanged(object sender, EventArgs e)
		{
			CheckPlausibility();
		}

		#endregion
		
		#region Public Methods

		public void CheckPlausibility()
		{
			if (this.PlausibilityChecker == null) return;

			ResultSet resultSet = this.PlausibilityChecker.Check(ruleSet, checkable, CheckOptions.None);
			if (resultSet != null)
			{
				// A rule whose key has no result gets null, which clears that control's error
				// text.
				foreach(ComponentRule crule in ComponentRules)
					DisplayComponentRuleResult(crule, resultSet.ResultByRuleKey(crule.RuleKey));	
			}
		}

		public void CheckAndThrow()
		{
			if (this.PlausibilityChecker == null) return;

			ResultSet resultSet = this.PlausibilityChecker.Check(ruleSet, checkable, CheckOptions.None);
			// Only a non-empty result set leads to the exception.
			if (resultSet.Count > 0) 
				resultSet.ThrowException();
		}

		#endregion

		#region Private Methods

		private void DisplayComponentRuleResult(ComponentRule crule, Result result)
		{
			Control control = crule.Component as Control;
			if (control != null)
			{
				ConfigureErrorProvider(control, result);
			}
		}

		private void ConfigureErrorProvider(Control control, Result result)
		{
			if (errorProvider != null)
			{
				// An empty string makes the ErrorProvider clear the error icon for the control.
				if (result!=null)
					errorProvider.SetError(control, result.ErrorInfo);
				else
					errorProvider.SetError(control, string.Empty);
			}
		}

		#endregion

		#region Extender Provider Implementation

		public bool CanExtend(object extendee)
		{
			return extendee is Control;
		}

		/// <summary>
		/// Reading the property for a control with no rule creates and adds one, which raises an
		/// add change and hooks the control's TextChanged.
		/// </summary>
		public ComponentRule GetComponentRule(Control control)
		{
			ComponentRule crule = componentRules.Find(control);
			if (crule == null)
			{
				crule = new ComponentRule(control);
				componentRules.Add(crule);
			}
			return (crule);
		}

		public void SetComponentRule(Control control, ComponentRule componentRule)
		{
			// this method accepts null and empty componentRules as parameters
			// so let's take care of that right away
			if (componentRule != null && componentRule.RuleKey.Length == 0) 
				componentRule = null;

			if (componentRule != null)
				componentRule.Component = control;
			// see if we already have a componentRule for this control
			ComponentRule crule = componentRules.Find(control);
			if (crule != null)
			{
				// was the componentRule null or empty?
				if (componentRule != null)
					crule.RuleKey = componentRule.RuleKey;
				else
					componentRules.Remove(crule);
			}
			else 
			{
				// nope, don't already have one, so add one now
				if (componentRule != null)
					componentRules.Add(componentRule);
			}
		}

		public bool ShouldSerializeComponentRule(Control control)
		{
			ComponentRule crule = componentRules.Find(control);
			// The designer writes the property only for rules with a non-empty key.
			return (crule != null && crule.RuleKey.Length > 0);
		}

		public void ResetComponentRule(Control control)
		{
			// Passing null removes the control's rule, which also unhooks its TextChanged.
			SetComponentRule(control, null);
		}
		#endregion

	}
		
	/// <summary>
	/// The handler unhooks the old component on remove and swap, and hooks the new one on add and
	/// swap.
	/// </summary>
	public enum ComponentRuleCollectionChangeType
	{
		AddComponentRule,
		RemoveComponentRule,
		ChangeComponentRuleComponent
	}

	public delegate void ComponentRuleCollectionChangedEventHandler(object sender, ComponentRuleCollectionChangedEventArgs e);
	public delegate void ComponentRuleComponentChangedEventHandler(object sender, ComponentRuleComponentChangedEventArgs e);
}
