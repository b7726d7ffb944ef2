namespace RuleEditor
{
	using System;
	using System.Windows.Forms;

	using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking;
	using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules;
	using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.RuleChecking;

	/// <summary>
	/// Creates a rule or edits a copy of one.
	/// </summary>
	public class EditRuleDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtObjectTypeId;
		private System.Windows.Forms.ComboBox cbRuleChecker;
		private System.Windows.Forms.TextBox txtViewName;
		private System.Windows.Forms.TextBox txtKey;
		private System.Windows.Forms.TextBox txtTechnicalComment;
		private System.Windows.Forms.TextBox txtErrorInfoTemplate;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;

		public EditRuleDlg()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtObjectTypeId = new System.Windows.Forms.TextBox();
			this.cbRuleChecker = new System.Windows.Forms.ComboBox();
			this.txtViewName = new System.Windows.Forms.TextBox();
			this.txtKey = new System.Windows.Forms.TextBox();
			this.txtTechnicalComment = new System.Windows.Forms.TextBox();
			this.txtErrorInfoTemplate = new System.Windows.Forms.TextBox();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Object type ID:";
			// 
			// txtObjectTypeId
			// 
			this.txtObjectTypeId.Location = new System.Drawing.Point(124, 8);
			this.txtObjectTypeId.Name = "txtObjectTypeId";
			this.txtObjectTypeId.Size = new System.Drawing.Size(300, 20);
			this.txtObjectTypeId.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 20);
			this.label2.TabIndex = 2;
			this.label2.Text = "Rule &type:";
			// 
			// cbRuleChecker
			// 
			this.cbRuleChecker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRuleChecker.Location = new System.Drawing.Point(124, 36);
			this.cbRuleChecker.Name = "cbRuleChecker";
			this.cbRuleChecker.Size = new System.Drawing.Size(300, 21);
			this.cbRuleChecker.Sorted = true;
			this.cbRuleChecker.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 67);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 20);
			this.label3.TabIndex = 4;
			this.label3.Text = "&Name:";
			// 
			// txtViewName
			// 
			this.txtViewName.Location = new System.Drawing.Point(124, 64);
			this.txtViewName.Name = "txtViewName";
			this.txtViewName.Size = new System.Drawing.Size(300, 20);
			this.txtViewName.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 95);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 20);
			this.label4.TabIndex = 6;
			this.label4.Text = "&Key:";
			// 
			// txtKey
			// 
			this.txtKey.Location = new System.Drawing.Point(124, 92);
			this.txtKey.Name = "txtKey";
			this.txtKey.Size = new System.Drawing.Size(300, 20);
			this.txtKey.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 123);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 20);
			this.label5.TabIndex = 8;
			this.label5.Text = "Technical &comment:";
			// 
			// txtTechnicalComment
			// 
			this.txtTechnicalComment.AcceptsReturn = true;
			this.txtTechnicalComment.Location = new System.Drawing.Point(124, 120);
			this.txtTechnicalComment.Multiline = true;
			this.txtTechnicalComment.Name = "txtTechnicalComment";
			this.txtTechnicalComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtTechnicalComment.Size = new System.Drawing.Size(300, 48);
			this.txtTechnicalComment.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 179);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 20);
			this.label6.TabIndex = 10;
			this.label6.Text = "&Error info template:";
			// 
			// txtErrorInfoTemplate
			// 
			this.txtErrorInfoTemplate.AcceptsReturn = true;
			this.txtErrorInfoTemplate.Location = new System.Drawing.Point(124, 176);
			this.txtErrorInfoTemplate.Multiline = true;
			this.txtErrorInfoTemplate.Name = "txtErrorInfoTemplate";
			this.txtErrorInfoTemplate.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtErrorInfoTemplate.Size = new System.Drawing.Size(300, 48);
			this.txtErrorInfoTemplate.TabIndex = 11;
			// 
			// btOK
			// 
			this.btOK.Location = new System.Drawing.Point(268, 236);
			this.btOK.Name = "btOK";
			this.btOK.TabIndex = 12;
			this.btOK.Text = "OK";
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(349, 236);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 13;
			this.btCancel.Text = "Cancel";
			// 
			// EditRuleDlg
			// 
			this.AcceptButton = this.btOK;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(432, 268);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtObjectTypeId);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cbRuleChecker);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtViewName);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtKey);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.txtTechnicalComment);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtErrorInfoTemplate);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.btCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditRuleDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rule";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// A new rule of the chosen type, with that type's parameters; null on Cancel.
		/// </summary>
		public Rule CreateNewRule(string objectTypeId)
		{
			Text = "Add rule";
			FillRuleCheckers(String.Empty);
			txtObjectTypeId.Text = objectTypeId;

			if (ShowDialog() != DialogResult.OK)
				return null;

			Rule rule = new Rule();
			StoreFields(rule);
			rule.Parameters = PlausibilityChecker.RuleCheckers[rule.RuleChecker].CreateParameters();
			return rule;
		}

		/// <summary>
		/// A changed copy of the rule; null on Cancel. The copy keeps the rule's parameters while
		/// its type stays, and gets the parameters of the new type when another is chosen.
		/// </summary>
		public Rule ChangeRule(Rule rule)
		{
			Text = "Edit rule";
			FillRuleCheckers(rule.RuleChecker);
			txtObjectTypeId.Text = rule.ObjectTypeId;
			cbRuleChecker.SelectedItem = rule.RuleChecker;
			txtViewName.Text = rule.ViewName;
			txtKey.Text = rule.Key;
			txtTechnicalComment.Text = rule.TechnicalComment;
			txtErrorInfoTemplate.Text = rule.ErrorInfoTemplate;

			if (ShowDialog() != DialogResult.OK)
				return null;

			Rule changedRule = rule.Clone();
			StoreFields(changedRule);
			if (changedRule.RuleChecker != rule.RuleChecker)
				changedRule.Parameters = PlausibilityChecker.RuleCheckers[changedRule.RuleChecker].CreateParameters();
			return changedRule;
		}

		/// <summary>
		/// Offers every registered rule checker, and the rule's own one when it is not registered,
		/// so the rest of such a rule can still be edited.
		/// </summary>
		private void FillRuleCheckers(string ruleChecker)
		{
			foreach (RuleChecker checker in PlausibilityChecker.RuleCheckers)
				cbRuleChecker.Items.Add(checker.Name);
			if (ruleChecker.Length > 0 && !cbRuleChecker.Items.Contains(ruleChecker))
				cbRuleChecker.Items.Add(ruleChecker);
		}

		private void StoreFields(Rule rule)
		{
			rule.ObjectTypeId = txtObjectTypeId.Text;
			rule.RuleChecker = (string)cbRuleChecker.SelectedItem;
			rule.ViewName = txtViewName.Text;
			rule.Key = txtKey.Text;
			rule.TechnicalComment = txtTechnicalComment.Text;
			rule.ErrorInfoTemplate = txtErrorInfoTemplate.Text;
		}

		private void btOK_Click(object sender, System.EventArgs e)
		{
			if (txtObjectTypeId.Text.Length == 0 || cbRuleChecker.SelectedItem == null || txtKey.Text.Length == 0)
				MessageBox.Show("Please enter an object type id, a rule type and a key.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				DialogResult = DialogResult.OK;
		}
	}
}
