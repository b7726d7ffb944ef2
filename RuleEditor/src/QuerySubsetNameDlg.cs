/*
 * Modal dialog that shows an id for editing and closes with OK only when the box is not empty.
 * Callers read the edited text through ObjectTypeId after ChangeObjectTypeId returns OK.
 */
namespace RuleEditor
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Asks for a new object type id.
	/// </summary>
	public class QuerySubsetNameDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtObjectTypeId;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;

		public QuerySubsetNameDlg()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtObjectTypeId = new System.Windows.Forms.TextBox();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Object type ID:";
			// 
			// txtObjectTypeId
			// 
			this.txtObjectTypeId.Location = new System.Drawing.Point(108, 8);
			this.txtObjectTypeId.Name = "txtObjectTypeId";
			this.txtObjectTypeId.Size = new System.Drawing.Size(236, 20);
			this.txtObjectTypeId.TabIndex = 1;
			// 
			// btOK
			// 
			this.btOK.Location = new System.Drawing.Point(188, 40);
			this.btOK.Name = "btOK";
			this.btOK.TabIndex = 2;
			this.btOK.Text = "OK";
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(269, 40);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 3;
			this.btCancel.Text = "Cancel";
			// 
			// QuerySubsetNameDlg
			// 
			this.AcceptButton = this.btOK;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(352, 72);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtObjectTypeId);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.btCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuerySubsetNameDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rename object type id";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows the id to edit; ObjectTypeId gives the entered id after OK.
		/// </summary>
		public DialogResult ChangeObjectTypeId(string objectTypeId)
		{
			txtObjectTypeId.Text = objectTypeId;
			return ShowDialog();
		}

		public string ObjectTypeId
		{
			get { return txtObjectTypeId.Text; }
		}

		private void btOK_Click(object sender, System.EventArgs e)
		{
			// Enter also runs this handler, because btOK is the AcceptButton. An empty box leaves
			// DialogResult unset, so the dialog stays open.
			if (txtObjectTypeId.Text.Length == 0)
				MessageBox.Show("Please enter an object type id.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				DialogResult = DialogResult.OK;
		}
	}
}
