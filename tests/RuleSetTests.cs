/*
 * Tests RuleSet reading, writing and editing on the rules of Support.RulesXml. These are two
 * Customer rules, one Address rule, and one Article rule that names the unregistered checker
 * "Other" and has no parameters. A RuleSet groups rules into RuleSubSets keyed by ObjectTypeId,
 * looked up by id with the indexer or walked in order through IList. The tests cover a save and
 * reload round trip, the remove-and-add sequence used to rename an id, removing single rules, and
 * Validate with and without removal. They also cover rule and parameter validity and Clone.
 */
using System.Collections;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules.Parameters;
using Xunit;

namespace Tests
{
	public class RuleSetTests
	{
		[Fact]
		public void FileLoadsSavesAndLoadsAgainWithEveryFieldAndParameter()
		{
			RuleSet loaded = Support.LoadRules();
			// GetTempFileName makes the file; SaveToFile then fills it.
			string fileName = Support.WriteTempFile(string.Empty);
			loaded.SaveToFile(fileName);
			RuleSet again = new RuleSet(fileName);

			Rule rule = again["Customer"][0];
			Assert.Equal("TextLengthChecker", rule.RuleChecker);
			Assert.Equal("NameLength", rule.Key);
			Assert.Equal("Name length", rule.ViewName);
			Assert.Equal("min length", rule.TechnicalComment);
			Assert.Equal("At least {Length} characters", rule.ErrorInfoTemplate);
			Assert.Equal(ParameterType.Integer, rule.Parameters["Length"].ParameterTypeId);
			Assert.Equal("3", rule.Parameters["Length"].Value);
			// What the file does not hold reads as empty.
			Assert.Equal(string.Empty, again["Address"][0].ViewName);
			Assert.Equal(0, again["Article"][0].Parameters.Count);
			Assert.Equal(3, again.Count);
		}

		[Fact]
		public void AddRuleGroupsByObjectTypeId()
		{
			RuleSet ruleSet = Support.LoadRules();

			// Through IList the subsets appear in the order their ids first occur in the file.
			Assert.Equal(new string[] { "Customer", "Address", "Article" }, new string[] { ((RuleSubSet)((IList)ruleSet)[0]).ObjectTypeId, ((RuleSubSet)((IList)ruleSet)[1]).ObjectTypeId, ((RuleSubSet)((IList)ruleSet)[2]).ObjectTypeId });
			Assert.Equal(2, ruleSet["Customer"].Count);
			// An unknown id yields null rather than throwing.
			Assert.Null(ruleSet["Nothing"]);
		}

		[Fact]
		public void RenameSequenceMovesTheRulesAndMergesIntoAnExistingId()
		{
			RuleSet ruleSet = Support.LoadRules();

			// As MainForm renames: new id on the subset, remove under the old id, add again.
			RuleSubSet subSet = ruleSet["Address"];
			// The subset takes the new id first, is removed under the old key, then added again
			// under the new one; its rules report the new id too.
			subSet.ObjectTypeId = "Street";
			ruleSet.Remove("Address");
			ruleSet.Add(subSet);
			Assert.Null(ruleSet["Address"]);
			Assert.Equal("Street", ruleSet["Street"][0].ObjectTypeId);

			// Adding under an id that already exists merges the rules: Customer grows from 2 to 3,
			// the moved rule lands at index 2, and the set shrinks to Customer and Article.
			subSet.ObjectTypeId = "Customer";
			ruleSet.Remove("Street");
			ruleSet.Add(subSet);
			Assert.Equal(2, ruleSet.Count);
			Assert.Equal(3, ruleSet["Customer"].Count);
			Assert.Equal("Customer", ruleSet["Customer"][2].ObjectTypeId);
		}

		[Fact]
		public void RemoveRuleKeepsItsSubsetEvenEmpty()
		{
			RuleSet ruleSet = Support.LoadRules();

			// Removing a rule leaves Address present with no rules, so the set still has three
			// subsets.
			ruleSet.Remove(ruleSet["Address"][0]);

			Assert.Equal(0, ruleSet["Address"].Count);
			Assert.Equal(3, ruleSet.Count);
		}

		[Fact]
		public void ValidateReportsWithoutRemovingAndRemovesJustTheInvalidRule()
		{
			RuleSet ruleSet = Support.LoadRules();
			// The Article rule is valid too, though "Other" is not registered; a checker name only
			// has to be set.
			Assert.True(ruleSet.Validate(false));

			// "many" does not read as an Integer, which makes NameGiven invalid.
			ruleSet["Customer"][1].Parameters["Length"].Value = "many";
			Assert.False(ruleSet.Validate(false));
			Assert.Equal(2, ruleSet["Customer"].Count);

			// With true the invalid rule is dropped and false is still returned for this pass;
			// NameLength remains and the next check passes.
			Assert.False(ruleSet.Validate(true));
			Assert.Equal(1, ruleSet["Customer"].Count);
			Assert.Equal("NameLength", ruleSet["Customer"][0].Key);
			Assert.True(ruleSet.Validate(false));
		}

		[Fact]
		public void RuleNeedsCheckerKeyAndValidParameters()
		{
			// A checker name alone is not enough; setting a key makes the rule valid even though
			// "Unregistered" names no checker.
			Rule rule = new Rule();
			rule.RuleChecker = "Unregistered";
			Assert.False(rule.IsValid);
			rule.Key = "Key";
			Assert.True(rule.IsValid);
			// This parameter is created without a value, which does not read as an Integer, so the
			// rule turns invalid.
			rule.Parameters.Add(new RuleParameter("Length", ParameterType.Integer));
			Assert.False(rule.IsValid);
		}

		[Theory]
		[InlineData(ParameterType.String, "x", true)]
		[InlineData(ParameterType.Integer, "12", true)]
		[InlineData(ParameterType.Integer, "1.5", false)]
		[InlineData(ParameterType.Decimal, "1.5", true)]
		[InlineData(ParameterType.Decimal, "1,5x", false)]
		[InlineData(ParameterType.Date, "2004-05-31", true)]
		[InlineData(ParameterType.Date, "31st of May", false)]
		[InlineData(ParameterType.Boolean, "true", true)]
		[InlineData(ParameterType.Boolean, "yes", false)]
		public void ParameterIsValidWhenItsValueReadsAsItsType(ParameterType type, string value, bool valid)
		{
			// Each case pairs a type with a text and whether that text must parse as that type.
			Assert.Equal(valid, new RuleParameter("Name", type, value).IsValid);
		}

		[Fact]
		public void CloneCopiesTheParameters()
		{
			Rule rule = Support.LoadRules()["Customer"][0];
			// Editing the copy's parameter and key leaves the original unchanged, so the
			// parameters are copied rather than shared.
			Rule copy = rule.Clone();
			copy.Parameters["Length"].Value = "9";
			copy.Key = "Other";

			Assert.Equal("3", rule.Parameters["Length"].Value);
			Assert.Equal("NameLength", rule.Key);
		}
	}
}
