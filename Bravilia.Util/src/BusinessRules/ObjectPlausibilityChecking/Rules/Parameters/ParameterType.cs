namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules.Parameters
{
	/// <summary>
	/// The type a parameter's value is read as.
	/// </summary>
	public enum ParameterType
	{
		String,
		Integer,
		Decimal,
		Date,
		Boolean
	}
}
