namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results
{
	/// <summary>
	/// Why a rule did not pass: its checker returned false, or threw.
	/// </summary>
	public enum FailureReason
	{
		None,
		RuleViolated,
		CheckerException
	}
}
