/*
 * Exercises the RuleEditor main form by reaching its private fields, properties and methods
 * through the Support reflection helpers. A test either starts from a blank form or from
 * OpenRules, which loads Support.RulesXml into the form as File > Open would. It then reads the
 * grids, the selection properties, the title and the menu. The constructor points XDG_CONFIG_HOME
 * at a new random temp folder, so the remembered assembly list the form reads at start comes from
 * a per-test folder. Dispose removes the variable again.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules.Parameters;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using RuleEditor;
using Xunit;

namespace Tests
{
	public class MainFormTests : IDisposable
	{
		/// <summary>
		/// Random path under the temp folder that nothing creates until a test does. xUnit makes a
		/// new instance for each test, so each test gets its own folder.
		/// </summary>
		private string configFolder;

		public MainFormTests()
		{
			// The remembered assembly list lives under the application data folder.
			configFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			// The variable is process-wide; TestSupport turns off parallel test runs, so no other
			// test sees this value while this one runs.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configFolder);
		}

		public void Dispose()
		{
			// Setting null deletes the variable from the process environment instead of leaving it
			// set to an empty value.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
		}

		/// <summary>
		/// File path of the assembly that defines Example.Checkers.MinimumLengthChecker, used both
		/// as a path to load and as a line in the remembered list.
		/// </summary>
		private static string ExampleCheckerAssembly
		{
			get { return typeof(Example.Checkers.MinimumLengthChecker).Assembly.Location; }
		}

		/// <summary>
		/// What File > Open does once the file is chosen.
		/// </summary>
		private static MainForm OpenRules(string fileName)
		{
			// The rules in RulesXml name TextLengthChecker, so it is registered before the file is
			// read; repeated calls add nothing.
			Support.RegisterChecker();
			MainForm form = new MainForm();
			// The rule set goes straight into the private field; Filename and the cleared change
			// mark follow, and UpdateSubSets runs last to fill the grids from them.
			Support.Set(form, "ruleSet", new RuleSet(fileName));
			form.Filename = fileName;
			form.Changed = false;
			Support.Call(form, "UpdateSubSets");
			return form;
		}

		/// <summary>
		/// Matches texts exactly, including the &amp; mnemonic marker. Returns null when either
		/// text is absent, so a caller then fails with a NullReferenceException.
		/// </summary>
		private static ToolStripMenuItem MenuItem(MainForm form, string menu, string entry)
		{
			foreach (ToolStripMenuItem item in form.MainMenuStrip.Items)
				if (item.Text == menu)
					foreach (ToolStripItem subItem in item.DropDownItems)
						if (subItem.Text == entry)
							return (ToolStripMenuItem)subItem;
			return null;
		}

		[Fact]
		public void StartsOnAnEmptyUnnamedRuleSet()
		{
			using (MainForm form = new MainForm())
			{
				Assert.Equal("Rule editor - <new file>", form.Text);
				// The rule set is read through IList because its Count is the number of subsets.
				Assert.Equal(0, ((IList)Support.Get(form, "ruleSet")).Count);
				Assert.Equal(Keys.Control | Keys.O, MenuItem(form, "&File", "&Open...").ShortcutKeys);
				Assert.Equal(Keys.Control | Keys.S, MenuItem(form, "&File", "&Save").ShortcutKeys);
			}
		}

		[Fact]
		public void LoadedRuleSetFillsTheThreeGridsWithTheIdsSorted()
		{
			using (MainForm form = OpenRules(Support.WriteTempFile(Support.RulesXml)))
			{
				GridView subsets = (GridView)Support.Get(form, "gvSubsets");
				GridView rules = (GridView)Support.Get(form, "gvRules");
				RuleSet ruleSet = (RuleSet)Support.Get(form, "ruleSet");

				// Address, Article, Customer on screen; the rule set keeps the file's order.
				Assert.Equal("Rule editor - " + Path.GetFileName(form.Filename), form.Text);
				// File order is Customer 0, Address 1, Article 2; sorted by id, view rows 0, 1 and
				// 2 map to data indices 1, 2 and 0.
				Assert.Equal(new int[] { 1, 2, 0 }, new int[] { subsets.ViewRowHandleToDataSourceIndex(0), subsets.ViewRowHandleToDataSourceIndex(1), subsets.ViewRowHandleToDataSourceIndex(2) });
				Assert.Equal(0, subsets.FocusedRowHandle);
				Assert.Same(ruleSet["Address"], Support.Get(form, "SelectedSubSet"));
				Assert.Same(ruleSet["Address"], rules.DataSource);

				// Row 2 is Customer and its rule row 1 is NameGiven. The parameter grid then shows
				// NameGiven's parameters with Length, its only one, selected.
				subsets.FocusedRowHandle = 2;
				rules.FocusedRowHandle = 1;
				Assert.Same(ruleSet["Customer"], rules.DataSource);
				Assert.Same(ruleSet["Customer"][1], Support.Get(form, "SelectedRule"));
				Assert.Same(ruleSet["Customer"][1].Parameters, ((GridView)Support.Get(form, "gvParameters")).DataSource);
				Assert.Same(ruleSet["Customer"][1].Parameters[0], Support.Get(form, "SelectedParameter"));
			}
		}

		[Fact]
		public void RefreshKeepsTheFocusOnTheNearestRowAndTheOtherGridsFollow()
		{
			using (MainForm form = OpenRules(Support.WriteTempFile(Support.RulesXml)))
			{
				GridView subsets = (GridView)Support.Get(form, "gvSubsets");
				RuleSet ruleSet = (RuleSet)Support.Get(form, "ruleSet");
				subsets.FocusedRowHandle = 2;

				// Customer was the last of three rows; after removal only rows 0 and 1 remain, so
				// the focus moves to row 1, Article.
				ruleSet.Remove("Customer");
				Support.Call(form, "UpdateSubSets");

				Assert.Equal(1, subsets.FocusedRowHandle);
				Assert.Same(ruleSet["Article"], ((GridView)Support.Get(form, "gvRules")).DataSource);
				// Article's only rule, Price, has no parameters, so the parameter grid has no
				// focused row and no selected parameter.
				Assert.Equal(GridControl.InvalidRowHandle, ((GridView)Support.Get(form, "gvParameters")).FocusedRowHandle);
				Assert.Null(Support.Get(form, "SelectedParameter"));
			}
		}

		[Fact]
		public void SaveWritesTheFileAndClearsTheChangeMark()
		{
			using (MainForm form = OpenRules(Support.WriteTempFile(Support.RulesXml)))
			{
				((RuleSet)Support.Get(form, "ruleSet"))["Address"][0].Key = "Road";
				// The key is changed on the object, not through a grid, so the change mark is set
				// by hand; the title then carries a trailing asterisk.
				form.Changed = true;
				Assert.EndsWith("*", form.Text);

				MenuItem(form, "&File", "&Save").PerformClick();

				Assert.False(form.Changed);
				Assert.False(form.Text.EndsWith("*"));
				// Reading the saved file into a new RuleSet shows that the edited key reached the
				// disk.
				Assert.Equal("Road", new RuleSet(form.Filename)["Address"][0].Key);
			}
		}

		[Fact]
		public void CloseWithoutChangesStartsAnEmptyRuleSet()
		{
			using (MainForm form = OpenRules(Support.WriteTempFile(Support.RulesXml)))
			{
				// OpenRules left Changed false, so no unsaved edits are at stake when Close runs.
				MenuItem(form, "&File", "&Close").PerformClick();

				Assert.Equal("Rule editor - <new file>", form.Text);
				Assert.Equal(0, ((IList)Support.Get(form, "ruleSet")).Count);
				Assert.Null(Support.Get(form, "SelectedSubSet"));
			}
		}

		[Fact]
		public void LoadedAssemblyRegistersItsRuleCheckers()
		{
			using (MainForm form = new MainForm())
			{
				Support.Call(form, "DoLoadAssembly", ExampleCheckerAssembly);

				Assert.NotNull(PlausibilityChecker.RuleCheckers["MinimumLengthChecker"]);

				// Of CheckerBase, ConfiguredChecker and TextLengthChecker only the last is made.
				int registered = PlausibilityChecker.RuleCheckers.Count;
				// CheckerBase is declared in this test assembly, so loading it offers
				// TextLengthChecker, CheckerBase and ConfiguredChecker.
				Support.Call(form, "DoLoadAssembly", typeof(CheckerBase).Assembly.Location);
				Assert.Equal(registered + 1, PlausibilityChecker.RuleCheckers.Count);
			}
		}

		[Fact]
		public void RememberedAssembliesAreLoadedAtStartAndAMissingOneIsSkipped()
		{
			// gone.dll is never written, so the first remembered line points at nothing.
			string missing = Path.Combine(configFolder, "gone.dll");
			Directory.CreateDirectory(Path.Combine(configFolder, "RuleEditor"));
			File.WriteAllText(Path.Combine(Path.Combine(configFolder, "RuleEditor"), "ExternalAssemblies.txt"), missing + Environment.NewLine + ExampleCheckerAssembly + Environment.NewLine);
			int registered = PlausibilityChecker.RuleCheckers.Count;

			using (MainForm form = new MainForm())
			{
				Assert.Equal(new string[] { missing, ExampleCheckerAssembly }, ToArray((System.Collections.Specialized.StringCollection)Support.Get(form, "externalAssemblies")));
				// Both lines stay in the remembered list, but the registry grows by just one
				// checker.
				Assert.Equal(registered + 1, PlausibilityChecker.RuleCheckers.Count);
			}
		}

		/// <summary>
		/// Copies the StringCollection to an array so Assert.Equal compares the paths in order.
		/// </summary>
		private static string[] ToArray(System.Collections.Specialized.StringCollection list)
		{
			string[] array = new string[list.Count];
			list.CopyTo(array, 0);
			return array;
		}
	}
}
