/*
 * Covers three pieces of result handling. ComponentRuleHandler shows and clears an ErrorProvider
 * mark on a bound TextBox as its text changes. ResultHandler.Handle must return at once when no
 * result failed. The InfoPanel list box and panel are checked for item hit testing, scroll bar
 * need, null text and item layout. Private members are reached with Support.Call and Support.Get.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.ResultHandling;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules;
using Bravilia.Util.Gui.DevExpressExtensions.XtraEditors;
using Bravilia.Util.Gui.Panels;
using Xunit;

namespace Tests
{
	public class ResultHandlingTests
	{
		/// <summary>
		/// The checked object reads its text from the bound text box, as a form does.
		/// </summary>
		private class TextBoxCheckable : Checkable, IPlausibilityCheckable
		{
			/// <summary>
			/// The box whose current text is copied into the inherited Text field.
			/// </summary>
			private TextBox textBox;

			public TextBoxCheckable(TextBox textBox)
			{
				this.textBox = textBox;
			}

			/// <summary>
			/// Reimplements the interface property so that each read of the type id first copies
			/// the box's text into Text. The test relies on this read coming before the checker
			/// reads Text; the returned id is still Checkable's "Customer".
			/// </summary>
			string IPlausibilityCheckable.ObjectTypeId
			{
				get
				{
					Text = textBox.Text;
					return ObjectTypeId;
				}
			}
		}

		[Fact]
		public void ComponentRuleHandlerMarksTheControlWhileItsTextIsImplausible()
		{
			TextBox textBox = new TextBox();
			ErrorProvider errorProvider = new ErrorProvider();
			ComponentRuleHandler handler = new ComponentRuleHandler();
			// Binds the box to the rule NameLength, so only that rule's result is shown on it.
			handler.SetComponentRule(textBox, new ComponentRule(textBox, "NameLength"));
			handler.PlausibilityChecker = new PlausibilityChecker(Support.LoadRules());
			handler.PlausibilityCheckable = new TextBoxCheckable(textBox);
			handler.ErrorProvider = errorProvider;

			// Nothing calls a check here; the test expects the mark to appear just from setting
			// the text. "ab" fails the 3-character minimum.
			textBox.Text = "ab";
			Assert.Equal("At least 3 characters", errorProvider.GetError(textBox));
			Assert.Throws<ApplicationException>(delegate { handler.CheckAndThrow(); });

			textBox.Text = "abc";
			// "abc" passes, and the mark is cleared to an empty string; CheckAndThrow then returns
			// without throwing.
			Assert.Equal(string.Empty, errorProvider.GetError(textBox));
			handler.CheckAndThrow();
		}

		[Fact]
		public void HandleOpensNothingWhenEveryResultPassed()
		{
			Rule rule = Support.LoadRules()["Customer"][0];
			ResultSet results = new ResultSet();
			results.Add(new Result(rule, new TextLengthChecker(), ResultStatus.Pass, FailureReason.None, new ResultDetailCollection()));

			// Would block in ShowDialog if it opened the results form.
			ResultHandler.Handle(results, false);
			// An empty set with true must also return without showing anything.
			ResultHandler.Handle(new ResultSet(), true);
		}

		[Fact]
		public void InfoPanelListBoxSizesEachItemToItsTextAndSelectsTheItemClicked()
		{
			InfoPanelListBox list = new InfoPanelListBox();
			list.Size = new Size(300, 400);
			list.Items.Add(new InfoPanelListBoxItem("Header", "Detail text", new Bitmap(16, 16), null));
			list.Items.Add(new InfoPanelListBoxItem("Only a header"));
			int selectionChanges = 0;
			list.SelectedIndexChanged += delegate { selectionChanges++; };

			// Both items are far taller than ItemHeight: a point 40 pixels down is still in the
			// first item, and one 60 pixels down in the second.
			Assert.Equal(0, list.SelectedIndex);
			// A point 40 pixels down keeps the first item selected.
			ClickAt(list, 40);
			Assert.Equal(0, list.SelectedIndex);
			ClickAt(list, 60);
			Assert.Equal(1, list.SelectedIndex);
			Assert.Same(list.Items[1], list.SelectedItem);
			// Clicking the already selected item again raises no event. The handler was attached
			// after index 0 was first selected, so the only counted change is the move from 0 to
			// 1.
			ClickAt(list, 60);
			Assert.Equal(1, selectionChanges);

			// Measured at the list's width, the detail wraps into many lines and needs the scroll bar.
			list.Size = new Size(300, 120);
			list.Items[1].DetailValue = "The name must have at least three characters, must not start with a blank and must hold no digits, so that the letters can be printed on the customer's invoice as they were typed.";
			// IsNeededScrollBar is private and takes the client rectangle; a height of 120 cannot
			// hold the wrapped detail text.
			Assert.True((bool)Support.Call(new InfoPanelSingleColumnModel(list), "IsNeededScrollBar", list.ClientRectangle));
		}

		[Fact]
		public void InfoPanelTakesANullExplanationAsEmpty()
		{
			InfoPanel panel = new InfoPanel();
			panel.ExplanationText = null;

			Assert.Equal(string.Empty, panel.ExplanationText);
			// ShouldSerialize returning false means the empty default is not written out by a
			// designer.
			Assert.False(panel.ShouldSerializeExplanationText());
		}

		[Fact]
		public void InfoPanelItemLayoutPutsTheHeaderBesideTheImageAndTheDetailUnderIt()
		{
			InfoPanelListBox list = new InfoPanelListBox();
			list.Items.Add(new InfoPanelListBoxItem("Header", "Detail text", new Bitmap(16, 16), null));
			list.Items.Add(new InfoPanelListBoxItem("Only a header"));
			InfoPanelListBoxViewInfo viewInfo = new InfoPanelListBoxViewInfo(list);
			Rectangle bounds = new Rectangle(0, 0, 300, 60);

			// The arguments are the item bounds, the item, its display text and its index.
			object withDetail = Support.Call(viewInfo, "CalcItemInfoCore", bounds, list.Items[0], "Header", 0);
			object withoutDetail = Support.Call(viewInfo, "CalcItemInfoCore", bounds, list.Items[1], "Only a header", 1);

			// 1 inset + 4 offset + 1 border, then the 16 pixel image and another 4 offset.
			Assert.Equal(new Rectangle(6, 4, 16, 16), Support.Get(withDetail, "LeftImageRect"));
			// The header starts 4 pixels after the image: 6 + 16 + 4 = 26.
			Assert.Equal(26, ((Rectangle)Support.Get(withDetail, "HeaderRect")).X);
			Assert.Equal(34, ((Rectangle)Support.Get(withDetail, "DetailRect")).X);
			Assert.True(((Rectangle)Support.Get(withDetail, "DetailRect")).Y > ((Rectangle)Support.Get(withDetail, "HeaderRect")).Y);
			// An item without image or detail puts its header where the image would start, at 6,
			// and gets an empty detail rectangle.
			Assert.Equal(6, ((Rectangle)Support.Get(withoutDetail, "HeaderRect")).X);
			Assert.Equal(Rectangle.Empty, Support.Get(withoutDetail, "DetailRect"));
		}

		private static void ClickAt(Control control, int y)
		{
			// Calls the protected OnMouseDown directly, with one left click at x = 10 and the
			// given y.
			Support.Call(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, y, 0));
		}
	}
}
