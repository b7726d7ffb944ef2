using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;


namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.ResultHandling
{
	/// <summary>
	/// Carries the component before and after a change. Add and Insert pass null as the old
	/// component, and Remove passes null as the new one.
	/// </summary>
	public class ComponentRuleCollectionChangedEventArgs : EventArgs
	{
		private Component oldComponentRuleComponent;
		private Component newComponentRuleComponent;
        private ComponentRuleCollectionChangeType changeType;

        public ComponentRuleCollectionChangedEventArgs(ComponentRuleCollectionChangeType changeType, Component oldComponentRuleComponent, Component newComponentRuleComponent)
        {
            this.changeType = changeType;
            this.oldComponentRuleComponent = oldComponentRuleComponent;
            this.newComponentRuleComponent = newComponentRuleComponent;
        }

        public ComponentRuleCollectionChangedEventArgs(ComponentRuleCollectionChangeType changeType) : this(changeType,null,null)
        {
        }

        public ComponentRuleCollectionChangeType ChangeType
        {
            get { return changeType; }
        }

        public Component OldComponentRuleComponent
        {
            get { return oldComponentRuleComponent; }
        }

        public Component NewComponentRuleComponent
        {
            get { return newComponentRuleComponent; }
        }
    }

    /// <summary>
    /// Typed list of ComponentRule. It re-raises a change of any rule's Component as its own
    /// Changed event, so one subscriber can watch all rules.
    /// </summary>
    public class ComponentRuleCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Adds an <see cref="ComponentRule"/> with the specified value to the 
        /// <see cref="ComponentRuleCollection"/> .
        /// </summary>
        /// <param name="aComponentRule">The <see cref="ComponentRule"/> to add.</param>
        /// <returns>
        /// The index at which the new element was inserted.
        /// </returns>
        /// <seealso cref="ComponentRuleCollection.Insert"/>
        public int Add(ComponentRule aComponentRule)
        {
            // The rule is added first so that CollectionBase rejects a null rule before any
            // handler is attached.
            int index = List.Add(aComponentRule);
            // This subscription is what turns a later Component reassignment on the rule into a
            // ChangeComponentRuleComponent notification.
            aComponentRule.ComponentChanged += new ComponentRuleComponentChangedEventHandler(aComponentRule_ComponentChanged);
            DoComponentRuleCollectionChanged(ComponentRuleCollectionChangeType.AddComponentRule, aComponentRule.Component);
            return index;
        }

        /// <summary>
        /// Returns the index in the collection of the specified element.
        /// </summary>
        /// <param name="aComponentRule">
        /// The <see cref="ComponentRule"/> to locate in the collection.
        /// </param>
        /// <returns>
        /// The zero-based index of the element within the collection, if found;
        /// otherwise, -1.
        /// </returns>
        public int IndexOf(ComponentRule aComponentRule)
        {
            // Compares references, so two distinct rules with equal component and key are
            // different entries.
            for (int i= 0; i < List.Count; i++)
                if (this[i] == aComponentRule) return i;
            return -1;
        }

        /// <summary>
        /// Inserts an <see cref="ComponentRule"/> at the specified index within the 
        /// collection.
        /// </summary>
        /// <param name="index">The zero-based index at which to insert <paramref name="aComponentRule"/>.</param>
        /// <param name="aComponentRule">
        /// The <see cref="ComponentRule"/> to insert.
        /// </param>
        /// <seealso cref="ComponentRuleCollection.Add"/>
        public void Insert(int index, ComponentRule aComponentRule)
        {
            List.Insert(index, aComponentRule);
            aComponentRule.ComponentChanged += new ComponentRuleComponentChangedEventHandler(aComponentRule_ComponentChanged);
            DoComponentRuleCollectionChanged(ComponentRuleCollectionChangeType.AddComponentRule, aComponentRule.Component);
        }

        /// <summary>
        /// Removes an <see cref="ComponentRule"/> of the specified value from the 
        /// <see cref="ComponentRuleCollection"/> .
        /// </summary>
        /// <param name="aComponentRule">The <see cref="ComponentRule"/> to remove from the 
        /// <see cref="ComponentRuleCollection"/>.</param>
        public void Remove(ComponentRule aComponentRule)
        {
            // CollectionBase throws for a rule that is not in the list, so in that case nothing is
            // unsubscribed or announced.
            List.Remove(aComponentRule);
            // A new delegate can remove the handler because delegates to the same method and
            // target compare equal.
            aComponentRule.ComponentChanged -= new ComponentRuleComponentChangedEventHandler(aComponentRule_ComponentChanged);
            DoComponentRuleCollectionChanged(ComponentRuleCollectionChangeType.RemoveComponentRule, aComponentRule.Component, null);
        }

        public ComponentRule Find(ComponentRule aComponentRule)
        {
            foreach (ComponentRule rule in this)
            {
                if (rule == aComponentRule)
                    return rule;
            }
            return null;
        }

        /// <summary>
        /// Returns the first rule bound to the component, so later duplicates are never reached. A
        /// null argument matches the first rule that has no component.
        /// </summary>
        public ComponentRule Find(Component componentRuleComponent)
        {
            foreach (ComponentRule rule in this)
            {
                if (rule.Component == componentRuleComponent)
                    return rule;
            }
            return null;
        }

        /// <summary>
        /// Checks identity, like IndexOf.
        /// </summary>
        public bool Contains(ComponentRule aComponentRule)
        {
            ComponentRule componentRule = Find(aComponentRule);
            return componentRule != null;
        }

        /// <summary>
        /// The <see cref="ComponentRuleCollection"/> 's 
        /// <see cref="ComponentRule"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        ///	<value>
        /// The <see cref="ComponentRule"/> at the specified index.
        /// </value>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="index"/> is less than zero.
        ///		-or-
        /// <paramref name="index"/> is equal to or greater than <see cref="ComponentRuleCollection.Count"/> .
        /// </exception>
        public ComponentRule this[int index]
        {
            get { return (ComponentRule) List[index]; }
        }

        #region observer implementation
        public event ComponentRuleCollectionChangedEventHandler Changed;

        private void DoComponentRuleCollectionChanged(ComponentRuleCollectionChangeType changeType, Component oldComponentRuleComponent, Component newComponentRuleComponent)
        {
            if (Changed != null)
                Changed(this, new ComponentRuleCollectionChangedEventArgs(changeType, oldComponentRuleComponent, newComponentRuleComponent));
        }

        private void DoComponentRuleCollectionChanged(ComponentRuleCollectionChangeType changeType, Component newComponentRuleComponent)
        {
            DoComponentRuleCollectionChanged(changeType, null, newComponentRuleComponent);
        }

        /// <summary>
        /// Passes the rule's old and new component on unchanged.
        /// </summary>
        private void aComponentRule_ComponentChanged(object sender, ComponentRuleComponentChangedEventArgs e)
        {
            DoComponentRuleCollectionChanged(ComponentRuleCollectionChangeType.ChangeComponentRuleComponent, e.OldComponent, e.NewComponent);
        }
        #endregion
    } // end of class ComponentRuleCollection
} // end of namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.ResultHandling
