// Stand-in for the DevExpress LookAndFeel component, written for this project from the project's own
// calls; it is not DevExpress' code. The stand-in's controls have no look of their own to set.
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
	public class DefaultLookAndFeel : Component
	{
		public DefaultLookAndFeel(IContainer container)
		{
			container.Add(this);
		}
	}
}
