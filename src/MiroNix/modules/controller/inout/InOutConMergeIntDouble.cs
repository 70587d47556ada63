using System;
// core
using MiroNix.globals.ExtensionMethods;
using MiroNix.globals.Events;
// model
using MiroNix.modules.model.inout;

namespace MiroNix.modules.controller.inout
{
	/// <summary>
	/// Links an int view and a double view so that a value entered on either side is converted and
	/// sent to the other side.
	/// </summary>
	public abstract class InOutConMergeIntDouble
	{
		/// <summary>
		/// The echo flags are fixed at construction; each one is passed with every value forwarded
		/// from its side.
		/// </summary>
		bool b_EchoPrim; /* Echo an incomming Value from pull, push or first Gui-input back to it's direction */
		bool b_EchoSec;  /* Echo an incomming Value from pull, push or second Gui-input back to it's direction */
		
		ViewEventInt h_ViewEventPrim;
		ViewEventDouble h_ViewEventSec;
		
		// Lifetime
		// **********
		
		public InOutConMergeIntDouble(bool EchoPrim, bool EchoSec)
		{
			// Both views are created before the handlers are attached, so each handler can always
			// reach the opposite view.
			h_ViewEventPrim = new ViewEventInt();
			h_ViewEventSec = new ViewEventDouble();
			
			h_ViewEventPrim.receivedValue += new EventHandler<EventArgsInt>(receivedGenArgsPrim);
			h_ViewEventSec.receivedValue += new EventHandler<EventArgsDouble>(receivedGenArgsSec);
			
			b_EchoPrim = EchoPrim;
			b_EchoSec = EchoSec;
		}
		
		// separate Interfaces for the two different return values
		public MiroNix.modules.view.inout.IViewInt h_IViewPrim
		{ get { return h_ViewEventPrim; } }
		public MiroNix.modules.view.inout.IViewDouble h_IViewSec
		{ get { return h_ViewEventSec; } }
		
		
		// --- Conversion ---
		protected	virtual void	prim2sec(EventArgsInt EPrim, out EventArgsDouble ESec)
		{
			// this function needs to be overwritten in most cases
			ESec = new EventArgsDouble(EPrim.Value);
		}
		/// <summary>
		/// Rounds half up by adding 0.5 and rounding down. For example, 2.5 becomes 3, 2.4 becomes
		/// 2 and -2.7 becomes -3.
		/// </summary>
		protected	virtual void	sec2prim(EventArgsDouble ESec, out EventArgsInt EPrim)
		{
			// this function needs to be overwritten in most cases
			EPrim = new EventArgsInt((int)Math.Floor(ESec.Value + 0.5));
		}
		
		
		
		// eventhandling
		private void receivedGenArgsPrim( object sender, EventArgsInt e )
		{
			// A value from the primary view is converted and pushed to the secondary view, never
			// back to its own view.
			EventArgsDouble c_ESec;
			prim2sec(e, out c_ESec );
			h_ViewEventSec.sendValue( c_ESec, b_EchoPrim );
		}
		private void receivedGenArgsSec( object sender, EventArgsDouble e )
		{
			// This is the mirror of the primary path, and it uses the echo flag of the secondary
			// side.
			EventArgsInt c_EPrim;
			sec2prim( e, out c_EPrim );
			h_ViewEventPrim.sendValue( c_EPrim, b_EchoSec );
		}
	}
}
