/*
 * Writes each incoming string into a label's Text, on the label's thread through BeginInvokeSave.
 */
using System;
using System.Windows.Forms;

using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.inout
{
	public class ViewLabelString : ViewGeneration<GenArgsString>, IViewString
	{
		private Label h_Control;

		public ViewLabelString(Label h_Ctrl) { h_Control = h_Ctrl; }

		protected override void setNewValue(object sender, GenArgsString e) { h_Control.BeginInvokeSave(new Action<object, String>(setValueSync), sender, e.Value); }
		private void setValueSync(object sender, String Value) { h_Control.Text = Value.ToString(); }
	}
}
