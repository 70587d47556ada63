/*
 * Wraps an int event so that its value-set handler is routed through a WinForms control instead of
 * being called on the raising thread.
 */
using System.Windows.Forms;
using MiroNix.globals.Events;
using MiroNix.globals.ExtensionMethods;
using MiroNix.modules.controller.inout;

namespace MiroNix.modules.view.inout
{
	public class EventWrapperIntInvoked : EventWrapperInt
	{
		#region Fields

		private Control h_Invoker;

		#endregion

		#region Ctor

		public EventWrapperIntInvoked(System.EventHandler<EventArgsInt> h_intEvent, Control h_Invoker)
			: base(h_intEvent)
		{
			this.h_Invoker = h_Invoker;
		}
		#endregion

		#region Overrides of EventWrapperInt

		protected override void onValueSet(object sender, EventArgsInt e)
		{
			// Passes base.onValueSet, with the original sender and args, to the control's
			// BeginInvokeSave rather than calling it directly.
			h_Invoker.BeginInvokeSave(new System.EventHandler<EventArgsInt>(base.onValueSet), sender, e);
		}

		#endregion
	}
}
