namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results
{
	public enum ResultStatus
	{
		Pass,
		Fail
	}
}
