using System;
using System.Threading;

namespace MiroNix.modules.model.threadmanager
{
	/// <summary>
	/// Ein schon vorhandener Thread kann die Abarbeitungsmethode jederzeit anstossen.
	/// </summary>
	class LoopThread : IDisposable
	{
		/// <summary>
		/// The event, wherein the loopAction is transmitted.
		/// </summary>
		public event Action h_mainAction;

		/// <summary>
		/// referencing the part of the thread which is called cyclic.
		/// </summary>
		private AutoResetEvent h_DoMainSignal;
		/// <summary>
		/// signal, to exit the loop and the thread.
		/// </summary>
		private ManualResetEvent h_ExitThreadSignal;

		/// <summary>
		/// Link to the exit methods, which are called by ThreadManager.
		/// </summary>
		private controller.threadmanager.threadExitFunction h_exitThread;

		/// <summary>
		/// Reference to the thread itsefl.
		/// </summary>
		private Thread h_Thread;

		/// <summary>
		/// ctor init without data preprocessing.
		/// </summary>
		public LoopThread()
		{
			// Both events start unset, so the loop waits until doMain or exit is called.
			h_DoMainSignal = new AutoResetEvent(false);
			h_ExitThreadSignal = new ManualResetEvent(false);

			// Do nothing at all
			h_mainAction += delegate() { };

			// The delegate is kept in a field so the same instance can be removed from
			// ThreadManager again.
			h_exitThread = new controller.threadmanager.threadExitFunction(exitThread);

			// Do final tasks before start
			registerEvents();

			// Start theads
			h_Thread = new Thread(threadStart);
			// The thread starts inside the constructor, before any derived constructor has added
			// its action.
			h_Thread.Start();
		}

		/// <summary>
		/// Aktiviert die Methode im Thread (einmalig)
		/// </summary>
		protected void doMain()
		{
			h_DoMainSignal.Set();
		}

		/// <summary>
		/// Die Methode, welche ausgeführt wird, wenn die Methode doMain() aufgerufen wird.
		/// (überschreibbar)
		/// </summary>
		protected virtual void main()
		{
			h_mainAction();
		}

		/// <summary>
		/// not thread save.
		/// Starts the mainloop of the thread.
		/// This function has to be called by h_Thread since to "wait for signal" has to be
		/// called in the thread itself.
		/// </summary>
		private void threadStart()
		{
			// After exit is set, main still runs once more, because exitThread also sets the
			// doMain signal.
			do // Hauptschleife des Threads
			{
				h_DoMainSignal.WaitOne(); // Warten bis ein Signal kommt, welches explizit einmal den Teil Methode Main ausführt
				// Exceptions from main are not caught and end the thread.
				main();
			}
			while (!h_ExitThreadSignal.WaitOne(0)); // Solange kein Exit-Thread-Signal
		}

		/// <summary>
		/// thread save
		/// </summary>
		private void exitThread()
		{
			// Exit is set before wake-up, so the loop condition sees it after the final main.
			h_ExitThreadSignal.Set();
			h_DoMainSignal.Set();
		}

		/// <summary>
		/// True wenn Exit-Method von ThreadManager aufgerufen wurde.
		/// </summary>
		public bool IsLastAction { get { return h_ExitThreadSignal.WaitOne(0); } }

		/// <summary>
		/// regstrierung am ThreadManager für Exit-Events
		/// </summary>
		private void registerEvents()
		{
			controller.threadmanager.ThreadManager.h_threadExitFunctions += h_exitThread;
		}

		/// <summary>
		/// Freigabe des Regstrierung am ThreadManager für Exit-Events
		/// </summary>
		private void unregisterEvents()
		{
			controller.threadmanager.ThreadManager.h_threadExitFunctions -= h_exitThread;
		}

		/// <summary>
		/// Freigabe aller Resourcen, registrierter Events, auch durch harakiri möglich.
		/// </summary>
		~LoopThread()
		{
			Dispose(false);
		}

		/// <summary>
		/// Freigabe aller Resourcen durch Harakiri oder manuellem Aufruf.
		/// </summary>
		bool disposed = false;

		/// <summary>
		/// implements the dispose impl. see www StandardDispoe IDisposable
		/// </summary>
		public bool IsDead { get { return disposed; } }

		/// <summary>
		/// implements the dispose impl. see www StandardDispoe IDisposable
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Verhindert die Möglichkeit eines Finalizers, falls es bereits disposed ist.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// implements the dispose impl. see www StandardDispoe IDisposable
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				// If disposing equals true, dispose all managed
				// and unmanaged resources.
				if (disposing)
				{
					// Closing...

					exitThread();
					// Join waits for the final main to finish; calling Dispose from the worker
					// thread itself would deadlock.
					h_Thread.Join();
					// Unregister Events
					unregisterEvents();
				}
			}
			// The finalizer path only marks the object as disposed; the thread and the
			// registration stay in place.
			disposed = true;
		}
	}
}
