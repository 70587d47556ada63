/*
 * Keeps one hidden instance whose event collects exit callbacks registered through the static
 * h_threadExitFunctions event, and exitThreads invokes them all. The static factory methods create
 * the four kinds of worker threads behind their interfaces.
 */
using System;

using MiroNix.modules.model.threadmanager;

namespace MiroNix.modules.controller.threadmanager
{
    public class ThreadManager
    {
        private event threadExitFunction exitThreadsEvent;
        public static event threadExitFunction h_threadExitFunctions
        { 
            add { h_ThreadManager.exitThreadsEvent += value; }
            remove { h_ThreadManager.exitThreadsEvent -= value; }
        }

        private static ThreadManager h_ThreadManager = new ThreadManager();

        public static void exitThreads()
        {
            h_ThreadManager.exitThreadsInst();
        }

        public ThreadManager()
        {
            // The empty handler keeps the event non-null, so exitThreadsInst can invoke it without
            // a null check even when nobody has registered.
            this.exitThreadsEvent += () => { };
        }

        public void exitThreadsInst()
        {
            // Callbacks run on the calling thread in registration order, and an exception in one
            // stops the rest.
            this.exitThreadsEvent();
        }

        public static ITimedThread newTimedThread(Action h_Action, Int32 dueTime, Int32 period)
        {
            return new TimedThread(h_Action, dueTime, period);
        }
        public static IForcedThread newForcedThread(Action h_Action, Int32 dueTime, Int32 period)
        {
            return new ForcedThread(h_Action, dueTime, period);
        }
        public static IQueueThread<T> newQueueThread<T>(Action<T> h_Action)
        {
            return new QueueThread<T>(h_Action);
        }
        public static IBusyThread<T> newBusyThread<T>(Action<T> h_Action, combineQueueItems<T> h_combine)
        {
            return new BusyThread<T>(h_Action, h_combine);
        }
    }
}
