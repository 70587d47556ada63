/*
 * Menu item view contract with a click event and a handler-shaped enable method.
 */
using System;
using MiroNix.globals.Events;

namespace MiroNix.modules.view.menu
{
	public interface IViewMenuItem
	{
		event EventHandler clicked;
		
		void enable( object sender, EventArgsBool e );
	}
}
