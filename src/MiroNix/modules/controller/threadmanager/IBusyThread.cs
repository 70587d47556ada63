/*
 * Disposable contract that accepts items of a generic type through Enqueue.
 */
using System;

namespace MiroNix.modules.controller.threadmanager
{
	public interface IBusyThread<T> : IDisposable
	{
		void Enqueue(T item);
	}
}
