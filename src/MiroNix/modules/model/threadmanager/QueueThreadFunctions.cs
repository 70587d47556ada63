/*
 * Delegate type mapping a list of queue items to a new list of the same type.
 */
using System.Collections.Generic;

namespace MiroNix.modules.model.threadmanager
{
	public delegate IList<T> combineQueueItems<T>(IList<T> h_IList);
}
