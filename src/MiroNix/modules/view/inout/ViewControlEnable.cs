/*
 * Drives a control's Enabled state from boolean values. The control starts disabled, and each
 * value is applied on the control's thread through BeginInvokeSave.
 */
using System.Windows.Forms;

using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.inout
{
	public class ViewControlEnable : ViewGeneration<GenArgsBool>, IViewBool
	{
		private Control h_Control;

		public ViewControlEnable(Control h_Ctrl)
		{
			h_Control = h_Ctrl;
			h_Control.Enabled = false;
		}

		protected override void setNewValue(object sender, GenArgsBool e) { h_Control.BeginInvokeSave(new System.Action<object, bool>(setValueSync), sender, e.Value); }
		private void setValueSync(object sender, bool Value) { h_Control.Enabled = Value; }
	}
}
