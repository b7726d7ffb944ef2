using System;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.RuleChecking;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules.Parameters;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results
{
	/// <summary>
	/// The outcome of one rule for one object.
	/// </summary>
	[Serializable]
	public class Result
	{
		private Rule rule;
		private RuleChecker ruleChecker;
		private ResultStatus status;
		private FailureReason failureReason;
		private string errorInfo;
		private ResultDetailCollection details;

		/// <summary>
		/// The error info is the rule's template with each {ParameterName} replaced by that
		/// parameter's value.
		/// </summary>
		public Result(Rule rule, RuleChecker ruleChecker, ResultStatus status, FailureReason failureReason, ResultDetailCollection details)
		{
			this.rule = rule;
			this.ruleChecker = ruleChecker;
			this.status = status;
			this.failureReason = failureReason;
			this.details = details;

			errorInfo = rule.ErrorInfoTemplate;
			foreach (RuleParameter parameter in rule.Parameters)
				errorInfo = errorInfo.Replace("{" + parameter.Name + "}", parameter.Value);
		}

		public Rule Rule
		{
			get { return rule; }
		}

		public RuleChecker RuleChecker
		{
			get { return ruleChecker; }
		}

		public ResultStatus Status
		{
			get { return status; }
		}

		public FailureReason FailureReason
		{
			get { return failureReason; }
		}

		public string ErrorInfo
		{
			get { return errorInfo; }
		}

		public ResultDetailCollection Details
		{
			get { return details; }
		}
	}
}
