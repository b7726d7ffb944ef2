using System;
using System.Collections;
using System.Text;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results
{
	/// <summary>
	/// The results of a check.
	/// </summary>
	public class ResultSet : CollectionBase
	{
		public int Add(Result result)
		{
			return List.Add(result);
		}

		public Result this[int index]
		{
			get { return (Result)List[index]; }
		}

		/// <summary>
		/// The first result of a rule with that key, or null.
		/// </summary>
		public Result ResultByRuleKey(string key)
		{
			foreach (Result result in List)
				if (result.Rule.Key == key)
					return result;
			return null;
		}

		/// <summary>
		/// Throws an exception whose message lists the error info of every result, a line each.
		/// </summary>
		public void ThrowException()
		{
			StringBuilder message = new StringBuilder();
			foreach (Result result in List)
				message.Append(result.ErrorInfo).Append(Environment.NewLine);
			throw new ApplicationException(message.ToString().TrimEnd());
		}
	}
}
