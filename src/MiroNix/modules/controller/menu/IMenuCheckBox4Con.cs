/*
 * Controller-side menu item contract adding an event that carries the new checked state.
 */
using System;
using MiroNix.globals.Events;
using MiroNix.modules.view.menu;

namespace MiroNix.modules.controller.menu
{
	public interface IMenuCheckBox4Con : IMenuItem4Con
	{
		event EventHandler<EventArgsBool> checkedChanged;
	}
}
