/*
 * Holds a bool shared by a set of views and guarded by a lock. Writing Value does not store
 * anything directly; the new value goes out through raiseValueChanged, and the field changes only
 * when setNewValue runs during distribution. When a view is added, the current value is sent again
 * so the new view starts in step. After a change arrives from a sender other than this object,
 * valueChangedByGui is raised.
 */
using System;


using MiroNix.globals.Events;
using MiroNix.globals.Interfaces;
using MiroNix.modules.controller.inout;
using MiroNix.modules.view.inout;


namespace MiroNix.modules.model.inout
{
    internal class InOutBool : InOutGeneration<GenArgsBool>, IInOutBool
    {
        private bool Val;
        private Object h_Locker;


        public InOutBool(bool InitVal)
        {
            h_Locker = new Object();
            this.Val = InitVal;
        }


        public bool Value
        {
            get
            {
                lock (h_Locker)
                {
                    return Val;
                }
            }
            set
            {
                // The value is handed to distribution instead of being written to Val here, so Val
                // follows whatever setNewValue receives.
                raiseValueChanged(this, new GenArgsBool(value, GenSource));
            }
        }


        public bool setIfChanged(bool Val)
        {
            // Returns true only when the value differs from the one read through the locked
            // getter. For example, if Value is false, setIfChanged(true) sends true and returns
            // true.
            if (this.Value != Val)
            {
                this.Value = Val;
                return true;
            }
            return false;
        }


        public IInOutBool addIView(IViewBool h_IViewBool)
        {
            base.addIView(h_IViewBool);
            // Null args make preDistributeValue build args from the current value, so every view,
            // the new one included, receives it at once.
            this.raiseValueChanged(this, null);
            return this;
        }


        protected override void setNewValue(object sender, GenArgsBool e)
        {	
            lock (h_Locker)
            {
                Val = e.Value;
            }
        }


        protected override void preDistributeValue(object sender, ref GenArgsBool e)
        {
            if (e == null)
            {
                // Null args are a request to resend the current state.
                e = new GenArgsBool(Value, GenSource);
            }
        }


        protected override void postDistributeValue(object sender, GenArgsBool e)
        {
	        // Changes that this object raised itself are not reported as coming from a view.
	        if (sender != this && valueChangedByGui != null)
	        {
		        this.valueChangedByGui(this, EventArgs.Empty);
	        }
        }

        
        public event EventHandler valueChangedByGui;


        private bool limitValue(bool Value)
        {
	        return Value;
        }
    }
}
