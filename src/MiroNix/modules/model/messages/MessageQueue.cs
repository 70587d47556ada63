/*
 * A queue of message items capped at a maximum count. Enqueue, Dequeue and Clear run under a lock
 * and copy the count into CountLatch, which can be read without locking. A full queue drops its
 * oldest items first. Because the methods are hidden with new, calls made through a
 * Queue<MessageItem> reference skip these versions.
 */
using System;
using System.Collections.Generic;


namespace MiroNix.modules.model.messages
{
    internal class MessageQueue : Queue<MessageItem>
    {
        private int i_CountLatch;
        private int i_MaxCount;
        private Object h_Locker;


        public MessageQueue(int i_MaxCount) : base()
        {
            this.i_MaxCount = i_MaxCount;
            h_Locker = new Object();
            i_CountLatch = this.Count;
        }


        public new void Enqueue(MessageItem item)
        {
            lock (h_Locker)
            {
                // For example, with a maximum of 4096 and 4096 queued, one item is dropped and the
                // count stays at 4096. The maximum must be positive, since a zero cap would
                // dequeue from an empty queue and throw.
                while (this.Count >= i_MaxCount)
                {
                    base.Dequeue();
                }
                base.Enqueue(item);
                i_CountLatch = this.Count;
            }
        }


        public new MessageItem Dequeue()
        {
            MessageItem h_MessageItem;
            lock (h_Locker)
            {
                // Returns null on an empty queue instead of throwing, as Queue.Dequeue would.
                if (this.Count > 0)
                {
                    h_MessageItem = base.Dequeue();
                }
                else
                {
                    h_MessageItem = null;
                }
                i_CountLatch = this.Count;
            }

            return h_MessageItem;
        }


        public new void Clear()
        {
            lock (h_Locker)
            {
                base.Clear();
                i_CountLatch = this.Count;
            }
        }


        public int CountLatch
        {
            get
            {
                // Read without a lock; it gives the count after the most recent locked change.
                return i_CountLatch;
            }
        }
    }
}
