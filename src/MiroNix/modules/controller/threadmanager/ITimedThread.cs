using System;

namespace MiroNix.modules.controller.threadmanager
{
	// Interface for a Thread that every few milliseconds
	// executes a given Function till the Thread is disposed
	
	public interface ITimedThread : IDisposable
	{
		/// <summary>
		/// Reports whether the action currently running is the last one before disposal.
		/// </summary>
		bool IsLastAction
		{ get; }
	}
}
