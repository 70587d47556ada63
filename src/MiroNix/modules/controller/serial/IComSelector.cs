/*
 * Port selection contract: an action, a port-name query returning success, a none-name and a
 * change check.
 */
using System;
namespace MiroNix.modules.controller.serial
{
	public interface IComSelector
	{
		System.Action comSelectorAction
		{ get; }
		
		bool getPortName( out string Portname );
		
		string PortNameNone
		{ get; }
		
		bool peekPortNameChanged();
	}
}
