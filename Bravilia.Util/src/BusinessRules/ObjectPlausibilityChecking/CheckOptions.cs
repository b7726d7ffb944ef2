namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking
{
	/// <summary>
	/// Options of a plausibility check.
	/// </summary>
	public enum CheckOptions
	{
		None
	}
}
