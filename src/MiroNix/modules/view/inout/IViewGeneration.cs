/*
 * View contract with a setter and a change event, both typed by an EventArgsGeneration subtype.
 */
using System;
using MiroNix.globals.Events;

namespace MiroNix.modules.view.inout
{
	public interface IViewGeneration<T> where T : EventArgsGeneration
	{
		void setValue(object sender, T e);
		
		event EventHandler<T> valueChanged;
	}
}
