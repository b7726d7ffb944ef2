using System;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules.Parameters;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.RuleChecking
{
	/// <summary>
	/// Checks one kind of rule. Subclasses come from rule checker assemblies and are made through
	/// their public parameterless constructor; a Result holds its checker, so they must be
	/// serializable too.
	/// </summary>
	[Serializable]
	public abstract class RuleChecker
	{
		/// <summary>
		/// The name a rule uses to name its checker: the type's name.
		/// </summary>
		public virtual string Name
		{
			get { return GetType().Name; }
		}

		public abstract string Description { get; }

		/// <summary>
		/// The parameters a rule of this type needs, named and typed, with empty values.
		/// </summary>
		public abstract RuleParameterSet CreateParameters();

		/// <summary>
		/// True when the object is plausible; details may be added either way.
		/// </summary>
		public abstract bool Check(Rule rule, IPlausibilityCheckable checkable, ResultDetailCollection details);
	}
}
