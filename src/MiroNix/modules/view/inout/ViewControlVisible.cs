using System;
using System.Windows.Forms;
using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.inout
{
	//Dies View setzt das Sichtbarkeitsattribut des Controls.
	//Es unterstützt nur setzen.
	public class ViewControlVisible : ViewGeneration<GenArgsBool>, IViewBool
	{
		private Control h_Control;
		private bool b_Invert;

		public ViewControlVisible(Control h_Ctrl, bool Invert = false)
			: base()
		{
			h_Control = h_Ctrl;
			b_Invert = Invert;
			// Hidden at first, until the first value arrives.
			h_Control.Visible = false;
		}

		protected override void setNewValue(object sender, GenArgsBool e)
		{
			h_Control.BeginInvokeSave(new Action<object, bool>(setValueSync), sender, e.Value);
		}

		//Diese Methode läuft im Besitzer Thread
		private void setValueSync(object sender, bool Value)
		{
			// With Invert set, true hides the control and false shows it.
			h_Control.Visible = (Value ^ b_Invert);
		}
	}
}
