/*
 * Double value contract with a GUI-change event and chained registration of double views.
 */
using System;
using MiroNix.globals.Interfaces;
using MiroNix.modules.view.inout;

namespace MiroNix.modules.controller.inout
{
	public interface IInOutDouble : IValue<double>
	{
		event EventHandler valueChangedByGui;
		
		IInOutDouble addIView(IViewDouble h_IView);
	}
}
