/*
 * Rule checker that reads a property of the checked object by name through reflection and passes
 * when the property's text has at least a given number of characters. CreateParameters declares
 * the two parameters PropertyName and Length, and Check reads them back from the rule by those
 * same names. Before returning, Check records the text and its length as result details.
 */
using System;
using System.Globalization;
using System.Reflection;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.RuleChecking;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules.Parameters;

namespace Example.Checkers
{
	/// <summary>
	/// Checks that the text of the property PropertyName of the checked object has at least Length
	/// characters.
	/// </summary>
	[Serializable]
	public class MinimumLengthChecker : RuleChecker
	{
		public override string Description
		{
			get { return "Checks that the text of the property PropertyName has at least Length characters."; }
		}

		public override RuleParameterSet CreateParameters()
		{
			RuleParameterSet parameters = new RuleParameterSet();
			parameters.Add(new RuleParameter("PropertyName", ParameterType.String));
			parameters.Add(new RuleParameter("Length", ParameterType.Integer));
			return parameters;
		}

		public override bool Check(Rule rule, IPlausibilityCheckable checkable, ResultDetailCollection details)
		{
			// GetProperty finds only public properties. If no property has that name it returns
			// null, and the next line throws.
			PropertyInfo property = checkable.GetType().GetProperty(rule.Parameters["PropertyName"].Value);
			object value = property.GetValue(checkable, null);
			// A null value counts as empty text of length 0, which fails any Length above 0.
			string text = value != null ? value.ToString() : String.Empty;
			// Parsed with the invariant culture. For example, with Length "3" the text "Al" fails
			// (2 < 3) and "Ann" passes.
			int length = Int32.Parse(rule.Parameters["Length"].Value, CultureInfo.InvariantCulture);

			details.Add(new ResultDetail("Text", text));
			details.Add(new ResultDetail("Length", text.Length));
			return text.Length >= length;
		}
	}
}
