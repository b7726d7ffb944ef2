namespace RuleEditor
{
	using System;
	using System.Collections.Specialized;
	using System.Windows.Forms;

	/// <summary>
	/// Lists the remembered rule checker assemblies and lets the user remove some.
	/// </summary>
	public class EditExternalAssembliesDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox lbAssemblies;
		private System.Windows.Forms.Button btRemove;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;

		public EditExternalAssembliesDlg()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lbAssemblies = new System.Windows.Forms.ListBox();
			this.btRemove = new System.Windows.Forms.Button();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(440, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Rule checker assemblies loaded at start:";
			// 
			// lbAssemblies
			// 
			this.lbAssemblies.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbAssemblies.HorizontalScrollbar = true;
			this.lbAssemblies.Location = new System.Drawing.Point(8, 32);
			this.lbAssemblies.Name = "lbAssemblies";
			this.lbAssemblies.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbAssemblies.Size = new System.Drawing.Size(440, 160);
			this.lbAssemblies.TabIndex = 1;
			// 
			// btRemove
			// 
			this.btRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btRemove.Location = new System.Drawing.Point(8, 204);
			this.btRemove.Name = "btRemove";
			this.btRemove.TabIndex = 2;
			this.btRemove.Text = "&Remove";
			this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
			// 
			// btOK
			// 
			this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(292, 204);
			this.btOK.Name = "btOK";
			this.btOK.TabIndex = 3;
			this.btOK.Text = "OK";
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(373, 204);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 4;
			this.btCancel.Text = "Cancel";
			// 
			// EditExternalAssembliesDlg
			// 
			this.AcceptButton = this.btOK;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(456, 236);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbAssemblies);
			this.Controls.Add(this.btRemove);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.btCancel);
			this.MinimizeBox = false;
			this.Name = "EditExternalAssembliesDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Assembly list";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// OK writes the remaining paths back into the list; Cancel leaves it as it was.
		/// </summary>
		public void EditCollection(StringCollection list)
		{
			foreach (string fileName in list)
				lbAssemblies.Items.Add(fileName);

			if (ShowDialog() == DialogResult.OK)
			{
				list.Clear();
				foreach (string fileName in lbAssemblies.Items)
					list.Add(fileName);
			}
		}

		private void btRemove_Click(object sender, System.EventArgs e)
		{
			for (int i = lbAssemblies.SelectedIndices.Count - 1; i >= 0; i--)
				lbAssemblies.Items.RemoveAt(lbAssemblies.SelectedIndices[i]);
		}
	}
}
