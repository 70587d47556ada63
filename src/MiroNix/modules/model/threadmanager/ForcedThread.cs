using System;

namespace MiroNix.modules.model.threadmanager
{
	/// <summary>
	/// Ein schon vorhandener Thread, in welchem der eigentlich Thread ausgeführt wird und eine manuelle Messung im
	/// selben Thread durchgeführt wird.
	/// </summary>
	class ForcedThread : TimedThread, MiroNix.modules.controller.threadmanager.IForcedThread
	{
		/// <summary>
		/// Timed thread whose action can also be triggered on demand.
		/// </summary>
		public ForcedThread(Action h_Action, int dueTime, int period) : base(h_Action, dueTime, period)
		{
		}

		/// <summary>
		/// Erzwingt beliebig häufig die vollständige Aktion
		/// </summary>
		public void forceAction()
		{
			// The signal is an AutoResetEvent, so several forced calls made before the thread
			// wakes run the action only once.
			base.doMain();
		}
	}
}
