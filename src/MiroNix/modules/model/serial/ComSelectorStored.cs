using System;
using MiroNix.modules.controller.inout;
using System.Runtime.CompilerServices;

namespace MiroNix.modules.model.serial
{
	/// <summary>
	/// Port selector that loads the last port from a file and saves it again on Dispose.
	/// </summary>
	class ComSelectorStored : ComSelector, IDisposable
	{
		private SerialConfig h_SerialConfig;
		private string h_StorePath;

		public ComSelectorStored(IInOutDict Selector, string StorePath) : base(Selector)
		{
			h_StorePath = StorePath;
			h_SerialConfig = new SerialConfig();
            
			bool b_import = false;
			try
			{
				h_SerialConfig.import(h_StorePath);
				b_import = true;
			}
			catch(Exception)
			{
			}

			if (b_import)
			{
				h_PortName = h_SerialConfig.PORTNAME;
				h_LastValidPortName = h_PortName;
			}
		}

		private void saveSerialConfig()
		{
			h_SerialConfig.PORTNAME = h_PortName;
			// Errors while saving are ignored so that shutdown goes on.
			try
			{
                // at least try to export file
				h_SerialConfig.export(h_StorePath, true);
			}
			catch (Exception)
			{				
			}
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
                // Closing...
				saveSerialConfig();
			}
			disposed = true;
		}

		~ComSelectorStored()
		{
			Dispose(false);
		}
		#endregion		
	}
}
