/*
 * View-side adapter for int values: sendValue pushes a value with an Echo flag into the connected
 * generation source, and values arriving in setNewValue are raised again as receivedValue.
 */
using System;

using MiroNix.globals.Events;
using MiroNix.modules.view.inout;

namespace MiroNix.modules.model.inout
{
	public class ViewEventInt : ViewGeneration<GenArgsInt>, IViewInt, IViewGeneration<GenArgsInt>
	{
		public event EventHandler<EventArgsInt> receivedValue;

		public void sendValue(EventArgsInt e, Boolean Echo)
		{
			// Without a GenSource the value is dropped silently.
			if (this.GenSource != null)
			{
				this.raiseValueChanged(this, new GenArgsInt(e.Value, this.GenSource, Echo));
			}
		}

		protected override void setNewValue(Object sender, GenArgsInt e)
		{
			if (this.receivedValue != null)
			{
				this.receivedValue(this, new EventArgsInt(e.Value));
			}
		}
	}
}
