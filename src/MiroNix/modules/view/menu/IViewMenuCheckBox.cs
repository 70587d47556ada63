/*
 * Menu item view contract adding a checked-change event and a handler-shaped setter for checked
 * state.
 */
using System;
using MiroNix.globals.Events;

namespace MiroNix.modules.view.menu
{
	public interface IViewMenuCheckBox : IViewMenuItem
	{
		event EventHandler<EventArgsBool> checkedChanged;
		
		void setChecked(object sender, EventArgsBool e);
	}
}
