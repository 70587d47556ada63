/*
 * Int view that turns GenArgsInt values from its base class into EventArgsInt and raises valueSet,
 * whose first handler is passed to the constructor.
 */
using System;
using MiroNix.modules.view.inout;
using MiroNix.globals.Events;

namespace MiroNix.modules.view.inout
{
	public class EventWrapperInt : modules.view.inout.ViewGeneration<GenArgsInt>, IViewInt
	{
		// Events
		// *******
		public event EventHandler<EventArgsInt> valueSet;
		
		
		// Lifetime
		// ********
		public EventWrapperInt(EventHandler<EventArgsInt> h_intEvent)
			: base()
		{
			// Adding a null handler leaves valueSet null, and onValueSet's check then skips
			// raising.
			this.valueSet += h_intEvent;
		}
		
		// Event-Handling
		// ***************
		protected	virtual	void	onValueSet(object sender, EventArgsInt e )
		{
			if (valueSet != null)
			{
				valueSet(sender, e );
			}
		}
		
		
		// -------- IViewGeneration Implementation ---------------
		protected override void setNewValue(object sender, GenArgsInt e)
		{
			// Only Value is copied into new EventArgsInt, so handlers never receive the GenArgsInt
			// object.
			onValueSet(sender, new EventArgsInt(e.Value));
		}
	}
}
