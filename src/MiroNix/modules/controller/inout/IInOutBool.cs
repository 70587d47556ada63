/*
 * Bool value contract with a GUI-change event and chained registration of bool views.
 */
using System;
using MiroNix.globals.Interfaces;
using MiroNix.modules.view.inout;

namespace MiroNix.modules.controller.inout
{
	public interface IInOutBool : IValue<bool>
	{
		event EventHandler valueChangedByGui;
		
		IInOutBool addIView(IViewBool h_IViewBool);
	}
}
