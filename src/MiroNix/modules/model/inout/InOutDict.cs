/*
 * Holds a selected key from a key-to-label dictionary and keeps a set of views in step with both.
 * The Key setter and setItems send GenArgsDict through raiseValueChanged. preDistributeValue fills
 * in the current dictionary, or the whole current state, when the args leave them out. setNewValue
 * stores the key and the items under a lock. Value looks up the label of the selected key, and
 * valueChangedByGui is raised when a change comes from some other sender.
 */
using System;
using System.Collections.Generic;


using MiroNix.modules.controller.inout;
using MiroNix.modules.view.inout;


namespace MiroNix.modules.model.inout
{
    internal class InOutDict : InOutGeneration<GenArgsDict>, IInOutDict
    {
        private IDictionary<Object, String> h_Dictionary;
        private Object h_CurrentItem;
        private Object h_Locker;


        public InOutDict(IDictionary<Object, String> h_InitItems, Object h_InitKey)
        {
            h_Locker = new Object();
            if (h_InitItems != null)
            {
                h_Dictionary = h_InitItems;
            }
            else
            {
                // A null dictionary is replaced with an empty one, so later ContainsKey calls have
                // something to work on.
                h_Dictionary = new Dictionary<object, string>();
            }

            // The initial key is kept only if the dictionary contains it; otherwise nothing is
            // selected.
            if (h_InitKey == null)
            {
                h_CurrentItem = null;
            }
            else if (h_Dictionary.ContainsKey(h_InitKey))
            {
                h_CurrentItem = h_InitKey;
            }
            else
            {
                h_CurrentItem = null;
            }
        }


        public void setItems(IDictionary<object, string> h_Items, object InitKey)
        {
            GenArgsDict e;
            // Builds new args and raises them again until one pass reports WasDistributed, which
            // distributeValue sets as its last step.
            do
            {
                e = new GenArgsDict(InitKey, h_Items, GenSource);
                this.raiseValueChanged(this, e);
            }
            while (!e.WasDistributed);
        }


        public object Key
        {
            get
            {
                lock (h_Locker)
                {
                    return h_CurrentItem;
                }
            }
            set
            {
                // Null items mean the current dictionary is kept; preDistributeValue fills it in.
                this.raiseValueChanged(this, new GenArgsDict(value, null, GenSource));
            }
        }


        public string Value
        {
            get
            {
                lock (h_Locker)
                {
                    // Reading Key takes the same lock again, which Monitor allows on the same
                    // thread. The result is null when nothing is selected or the key is missing
                    // from the dictionary.
                    if (Key != null && h_Dictionary.ContainsKey(Key))
                    {
                        return h_Dictionary[Key];
                    }
                    else
                    {
                        return null;
                    }
                }
            }

        }


        public IInOutDict addIView(IViewDict h_IViewInt)
        {
            base.addIView(h_IViewInt);
            raiseValueChanged(this, null);
            return this;
        }


        protected override void setNewValue(object sender, GenArgsDict e)
        {
            lock (h_Locker)
            {
                this.h_CurrentItem = e.Key;
                // Compares references, so the dictionary is swapped only when a different instance
                // arrives.
                if (h_Dictionary != e.Items)
                {
                    this.h_Dictionary = e.Items;
                }
            }
        }


        /// <summary>
        /// Null stands for "resend the current state". A null Key clears the selection.
        /// </summary>
        protected override void preDistributeValue(object sender, ref GenArgsDict e)
        {
            if (e == null)
            {
                e = new GenArgsDict(Key, h_Dictionary, GenSource);
            }
            // With no new items, a key that is absent from the current dictionary falls back to
            // the current selection. For example, with items {1:"a", 2:"b"} and 1 selected,
            // setting Key to 5 leaves 1 selected.
            if (e.Items == null)
            {
                e.Items = h_Dictionary;
                if (e.Key != null && !e.Items.ContainsKey(e.Key))
                {
                    e.Key = h_CurrentItem;
                }
            }
        }
      

        protected override void postDistributeValue(object sender, GenArgsDict e)
        {
            // Changes raised by this object itself are not reported as view changes.
            if (sender != this && valueChangedByGui != null)
            {
                valueChangedByGui(this, EventArgs.Empty);
            }
        }


        public event EventHandler valueChangedByGui;
    }
}
