using System;
using System.Collections;
using System.Xml;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules.Parameters;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules
{
	/// <summary>
	/// The rules of all object types, grouped in one subset an object type id. As an IList it
	/// holds the subsets in the order they were added; each is also kept under the id it was
	/// added with. The file holds one Rule element a rule:
	/// &lt;RuleSet&gt;&lt;Rule ObjectTypeId="" RuleChecker="" Key="" ViewName="" TechnicalComment=""
	/// ErrorInfoTemplate=""&gt;&lt;Parameter Name="" Type="Integer" Value=""/&gt;&lt;/Rule&gt;&lt;/RuleSet&gt;
	/// </summary>
	public class RuleSet : CollectionBase
	{
		private Hashtable subSets = new Hashtable();

		public RuleSet()
		{
		}

		/// <summary>
		/// Loads the rules of a file.
		/// </summary>
		public RuleSet(string fileName)
		{
			XmlDocument document = new XmlDocument();
			document.Load(fileName);

			foreach (XmlElement ruleElement in document.DocumentElement.GetElementsByTagName("Rule"))
			{
				Rule rule = new Rule();
				rule.ObjectTypeId = ruleElement.GetAttribute("ObjectTypeId");
				rule.RuleChecker = ruleElement.GetAttribute("RuleChecker");
				rule.Key = ruleElement.GetAttribute("Key");
				rule.ViewName = ruleElement.GetAttribute("ViewName");
				rule.TechnicalComment = ruleElement.GetAttribute("TechnicalComment");
				rule.ErrorInfoTemplate = ruleElement.GetAttribute("ErrorInfoTemplate");

				foreach (XmlElement parameterElement in ruleElement.GetElementsByTagName("Parameter"))
				{
					string type = parameterElement.GetAttribute("Type");
					rule.Parameters.Add(new RuleParameter(
						parameterElement.GetAttribute("Name"),
						type.Length > 0 ? (ParameterType)Enum.Parse(typeof(ParameterType), type) : ParameterType.String,
						parameterElement.GetAttribute("Value")));
				}
				Add(rule);
			}
		}

		/// <summary>
		/// The subset of an object type id, or null.
		/// </summary>
		public RuleSubSet this[string objectTypeId]
		{
			get { return (RuleSubSet)subSets[objectTypeId]; }
		}

		/// <summary>
		/// Puts the rule into the subset of its object type id, which is made when there is none.
		/// </summary>
		public void Add(Rule rule)
		{
			RuleSubSet subSet = this[rule.ObjectTypeId];
			if (subSet == null)
			{
				subSet = new RuleSubSet(rule.ObjectTypeId);
				Add(subSet);
			}
			subSet.Add(rule);
		}

		/// <summary>
		/// Adds the subset under its object type id; when that id is taken, its rules go into the
		/// subset that is already there.
		/// </summary>
		public void Add(RuleSubSet subSet)
		{
			RuleSubSet existing = this[subSet.ObjectTypeId];
			if (existing == null)
			{
				subSets.Add(subSet.ObjectTypeId, subSet);
				List.Add(subSet);
			}
			else
				foreach (Rule rule in subSet)
					existing.Add(rule);
		}

		/// <summary>
		/// Removes the subset that was added under that id.
		/// </summary>
		public void Remove(string objectTypeId)
		{
			RuleSubSet subSet = this[objectTypeId];
			if (subSet != null)
			{
				subSets.Remove(objectTypeId);
				List.Remove(subSet);
			}
		}

		/// <summary>
		/// Takes the rule out of its subset; the subset stays, even when empty.
		/// </summary>
		public void Remove(Rule rule)
		{
			RuleSubSet subSet = this[rule.ObjectTypeId];
			if (subSet != null)
				subSet.Remove(rule);
		}

		/// <summary>
		/// True when every rule is valid. With removeInvalid true the invalid rules are removed.
		/// </summary>
		public bool Validate(bool removeInvalid)
		{
			bool valid = true;
			foreach (RuleSubSet subSet in List)
				for (int i = subSet.Count - 1; i >= 0; i--)
					if (!subSet[i].IsValid)
					{
						valid = false;
						if (removeInvalid)
							subSet.Remove(subSet[i]);
					}
			return valid;
		}

		public void SaveToFile(string fileName)
		{
			XmlDocument document = new XmlDocument();
			XmlElement ruleSetElement = document.CreateElement("RuleSet");
			document.AppendChild(ruleSetElement);

			foreach (RuleSubSet subSet in List)
				foreach (Rule rule in subSet)
				{
					XmlElement ruleElement = document.CreateElement("Rule");
					ruleElement.SetAttribute("ObjectTypeId", rule.ObjectTypeId);
					ruleElement.SetAttribute("RuleChecker", rule.RuleChecker);
					ruleElement.SetAttribute("Key", rule.Key);
					ruleElement.SetAttribute("ViewName", rule.ViewName);
					ruleElement.SetAttribute("TechnicalComment", rule.TechnicalComment);
					ruleElement.SetAttribute("ErrorInfoTemplate", rule.ErrorInfoTemplate);
					foreach (RuleParameter parameter in rule.Parameters)
					{
						XmlElement parameterElement = document.CreateElement("Parameter");
						parameterElement.SetAttribute("Name", parameter.Name);
						parameterElement.SetAttribute("Type", parameter.ParameterTypeId.ToString());
						parameterElement.SetAttribute("Value", parameter.Value);
						ruleElement.AppendChild(parameterElement);
					}
					ruleSetElement.AppendChild(ruleElement);
				}
			document.Save(fileName);
		}
	}
}
