/*
 * Professional renderer whose item background override only calls the base method, so it draws as
 * the standard renderer does.
 */
using System.Windows.Forms;

namespace MiroNix.modules.view.menu
{
	public class MyRenderer : ToolStripProfessionalRenderer
	{
		protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
		{
			base.OnRenderMenuItemBackground(e);
		}
	}
}
