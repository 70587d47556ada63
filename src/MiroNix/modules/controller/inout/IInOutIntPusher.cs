/*
 * Int contract with push, pull and push-pull calls returning success, a reset, and its value.
 */
using MiroNix.globals.Events;
using MiroNix.globals.Interfaces;
using MiroNix.modules.view.inout;

namespace MiroNix.modules.controller.inout
{
	public interface IInOutIntPusher
	{
		bool push(int In);
		bool pushPull(int In, out int Out);
		bool pull(out int Out);
		void reset();
		
		IInOutInt Inout
		{ get; }
	}
}
