/*
 * Menu item that never reports itself as selected while it is disabled.
 */
using System.Windows.Forms;

namespace MiroNix.modules.view.menu
{
	internal class MyToolStripMenuItem : ToolStripMenuItem
	{
		public MyToolStripMenuItem()
			: base()
		{

		}

		public override bool Selected
		{
			get
			{
				return base.Selected && Enabled;
			}
		}
	}
}
