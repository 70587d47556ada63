using System;
using System.Collections.Generic;

namespace MiroNix.modules.model.threadmanager
{
	/// <summary>
	/// Arbeitet Ihre Queue ab und übergibt diese Aktionen and Ihre Action. Dabei kann 
	/// dazwischen eine Method aufgerufen werden, welche einen Datensatz in der Queue
	/// löscht, aktualisiert, usw.
	/// </summary>
	/// <typeparam name="T">Type of Action</typeparam>
	class BusyThread<T> : QueueThread<T>, MiroNix.modules.controller.threadmanager.IBusyThread<T>
	{
		/// <summary>
		/// Merges a batch of queued items before they are processed.
		/// </summary>
		private combineQueueItems<T> h_combine;

		/// <summary>
		/// Standard-ctor mit Routine zum Zusammenfassen der Queue-Einträge.
		/// </summary>
		/// <param name="h_Action"></param>
		public BusyThread(Action<T> h_Action, combineQueueItems<T> h_combine) : base(h_Action)
		{
			this.h_combine = h_combine;
			h_mainAction += h_Action;
		}

		public event Action<T> h_mainAction;

		/// <summary>
		/// Die Hauptmethode, welche die Queue abarbeitet.
		/// </summary>
		protected override void main()
		{
			// Drains until the queue is empty or a null item ends the batch, then merges batches
			// larger than one.
			while (h_ThreadSaveQueue.Count > 0)
			{
				IList<T> list = new List<T>(8);
				while (h_ThreadSaveQueue.Count > 0)
				{
					T iT = h_ThreadSaveQueue.Dequeue();
					// A null item ends the batch, so null items can never be queued as real work.
					if (iT == null)
						break;
					list.Add(iT);
				}
				// Single items skip the combine step.
				if (list.Count > 1)
					list = h_combine(list);

				foreach (T iT in list)
				{
					// Die eigentliche Methode, die über den Wert iT ausgeführt wird.
					h_mainAction(iT);
				}
			}
		}
	}
}
