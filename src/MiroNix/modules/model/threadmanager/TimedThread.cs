using System;
using System.Threading;

namespace MiroNix.modules.model.threadmanager
{
	/// <summary>
	/// Ein grundsätzlicher Thread wird zyklisch per Timer aufgerufen. Der Aufruf
	/// geschieht über im Konstruktor gebildete Action (Delegate Methode) .
	/// Beim Aufruf des Konstruktors kann eigens die Standard-Anhaltedauer sowie
	/// die Standard-Wiederholungs-Dauer einstellt werden. 
	/// </summary>
	class TimedThread : LoopThread, MiroNix.modules.controller.threadmanager.ITimedThread
	{
		private Timer h_Timer;

		/// <summary>
		/// Creates the thread and starts the timer which triggers the action.
		/// </summary>
		/// <param name="h_Action"></param>
		/// <param name="dueTime">Time in ms, when the timer shall be started for the first time.</param>
		/// <param name="period">Time in ms. The interval between the calls of the timer.</param>
		public TimedThread(Action h_Action, int dueTime, int period) : base()
		{
			h_mainAction += h_Action;
			h_Timer = new Timer(timerCallback, null, dueTime, period);
		}

		/// <summary>
		/// Action to be done, when the timer is called. Do start the thread's
		/// action.
		/// </summary>
		/// <param name="h_Object"></param>
		private void timerCallback(object h_Object)
		{
			doMain();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				h_Timer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
