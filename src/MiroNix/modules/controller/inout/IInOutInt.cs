/*
 * Int value contract with a GUI-change event and chained registration of int views.
 */
using System;
using MiroNix.globals.Interfaces;
using MiroNix.modules.view.inout;

namespace MiroNix.modules.controller.inout
{
	public interface IInOutInt : IValue<int>
	{
		event EventHandler valueChangedByGui;
		
		IInOutInt addIView(IViewInt h_IViewInt);
	}
}
