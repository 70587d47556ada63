/*
 * Base class for a shared value that fans each change out to a list of views. Every added view,
 * and the object itself (added first in the constructor), has its valueChanged event wired to
 * distributeValue. Whoever raises a change therefore starts the same path: the pre hook, then
 * setValue on each view except the sender unless echo is allowed, then the post hook, and finally
 * the args are marked as distributed. One GenerationSource is shared by all args this object
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using MiroNix.modules.view.inout;


namespace MiroNix.modules.model.inout
{
    abstract internal class InOutGeneration<T> : ViewGeneration<T> where T : EventArgsGeneration
    {
        private GenerationSource h_GenerationSource;

        private List<IViewGeneration<T>> h_IViewList;

        private Object h_Locker;


        public InOutGeneration()
        {
            h_GenerationSource = new GenerationSource();
            h_Locker = new Object();
            h_IViewList = new List<IViewGeneration<T>>();
            // Registering itself routes the object's own raised changes through distributeValue
            // like any view's.
            addIView(this);
        }


        public InOutGeneration<T> addIView(IViewGeneration<T> h_IView)
        {
            lock (h_IViewList)
            {
                // A view that is already registered is ignored, so its handler is never subscribed
                // twice.
                if (!h_IViewList.Contains(h_IView))
                {
                    h_IViewList.Add(h_IView);
                    h_IView.valueChanged += distributeValue;
                }
            }

            return this;
        }


        protected override GenerationSource GenSource
        {
            get 
            {
                return h_GenerationSource; 
            }
        }


        abstract protected void preDistributeValue(object sender, ref T e);
        abstract protected void postDistributeValue(object sender, T e);
        

        private void distributeValue(object sender, T e)
        {
            List<IViewGeneration<T>> h_IViewListTmp = new List<IViewGeneration<T>>(h_IViewList.Count());

            // Runs first, so null args are replaced before AllowEcho is read.
            preDistributeValue(sender, ref e);

            // Views are picked under the lock and called only after it is released, so the list
            // lock is not held while their handlers run.
            lock(h_IViewList)
            {
                foreach (IViewGeneration<T> h_ViewGen in h_IViewList)
                {
                    // The view that raised the change is skipped unless the args allow an echo.
                    if (e.AllowEcho || sender != h_ViewGen)
                    {
                        h_IViewListTmp.Add(h_ViewGen);
                    }
                }
            }

            foreach (IViewGeneration<T> h_ViewGen in h_IViewListTmp)
            {
                h_ViewGen.setValue(sender, e);
            }

            postDistributeValue(sender, e);

            e.WasDistributed = true;
        }
    }
}
