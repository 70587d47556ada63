/*
 * Collects messages from any thread and passes them to a messages view in batches. send and delete
 * put items into a bounded input queue and wake a background collector thread. That thread appends
 * each item to the full history and to a bounded output queue. A timer started in the constructor
 * sends batches from the output queue to the view, tagged with the current output id. The view can
 * ask for a new output id, freeze output or report that it closed. Shutdown works through the
 * ThreadManager exit hook, which sets a flag and wakes the collector.
 */
using System;
using System.Collections.Generic;
using System.Threading;


using MiroNix.globals.Events;
using MiroNix.modules.controller.messages;
using MiroNix.modules.controller.threadmanager;
using MiroNix.modules.view.messages;


namespace MiroNix.modules.model.messages
{
    internal class MessageContainer : IMessageContainer
    {
        private IFilePathSource h_PathSource;

        private Timer OutputTimer;

        private IMessagesView h_IMView;

        /// <summary>
        /// Every item ever collected, deletion markers included. It is touched only by the
        /// collector thread after construction, and entries are never removed here.
        /// </summary>
        private IList<MessageItem> MessageItems;

        private MessageQueue h_InputQueue;
        private MessageQueue h_OutputQueue;

        private AutoResetEvent NewInputSignal;
        private Thread CollectorThread;
        private volatile bool ExitCollectorThread;

        // For Output
        private volatile bool OutputFreeze;
        /// <summary>
        /// OutputId tags each batch sent; NewOutputId is the id last requested by the view. They
        /// differ until the collector has replayed the history.
        /// </summary>
        private volatile int OutputId;
        private volatile int NewOutputId;
        // Held while a replay refills the output queue and while the timer sends a batch.
        private Object h_OutputLocker = new Object();


        private bool b_Enable;


        public MessageContainer()
        {
            ClearOnClosed = false;

            OutputId = 0;
            NewOutputId = 0;
            OutputFreeze = false;

            MessageItems = new List<MessageItem>(128);

            // Each queue holds at most 4096 items and drops the oldest when full.
            h_InputQueue = new MessageQueue(4096);
            h_OutputQueue = new MessageQueue(4096);

            NewInputSignal = new AutoResetEvent(false);
            ExitCollectorThread = false;
            CollectorThread = new Thread(collectorThreadWork);
            // A foreground thread by default, so it keeps the process alive until
            // exitCollectorThreadWork lets it finish.
            CollectorThread.Start();

            // Fires at once and then every 33 ms.
            OutputTimer = new Timer(outputTimerCallback, null, 0, 33);

            b_Enable = true;

            // Lets ThreadManager stop the collector thread when threads are shut down.
            ThreadManager.h_threadExitFunctions += exitCollectorThreadWork;
        }


        public IMessageContainer show()
        {
            if (MessagesView != null)
            {
                MessagesView.showMessageBox(null, null);
            }

            return this;
        }


        public void setPathSource(IFilePathSource h_PathSource)
        {
            // A null source is ignored and the previous one is kept.
            if (h_PathSource != null)
            {
                this.h_PathSource = h_PathSource;
            }
        }


        public IMessageContainer setClearOnClose(bool b_ClearOnClose)
        {
            ClearOnClosed = b_ClearOnClose;
            return this;
        }


        /// <summary>
        /// Sends at most 128 items per tick, so a backlog is drained over several ticks. Nothing is
        /// dequeued while frozen or while no view is set. Ticks that overlap run one after another.
        /// </summary>
        private void outputTimerCallback(object state)
        {
            lock (h_OutputLocker)
            {
                if (h_IMView != null && !OutputFreeze)
                {
                    // Snapshot of the queued count. For example, 300 queued items go out as 128,
                    // then 128, then 44 over three ticks.
                    int Count = h_OutputQueue.CountLatch;
                    if (Count > 128)
                    {
                        Count = 128;
                    }
                    IList<IMessageItem> h_MessageItems = new List<IMessageItem>(Count);

                    // Also stops early if the queue empties while the batch is being built.
                    for (int i_Outputs = Count; i_Outputs > 0 && h_OutputQueue.CountLatch > 0; i_Outputs--)
                    {
                        h_MessageItems.Add(h_OutputQueue.Dequeue());
                    }
                    if (h_MessageItems.Count > 0)
                    {
                        // The id tells the view which replay this batch belongs to.
                        h_IMView.addMessageItem(OutputId, h_MessageItems);
                    }
                }
            }
        }


        public IMessageContainer setMessagesView(IMessagesView h_IView)
        {
            MessagesView = h_IView;
            return this;
        }


        public IMessagesView MessagesView
        {
            get
            {
                return h_IMView;
            }
            set
            {
                // Assigning a view subscribes to its three events; assigning null throws
                // NullReferenceException here.
                value.h_setNewOutput += new Action<int>(setNewOutput);
                value.h_freezeOutput += new Action<bool>(freezeOutput);
                value.h_closed += new EventHandler(viewClosed);
                h_IMView = value;
            }
        }


        public bool ClearOnClosed
        {
            get;
            set;
        }


        private void viewClosed(object sender, EventArgs e)
        {
            if (ClearOnClosed)
            {
                // The id that gets deleted is the closing sender's ToString.
                delete(sender.ToString());
            }
        }


        private void addMessage(MessageItem h_MessageItem)
        {
            h_InputQueue.Enqueue(h_MessageItem);
            // AutoResetEvent may merge several signals into one wake-up, and the drain loop then
            // takes every queued item.
            NewInputSignal.Set();
        }


        public IMessageContainer enable(bool b_Enable)
        {
            this.b_Enable = b_Enable;
            return this;
        }


        public IMessageContainer send(String Message, String Id)
        {
            if (b_Enable)
            {
                // While disabled, messages are dropped, not queued.
                addMessage(new MessageItem(Message, Id));
            }
            return this;
        }


        public void delete(String Id)
        {
            // A deletion is an empty message with DeleteOld set. It travels through the same
            // queues, so it keeps its order among normal messages.
            addMessage(new MessageItem(String.Empty, Id, true));
        }


        public void exitCollectorThreadWork()
        {
            // The flag is set before signalling, so the woken loop drains once more and then
            // exits.
            ExitCollectorThread = true;
            NewInputSignal.Set();
        }


        /// <summary>
        /// After draining the input, a changed OutputId causes the whole history to be replayed
        /// into the output queue, and the timer sends none of it before the new id is set. The
        /// output queue keeps only the newest 4096 items, so a longer history is cut short on
        /// replay.
        /// </summary>
        private void collectorThreadWork()
        {
            do
            {
                // Wakes for new input, a new output id, or exit.
                NewInputSignal.WaitOne();
                while (h_InputQueue.CountLatch > 0)
                {
                    MessageItem h_MessageItem = h_InputQueue.Dequeue();
                    MessageItems.Add(h_MessageItem);
                    h_OutputQueue.Enqueue(h_MessageItem);
                }
                lock (h_OutputLocker)
                {
                    if (OutputId != NewOutputId)
                    {
                        // Unsent items for the old id are discarded; the replayed history already
                        // contains them.
                        h_OutputQueue.Clear();
                        foreach (MessageItem h_MessageItem in MessageItems)
                        {
                            h_OutputQueue.Enqueue(h_MessageItem);
                        }
                        OutputId = NewOutputId;
                    }
                }
            }while (!ExitCollectorThread);
        }


        private void setNewOutput(int i_OutputId)
        {
            // Signals the collector even with no new input, so the replay is not delayed until the
            // next message.
            NewOutputId = i_OutputId;
            NewInputSignal.Set();
        }


        private void freezeOutput(bool b_Value)
        {
            // Affects only the timer. Collection goes on, and while frozen the output queue drops
            // its oldest items beyond 4096.
            OutputFreeze = b_Value;
        }
    }
}
