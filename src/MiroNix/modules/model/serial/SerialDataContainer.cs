using System;
using System.Collections.Generic;
using System.Text;
using MiroNix.modules.controller.messages;

namespace MiroNix.modules.model.serial
{
	/// <summary>
	/// Log of serial transfers; consecutive chunks in the same direction are merged into one entry.
	/// </summary>
	class SerialDataContainer
	{
		private int i_Capacity;
		private Queue<SerialData> h_Data;
		private SerialData h_LastItem;
		private IMessageContainer h_MessageContainer;

		/// <summary>
		/// Keeps at most Capacity entries and drops the oldest first.
		/// </summary>
		public SerialDataContainer(int Capacity, IMessageContainer h_MessageContainer)
		{
			i_Capacity = Capacity;
			h_Data = new Queue<SerialData>(Capacity);
			h_LastItem = null;
			this.h_MessageContainer = h_MessageContainer;
		}

		public SerialDataContainer(IMessageContainer h_MessageContainer)
		{
			// Without a capacity the log is effectively unbounded.
			i_Capacity = int.MaxValue;
			h_Data = new Queue<SerialData>(16);
			h_LastItem = null;
			this.h_MessageContainer = h_MessageContainer;
		}

		/// <summary>
		/// Creates a new data. If there is still unfinished readings or writings it returns that last reading
		/// on same communication direction.
		/// </summary>
		/// <param name="Tx"></param>
		/// <returns></returns>
		public SerialData newSerialData(bool Tx)
		{
			// Combine Items to one
			if(h_LastItem!=null && h_LastItem.Tx == Tx)
				return h_LastItem;
			
			// Create new Item
			SerialData newSerialData = new SerialData(Tx);
			
			// With Capacity 0 this dequeues from an empty queue and throws.
			if(h_Data.Count >= i_Capacity)
				h_Data.Dequeue();
			h_Data.Enqueue(newSerialData);

			// The newest entry stays the merge target even after older ones have been dropped.
			h_LastItem = newSerialData;
			return newSerialData;
		}

		public override String ToString()
		{
			// Entries are separated by newlines, oldest first.
			StringBuilder sb = new StringBuilder(1024);
			bool first = true;
			foreach (SerialData serialData in h_Data)
			{
				if (!first)
				{
					sb.Append(Environment.NewLine);
				}
				sb.Append(serialData.ToString());
				first = false;
			}

			return sb.ToString();
		}

		#region IDisposable Members

		/// <summary>
		/// On the other hand there is some property to transfer the data.
		/// </summary>
		public bool IsDead { get { return disposed; } }

		/// <summary>
		/// implements the dispose impl. see www StandardDispoe IDisposable. Has to be overwritten because the last remaining
		/// uses of this object shall be used.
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
		bool disposed = false;
		protected virtual void Dispose(bool disposing)
		{
			//This object will be cleaned up by the Dispose method.        
			// Therefore, you should call GC.SupressFinalize to        
			// take this object off the finalization queue
			// and prevent finalization code for this object        
			// from executing a second time.			
			if (!this.disposed)
			{
				// The log is sent only on an explicit Dispose, never from the finalizer.
				if (disposing)
				{
					// Closing...
					h_MessageContainer.send(this.ToString(), "SerialData");
				}
			}
			disposed = true;
		}

		~SerialDataContainer()
		{
			Dispose(false);
		}
		#endregion		
	}
}
