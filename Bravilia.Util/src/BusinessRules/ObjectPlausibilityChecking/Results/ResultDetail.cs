using System;
using System.Collections;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results
{
	/// <summary>
	/// A named value that a check adds to its result; the value must be serializable.
	/// </summary>
	[Serializable]
	public class ResultDetail
	{
		private string name;
		private object value;

		public ResultDetail(string name, object value)
		{
			this.name = name;
			this.value = value;
		}

		public object Value
		{
			get { return value; }
		}

		public override string ToString()
		{
			return name;
		}
	}

	[Serializable]
	public class ResultDetailCollection : CollectionBase
	{
		public int Add(ResultDetail detail)
		{
			return List.Add(detail);
		}

		public ResultDetail this[int index]
		{
			get { return (ResultDetail)List[index]; }
		}
	}
}
