/*
 * Tells the Windows Forms designer how a DividerPanel may be handled. It is always movable and
 * visible, and it gets sizing handles on each axis its FixedWidth or FixedHeight does not fix;
 * other controls get the base rules.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Bravilia.Util.Gui.Panels.Design
{
	public class DividerPanelDesigner : ControlDesigner
	{
		public override SelectionRules SelectionRules
		{
			get
			{
				DividerPanel dividerPanel = Control as DividerPanel;
				if(dividerPanel != null)
				{
					SelectionRules selectionRules = SelectionRules.Moveable | SelectionRules.Visible;

					if(!dividerPanel.FixedWidth)
						selectionRules |= SelectionRules.LeftSizeable | SelectionRules.RightSizeable;

					if(!dividerPanel.FixedHeight)
						selectionRules |= SelectionRules.TopSizeable | SelectionRules.BottomSizeable;

					return selectionRules;
				}
				else
					return base.SelectionRules;
			}
		}
	}
}
