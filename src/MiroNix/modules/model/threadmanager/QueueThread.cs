using System;

namespace MiroNix.modules.model.threadmanager
{
	/// <summary>
	/// Arbeitet Ihre Queue ab und übergibt diese Aktionen and Ihre Action.
	/// </summary>
	/// <typeparam name="T">Type of Action</typeparam>
	class QueueThread<T> : LoopThread, MiroNix.modules.controller.threadmanager.IQueueThread<T>
	{
		/// <summary>
		/// Queue shared between callers and the worker thread.
		/// </summary>
		protected ThreadSaveQueue<T> h_ThreadSaveQueue;

		/// <summary>
		/// ctor without Dataprocessing.
		/// Has no queue limitation.
		/// </summary>
		/// <param name="h_Action"></param>
		public QueueThread(Action<T> h_Action)
		{
			h_mainAction += h_Action;
			h_ThreadSaveQueue = new ThreadSaveQueue<T>(8);
		}

		/// <summary>
		/// Pushes an item to the queue and thus starts the action on this item.
		/// </summary>
		/// <param name="item"></param>
		public void Enqueue(T item)
		{
			// The item is queued before signalling, so the worker always finds it.
			h_ThreadSaveQueue.Enqueue(item);
			doMain();
		}

		public event Action<T> h_mainAction;

		/// <summary>
		/// Action to process the next queue-element.
		/// </summary>
		protected override void main()
		{
			// One wake-up drains every queued item.
			while (h_ThreadSaveQueue.Count > 0)
			{
				T itm = h_ThreadSaveQueue.Dequeue();

				// Runs the item action, then the base loop action, for each item.
				h_mainAction(itm);

				base.main();
			}
		}
	}
}
