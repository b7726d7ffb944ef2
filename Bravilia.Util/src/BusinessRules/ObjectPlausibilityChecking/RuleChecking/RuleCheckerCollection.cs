using System.Collections;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.RuleChecking
{
	public class RuleCheckerCollection : CollectionBase
	{
		public int Add(RuleChecker ruleChecker)
		{
			return List.Add(ruleChecker);
		}

		/// <summary>
		/// The checker with that name, or null.
		/// </summary>
		public RuleChecker this[string name]
		{
			get
			{
				foreach (RuleChecker ruleChecker in List)
					if (ruleChecker.Name == name)
						return ruleChecker;
				return null;
			}
		}
	}
}
