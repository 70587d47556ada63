/*
 * Menu strip that ignores mouse movement unless the pointer is over an enabled item, so disabled
 * items and empty space get no hover handling.
 */
using System.Windows.Forms;

namespace MiroNix.modules.view.menu
{
	public class MyMenuStrip : MenuStrip
	{
		protected override void OnMouseMove(MouseEventArgs e)
		{
			ToolStripItem h_MouseItem = GetItemAt(e.Location);
			if (h_MouseItem != null && h_MouseItem.Enabled)
			{
				base.OnMouseMove(e);
			}
		}
	}
}
