/*
 * Selection contract over a key-to-label dictionary: items are set with an initial key, the key is
 * settable, its label readable, views chained.
 */
using System;
using System.Collections.Generic;
using MiroNix.globals.Interfaces;
using MiroNix.modules.view.inout;

namespace MiroNix.modules.controller.inout
{
	public interface IInOutDict
	{
		void setItems(IDictionary<object, string> h_Items, object InitKey);
		object Key
		{ get; set; }
		string Value
		{ get; }
		
		event EventHandler valueChangedByGui;
		
		IInOutDict addIView(IViewDict h_IView);
	}
}
