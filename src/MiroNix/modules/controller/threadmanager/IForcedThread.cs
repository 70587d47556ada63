/*
 * Timed-thread contract adding a call that triggers its action on demand.
 */
using System;

namespace MiroNix.modules.controller.threadmanager
{
	public interface IForcedThread : ITimedThread, IDisposable
	{
		void forceAction();
	}
}
