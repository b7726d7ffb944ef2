using System.Collections;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules
{
	/// <summary>
	/// The rules of one object type id.
	/// </summary>
	public class RuleSubSet : CollectionBase
	{
		private string objectTypeId;

		public RuleSubSet(string objectTypeId)
		{
			this.objectTypeId = objectTypeId;
		}

		/// <summary>
		/// Setting it sets it on every rule of the subset as well.
		/// </summary>
		public string ObjectTypeId
		{
			get { return objectTypeId; }
			set
			{
				objectTypeId = value;
				foreach (Rule rule in List)
					rule.ObjectTypeId = value;
			}
		}

		public int Add(Rule rule)
		{
			return List.Add(rule);
		}

		public void Remove(Rule rule)
		{
			List.Remove(rule);
		}

		public int IndexOf(Rule rule)
		{
			return List.IndexOf(rule);
		}

		public Rule this[int index]
		{
			get { return (Rule)List[index]; }
		}
	}
}
