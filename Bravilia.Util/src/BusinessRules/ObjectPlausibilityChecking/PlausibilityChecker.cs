using System;
using System.Globalization;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.RuleChecking;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking
{
	/// <summary>
	/// Runs the rules of an object's type against the object, each through the registered rule
	/// checker it names.
	/// </summary>
	public class PlausibilityChecker
	{
		private static RuleCheckerCollection ruleCheckers = new RuleCheckerCollection();

		private RuleSet rules;

		public PlausibilityChecker(RuleSet rules)
		{
			this.rules = rules;
		}

		public RuleSet Rules
		{
			get { return rules; }
		}

		/// <summary>
		/// Every registered rule checker; rules name their checker by its Name.
		/// </summary>
		public static RuleCheckerCollection RuleCheckers
		{
			get { return ruleCheckers; }
		}

		/// <summary>
		/// The result set holds a result for each rule that did not pass; it is empty when the
		/// rule set has no rules for the object's type. A checker that throws gives a result with
		/// FailureReason.CheckerException, and a rule whose checker is not registered makes the
		/// check throw.
		/// </summary>
		public ResultSet Check(RuleSet ruleSet, IPlausibilityCheckable checkable, CheckOptions options)
		{
			ResultSet results = new ResultSet();
			RuleSubSet subSet = ruleSet[checkable.ObjectTypeId];
			if (subSet == null)
				return results;

			foreach (Rule rule in subSet)
			{
				RuleChecker checker = ruleCheckers[rule.RuleChecker];
				if (checker == null)
					throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "The rule checker '{0}' of the rule '{1}' is not registered.", rule.RuleChecker, rule.Key));

				ResultDetailCollection details = new ResultDetailCollection();
				FailureReason failureReason = FailureReason.None;
				try
				{
					if (!checker.Check(rule, checkable, details))
						failureReason = FailureReason.RuleViolated;
				}
				catch (Exception e)
				{
					details.Add(new ResultDetail("Exception", e));
					failureReason = FailureReason.CheckerException;
				}

				if (failureReason != FailureReason.None)
					results.Add(new Result(rule, checker, ResultStatus.Fail, failureReason, details));
			}
			return results;
		}
	}
}
