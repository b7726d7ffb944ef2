namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking
{
	/// <summary>
	/// An object whose plausibility is checked against the rules of its object type id.
	/// </summary>
	public interface IPlausibilityCheckable
	{
		string ObjectTypeId { get; }
	}
}
