using System;
using System.Globalization;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules.Parameters
{
	/// <summary>
	/// A named, typed value of a rule. The value is kept as it was typed, and read in the
	/// invariant culture.
	/// </summary>
	[Serializable]
	public class RuleParameter
	{
		private string name;
		private ParameterType parameterTypeId;
		private string value;

		public RuleParameter(string name, ParameterType parameterTypeId) : this(name, parameterTypeId, String.Empty)
		{
		}

		public RuleParameter(string name, ParameterType parameterTypeId, string value)
		{
			this.name = name;
			this.parameterTypeId = parameterTypeId;
			this.value = value;
		}

		public string Name
		{
			get { return name; }
		}

		public ParameterType ParameterTypeId
		{
			get { return parameterTypeId; }
		}

		public string Value
		{
			get { return value; }
			set { this.value = value; }
		}

		/// <summary>
		/// A value is valid when it is not empty and reads as the parameter's type, e.g. "12" for
		/// Integer, "1.5" for Decimal, "2004-05-31" for Date, "true" for Boolean.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if (value == null || value.Length == 0)
					return false;

				int integerValue;
				decimal decimalValue;
				DateTime dateValue;
				bool booleanValue;
				switch (parameterTypeId)
				{
					case ParameterType.Integer:
						return Int32.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out integerValue);
					case ParameterType.Decimal:
						return Decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimalValue);
					case ParameterType.Date:
						return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue);
					case ParameterType.Boolean:
						return Boolean.TryParse(value, out booleanValue);
					default:
						return true;
				}
			}
		}

		public RuleParameter Clone()
		{
			return new RuleParameter(name, parameterTypeId, value);
		}
	}
}
