using System;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules.Parameters;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules
{
	/// <summary>
	/// A plausibility rule for the objects of one type id, checked by the rule checker it names.
	/// </summary>
	[Serializable]
	public class Rule
	{
		private string objectTypeId = String.Empty;
		private string ruleChecker = String.Empty;
		private string key = String.Empty;
		private string viewName = String.Empty;
		private string technicalComment = String.Empty;
		private string errorInfoTemplate = String.Empty;
		private RuleParameterSet parameters = new RuleParameterSet();

		public string ObjectTypeId
		{
			get { return objectTypeId; }
			set { objectTypeId = value; }
		}

		/// <summary>
		/// The Name of the rule checker.
		/// </summary>
		public string RuleChecker
		{
			get { return ruleChecker; }
			set { ruleChecker = value; }
		}

		public string Key
		{
			get { return key; }
			set { key = value; }
		}

		public string ViewName
		{
			get { return viewName; }
			set { viewName = value; }
		}

		public string TechnicalComment
		{
			get { return technicalComment; }
			set { technicalComment = value; }
		}

		/// <summary>
		/// The error info of a failed check; {Name} stands for the value of the parameter Name.
		/// </summary>
		public string ErrorInfoTemplate
		{
			get { return errorInfoTemplate; }
			set { errorInfoTemplate = value; }
		}

		public RuleParameterSet Parameters
		{
			get { return parameters; }
			set { parameters = value; }
		}

		/// <summary>
		/// A rule is valid when it names a checker, has a key and all its parameters are valid.
		/// Whether the checker is registered does not matter.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if (ruleChecker.Length == 0 || key.Length == 0)
					return false;
				foreach (RuleParameter parameter in parameters)
					if (!parameter.IsValid)
						return false;
				return true;
			}
		}

		/// <summary>
		/// A separate copy of the rule and its parameters.
		/// </summary>
		public Rule Clone()
		{
			Rule rule = (Rule)MemberwiseClone();
			rule.parameters = new RuleParameterSet();
			foreach (RuleParameter parameter in parameters)
				rule.parameters.Add(parameter.Clone());
			return rule;
		}
	}
}
