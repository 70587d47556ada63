/*
 * Turns a double in-out value into plain events. sendValue wraps a value, its formatter and an
 * echo flag into GenArgsDouble and raises it. Values that arrive through distribution are raised
 * again as receivedValue, with no formatter.
 */
using System;


using MiroNix.globals.Events;
using MiroNix.modules.view.inout;


namespace MiroNix.modules.model.inout
{
    public class ViewEventDouble : ViewGeneration<GenArgsDouble>, IViewDouble
    {
        public ViewEventDouble()
        {
        }


        public event EventHandler<EventArgsDouble> receivedValue;


        public void sendValue(EventArgsDouble e, bool Echo)
        {
            // Nothing is sent while GenSource is null.
            if (GenSource != null)
            {
                raiseValueChanged(this, new GenArgsDouble(e.Value, GenSource, Echo).setFormatter(e.Formatter));
            }
        }


        protected override void setNewValue(object sender, GenArgsDouble e)
        {
            if (receivedValue != null)
            {
                receivedValue(this, new EventArgsDouble(e.Value, null));
            }
        }
    }
}
