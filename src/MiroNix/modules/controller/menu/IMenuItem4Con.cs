/*
 * Controller-side menu item contract with a label, a children-only flag, click and enable events
 * plus methods that raise or set them, and a child list grown by chained adds.
 */
using System;
using System.Collections.Generic;
using MiroNix.globals.Events;
using MiroNix.modules.view.menu;

namespace MiroNix.modules.controller.menu
{
	public interface IMenuItem4Con
	{
		string Label
		{ get; }
		
		bool ShowChildsOnly
		{ get; set; }
		
		event EventHandler clicked;
		
		bool Enable
		{ get; }
		
		event EventHandler<EventArgsBool> enableChanged;
		
		
		void fireClicked(object sender, EventArgs e);
		IMenuItem4Con addConMenuItem(params IMenuItem4Con[] h_IConMenuItem);
		IMenuItem4Con setEnable(object sender, EventArgsBool e);
		
		
		IList<IMenuItem4Con> ConMenuItems
		{ get; }
	}
}
