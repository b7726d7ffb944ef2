/*
 * Runs PlausibilityChecker.Check over the RulesXml rules against a Checkable whose ObjectTypeId is
 * "Customer". Only the two Customer rules apply: NameLength needs 3 characters and NameGiven needs
 * 1. The tests look at what the ResultSet holds, how a throwing or unregistered checker is
 * reported, and whether a Result survives SOAP serialization. The last test calls the example
 * MinimumLengthChecker on its own.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules;
using Example.Checkers;
using Xunit;

namespace Tests
{
	public class PlausibilityCheckerTests
	{
		/// <summary>
		/// The same rule set goes to the constructor and to Check. CheckOptions.None is used
		/// throughout.
		/// </summary>
		private static ResultSet Check(RuleSet rules, string text)
		{
			Checkable checkable = new Checkable();
			checkable.Text = text;
			return new PlausibilityChecker(rules).Check(rules, checkable, CheckOptions.None);
		}

		[Fact]
		public void CheckReturnsOnlyTheFailuresWithTheirErrorInfo()
		{
			RuleSet rules = Support.LoadRules();

			ResultSet results = Check(rules, "ab");

			// "ab" has length 2: it fails NameLength (2 < 3) and passes NameGiven (2 >= 1). Only
			// the failure is returned, and its template "At least {Length} characters" reads "At
			// least 3 characters".
			Assert.Equal(1, results.Count);
			Assert.Equal(ResultStatus.Fail, results[0].Status);
			Assert.Equal(FailureReason.RuleViolated, results[0].FailureReason);
			Assert.Equal("At least 3 characters", results[0].ErrorInfo);
			Assert.Equal("TextLengthChecker", results[0].RuleChecker.Name);
			// "abc" satisfies both rules (3 >= 3 and 3 >= 1), and an empty rule set has nothing to
			// check.
			Assert.Equal(0, Check(rules, "abc").Count);
			Assert.Equal(0, Check(new RuleSet(), "").Count);
		}

		[Fact]
		public void ThrowingCheckerGivesACheckerExceptionResult()
		{
			ResultSet results = Check(Support.LoadRules(), "boom");

			// TextLengthChecker throws on "boom" before it reads Length, so each of the two
			// Customer rules yields a result.
			Assert.Equal(2, results.Count);
			Assert.Equal(FailureReason.CheckerException, results[0].FailureReason);
			Assert.IsType<InvalidOperationException>(results[0].Details[0].Value);
		}

		[Fact]
		public void UnregisteredCheckerMakesCheckThrow()
		{
			RuleSet rules = Support.LoadRules();
			// Nothing is registered under "Missing", so Check throws instead of returning a result
			// for that rule.
			rules["Customer"][0].RuleChecker = "Missing";

			Exception e = Assert.Throws<InvalidOperationException>(delegate { Check(rules, "abc"); });
			Assert.Contains("Missing", e.Message);
		}

		[Fact]
		public void ResultByRuleKeyAndThrowException()
		{
			// An empty text fails both rules (0 < 3 and 0 < 1). Street belongs to Address and is
			// never checked, so no result exists for it.
			ResultSet results = Check(Support.LoadRules(), "");

			Assert.Equal("NameGiven", results.ResultByRuleKey("NameGiven").Rule.Key);
			Assert.Null(results.ResultByRuleKey("Street"));
			Exception e = Assert.Throws<ApplicationException>(delegate { results.ThrowException(); });
			Assert.Contains("At least 3 characters", e.Message);
		}

		[Fact]
		public void ResultWithDetailsSurvivesSoapFormatter()
		{
			ResultSet results = Check(Support.LoadRules(), "boom");
			// The thrown exception is already detail 0, so this text detail becomes detail 1.
			results[0].Details.Add(new ResultDetail("Text", "boom"));
			SoapFormatter formatter = new SoapFormatter();
			MemoryStream stream = new MemoryStream();

			formatter.Serialize(stream, results[0]);
			// The stream is rewound so Deserialize reads from the start of what Serialize wrote.
			stream.Position = 0;
			Result copy = (Result)formatter.Deserialize(stream);

			Assert.Equal("At least 3 characters", copy.ErrorInfo);
			Assert.Equal("3", copy.Rule.Parameters["Length"].Value);
			Assert.Equal("boom", copy.Details[1].Value);
		}

		[Fact]
		public void ExampleCheckerFailsOnAShortAndPassesOnALongValue()
		{
			MinimumLengthChecker checker = new MinimumLengthChecker();
			Rule rule = new Rule();
			// The test fills both PropertyName and Length, so the parameter set must hold both
			// names.
			rule.Parameters = checker.CreateParameters();
			rule.Parameters["PropertyName"].Value = "Text";
			rule.Parameters["Length"].Value = "3";
			TextHolder holder = new TextHolder();
			ResultDetailCollection details = new ResultDetailCollection();

			holder.Text = "ab";
			Assert.False(checker.Check(rule, holder, details));
			// The second detail is 2, which matches the length of "ab".
			Assert.Equal(2, details[1].Value);
			holder.Text = "abc";
			Assert.True(checker.Check(rule, holder, new ResultDetailCollection()));
		}

		/// <summary>
		/// Does not derive from Checkable, so it could not be passed to TextLengthChecker, which
		/// casts to Checkable. The rule's PropertyName parameter names its Text property instead.
		/// </summary>
		public class TextHolder : IPlausibilityCheckable
		{
			private string text;

			public string Text
			{
				get { return text; }
				set { text = value; }
			}

			public string ObjectTypeId
			{
				get { return "Customer"; }
			}
		}
	}
}
