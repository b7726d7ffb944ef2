/*
 * Holds what the other test files share. Checkable is the checked object, and TextLengthChecker is
 * the only checker the rules use. CheckerBase and ConfiguredChecker show two checker types the
 * Rule Editor can't create, since the first is abstract and the second has no parameterless
 * constructor. Support holds the rule XML, temp files, registration and reflection helpers.
 * Parallel runs are turned off for the assembly because tests share the static
 * PlausibilityChecker.RuleCheckers registry and the process environment.
 */
using System;
using System.IO;
using System.Reflection;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.RuleChecking;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules.Parameters;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The checked object of the tests.
	/// </summary>
	public class Checkable : IPlausibilityCheckable
	{
		/// <summary>
		/// Read by TextLengthChecker; starts empty so a new instance fails both Customer rules.
		/// </summary>
		public string Text = String.Empty;

		public string ObjectTypeId
		{
			// Always "Customer", so only Customer rules are checked against it.
			get { return "Customer"; }
		}
	}

	/// <summary>
	/// Passes when the text has at least Length characters; throws on the text "boom".
	/// </summary>
	[Serializable]
	public class TextLengthChecker : RuleChecker
	{
		public override string Description
		{
			get { return "Text length"; }
		}

		/// <summary>
		/// One Integer parameter named Length, created without a value.
		/// </summary>
		public override RuleParameterSet CreateParameters()
		{
			RuleParameterSet parameters = new RuleParameterSet();
			parameters.Add(new RuleParameter("Length", ParameterType.Integer));
			return parameters;
		}

		public override bool Check(Rule rule, IPlausibilityCheckable checkable, ResultDetailCollection details)
		{
			// The checked object must be a Checkable or derived from it, as TextBoxCheckable is;
			// any other type fails the cast.
			string text = ((Checkable)checkable).Text;
			// Checked before Length is parsed, so both Customer rules throw on "boom" whatever
			// their Length.
			if (text == "boom")
				throw new InvalidOperationException("boom");
			// With Length "3", "ab" gives 2 >= 3, false. Length must parse as an Int32.
			return text.Length >= Int32.Parse(rule.Parameters["Length"].Value);
		}
	}

	/// <summary>
	/// A checker assembly may hold a base of its checkers and checkers that take arguments; the
	/// Rule Editor can make neither.
	/// </summary>
	public abstract class CheckerBase : RuleChecker
	{
	}

	public class ConfiguredChecker : TextLengthChecker
	{
		/// <summary>
		/// Having only this constructor is what keeps the Rule Editor from creating it.
		/// </summary>
		public ConfiguredChecker(int length)
		{
		}
	}

	public static class Support
	{
		/// <summary>
		/// Four rules in three object types. NameGiven has no comment or template, Street no view
		/// name, and Price names the checker "Other" and has no parameters.
		/// </summary>
		public const string RulesXml =
			"<RuleSet>" +
			"<Rule ObjectTypeId='Customer' RuleChecker='TextLengthChecker' Key='NameLength' ViewName='Name length' TechnicalComment='min length' ErrorInfoTemplate='At least {Length} characters'>" +
			"<Parameter Name='Length' Type='Integer' Value='3'/></Rule>" +
			"<Rule ObjectTypeId='Customer' RuleChecker='TextLengthChecker' Key='NameGiven' ViewName='Name given'>" +
			"<Parameter Name='Length' Type='Integer' Value='1'/></Rule>" +
			"<Rule ObjectTypeId='Address' RuleChecker='TextLengthChecker' Key='Street'>" +
			"<Parameter Name='Length' Type='Integer' Value='2'/></Rule>" +
			"<Rule ObjectTypeId='Article' RuleChecker='Other' Key='Price'/>" +
			"</RuleSet>";

		public static string WriteTempFile(string content)
		{
			// GetTempFileName already creates an empty file; WriteAllText replaces its content.
			string fileName = Path.GetTempFileName();
			File.WriteAllText(fileName, content);
			return fileName;
		}

		/// <summary>
		/// Each call reads a fresh file into a new RuleSet, so one test's edits do not carry into
		/// another's.
		/// </summary>
		public static RuleSet LoadRules()
		{
			RegisterChecker();
			return new RuleSet(WriteTempFile(RulesXml));
		}

		public static void RegisterChecker()
		{
			// The registry's indexer gives null for an unknown name, so the checker is added only
			// once per process.
			if (PlausibilityChecker.RuleCheckers["TextLengthChecker"] == null)
				PlausibilityChecker.RuleCheckers.Add(new TextLengthChecker());
		}

		public static object Get(object target, string name)
		{
			// Looks at instance fields, public or not, before properties.
			FieldInfo field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			if (field != null)
				return field.GetValue(target);
			// If no property has the name either, GetProperty returns null and this line throws a
			// NullReferenceException.
			return target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target, null);
		}

		public static void Set(object target, string name, object value)
		{
			// Only non-public instance fields are found here.
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		public static object Call(object target, string name, params object[] arguments)
		{
			// The method is found by name alone, so an overloaded name throws
			// AmbiguousMatchException. A void method returns null.
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, arguments);
		}
	}
}
