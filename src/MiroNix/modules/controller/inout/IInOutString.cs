/*
 * String value contract with a settable value, a GUI-change event and chained view registration.
 */
using System;
using MiroNix.globals.Interfaces;
using MiroNix.modules.view.inout;

namespace MiroNix.modules.controller.inout
{
	public interface IInOutString
	{
		string Value
		{ get; set; }
		
		event EventHandler valueChangedByGui;
		
		IInOutString addIView(IViewString h_IView);
	}
}
