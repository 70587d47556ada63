/*
 * Turns bool values delivered to a view into an ordinary EventHandler<EventArgsBool> event: the
 * constructor subscribes the given handler, and each value arriving in setNewValue is forwarded
 * with the original sender.
 */
using System;
using MiroNix.globals.Events;
using MiroNix.modules.view.inout;
using MiroNix.modules.view.menu;

namespace MiroNix.modules.controller.inout
{
    public class EventWrapperBool : ViewGeneration<GenArgsBool>, IViewBool
    {
        public EventWrapperBool(EventHandler<EventArgsBool> h_Event)
        {
            this.valueSet += h_Event;
        }

        public event EventHandler<EventArgsBool> valueSet;
        protected virtual void onValueSet(Object sender, EventArgsBool e)
        {
            if (this.valueSet != null)
            {
                this.valueSet(sender, e);
            }
        }

        protected override void setNewValue(Object sender, GenArgsBool e)
        {
            this.onValueSet(sender, new EventArgsBool(e.Value));
        }
    }
}
