/*
 * Bool contract with push, pull and push-pull calls returning success, a reset, and its value.
 */
using MiroNix.globals.Events;
using MiroNix.globals.Interfaces;
using MiroNix.modules.view.inout;

namespace MiroNix.modules.controller.inout
{
	public interface IInOutBoolPusher
	{
		bool push(bool In);
		bool pushPull(bool In, out bool Out);
		bool pull(out bool Out);
		void reset();
		
		IInOutBool Inout
		{ get; }
	}
}
