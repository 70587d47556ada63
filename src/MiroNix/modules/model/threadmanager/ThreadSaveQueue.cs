/*
 * Wraps a Queue<T> so that Enqueue, Dequeue and Count all take the same lock.
 */
using System.Collections.Generic;

namespace MiroNix.modules.model.threadmanager
{
	class ThreadSaveQueue<T>
	{
		private Queue<T> h_Queue;
		private object h_Locker;

		public ThreadSaveQueue(int capacity)
		{
			h_Locker = new object();
			h_Queue = new Queue<T>(capacity);
		}

		public void Enqueue(T item)
		{
			lock (h_Locker)
			{
				h_Queue.Enqueue(item);
			}
		}

		public T Dequeue()
		{
			lock (h_Locker)
			{
				// An empty queue yields default(T) instead of throwing; for reference types that
				// is null, which BusyThread treats as the end of a batch.
				if (h_Queue.Count > 0)
					return h_Queue.Dequeue();
				else
					return default(T);
			}
		}

		public int Count
		{
			get { lock (h_Locker) return h_Queue.Count; }
		}
	}
}
