/*
 * Event argument classes that each carry one settable value of type bool, int or double; the
 * double one also holds an optional format string, null when omitted.
 */
using System;

namespace MiroNix.globals.Events
{
	public class EventArgsBool : EventArgs
	{
		public EventArgsBool( bool Value )
		{
			this.Value = Value;
		}
		
		public bool Value
		{ get; set; }
	}
	
	public class EventArgsInt : EventArgs
	{
		public EventArgsInt( int Value )
		{
			this.Value = Value;
		}
		
		public int Value
		{ get; set; }
	}
	
	public class EventArgsDouble : EventArgs
	{
		public EventArgsDouble( double Value, string Formatter = null )
		{
			this.Value = Value;
			this.Formatter = Formatter;
		}
		
		public double Value
		{ get; set; }

		public string Formatter
		{ get; set; }
	}
}
