// Stand-in for the DevExpress XtraEditors buttons and text editors, written for this project from
// the project's own calls on top of System.Windows.Forms; it is not DevExpress' code.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>
	/// The settings of an editor.
	/// </summary>
	public class RepositoryItem : ISupportInitialize
	{
		private TextBoxBase owner;

		public RepositoryItem(TextBoxBase owner)
		{
			this.owner = owner;
		}

		public bool ReadOnly
		{
			get { return owner.ReadOnly; }
			set { owner.ReadOnly = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}

namespace DevExpress.XtraEditors
{
	public class SimpleButton : Button
	{
	}

	public class TextEdit : TextBox
	{
		private RepositoryItem properties;

		public TextEdit()
		{
			properties = new RepositoryItem(this);
		}

		public RepositoryItem Properties
		{
			get { return properties; }
		}
	}

	public class MemoEdit : TextEdit
	{
		public MemoEdit()
		{
			Multiline = true;
			ScrollBars = ScrollBars.Vertical;
		}
	}
}
