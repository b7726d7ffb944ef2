using System;
using System.Collections;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules.Parameters
{
	/// <summary>
	/// The parameters of a rule.
	/// </summary>
	[Serializable]
	public class RuleParameterSet : CollectionBase
	{
		public int Add(RuleParameter parameter)
		{
			return List.Add(parameter);
		}

		public RuleParameter this[int index]
		{
			get { return (RuleParameter)List[index]; }
		}

		/// <summary>
		/// The parameter with that name, or null.
		/// </summary>
		public RuleParameter this[string name]
		{
			get
			{
				foreach (RuleParameter parameter in List)
					if (parameter.Name == name)
						return parameter;
				return null;
			}
		}
	}
}
