/*
 * Form whose name box is checked against a rule set loaded from the file named by the first
 * command-line argument. Main first registers MinimumLengthChecker globally, then builds the form.
 * The constructor gives the ComponentRuleHandler a PlausibilityChecker over the rules, the form as
 * the object to check, and the error provider. InitializeComponent binds the name box to the rule
 * "NameLength". The Check button runs every rule of the checker and hands the result to
 * ResultHandler.
 */
using System;
using System.Windows.Forms;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.ResultHandling;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules;
using Example.Checkers;

namespace Example.App
{
	/// <summary>
	/// A customer whose name is checked while it is typed, and on Check.
	/// </summary>
	public class CustomerForm : Form, IPlausibilityCheckable
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Button btCheck;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.ResultHandling.ComponentRuleHandler componentRuleHandler;
		private System.ComponentModel.IContainer components;

		private PlausibilityChecker plausibilityChecker;

		public CustomerForm(RuleSet rules)
		{
			InitializeComponent();

			// This wiring must follow InitializeComponent, which creates componentRuleHandler and
			// errorProvider.
			plausibilityChecker = new PlausibilityChecker(rules);
			componentRuleHandler.PlausibilityChecker = plausibilityChecker;
			componentRuleHandler.PlausibilityCheckable = this;
			componentRuleHandler.ErrorProvider = errorProvider;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btCheck = new System.Windows.Forms.Button();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.componentRuleHandler = new Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.ResultHandling.ComponentRuleHandler();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Customer &name:";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(116, 8);
			this.txtName.Name = "txtName";
			this.componentRuleHandler.SetComponentRule(this.txtName, new Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.ResultHandling.ComponentRule(this.txtName, "NameLength"));
			this.txtName.Size = new System.Drawing.Size(200, 20);
			this.txtName.TabIndex = 1;
			// 
			// btCheck
			// 
			this.btCheck.Location = new System.Drawing.Point(241, 40);
			this.btCheck.Name = "btCheck";
			this.btCheck.TabIndex = 2;
			this.btCheck.Text = "&Check";
			this.btCheck.Click += new System.EventHandler(this.btCheck_Click);
			// 
			// CustomerForm
			// 
			this.ClientSize = new System.Drawing.Size(344, 72);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.btCheck);
			this.Name = "CustomerForm";
			this.Text = "Customer";
			this.ResumeLayout(false);
		}

		public string ObjectTypeId
		{
			get { return "Customer"; }
		}

		public string CustomerName
		{
			// Public, so a checker that finds properties by name, such as MinimumLengthChecker,
			// can read the typed text.
			get { return txtName.Text; }
		}

		private void btCheck_Click(object sender, EventArgs e)
		{
			ResultHandler.Handle(plausibilityChecker.Check(plausibilityChecker.Rules, this, CheckOptions.None), true);
		}

		/// <summary>
		/// Registers the example's rule checker and checks against the rules file named on the
		/// command line.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Without a command-line argument, args[0] throws IndexOutOfRangeException before any
			// form is shown.
			PlausibilityChecker.RuleCheckers.Add(new MinimumLengthChecker());
			Application.Run(new CustomerForm(new RuleSet(args[0])));
		}
	}
}
