using System;
// core
using MiroNix.globals.ExtensionMethods;
using MiroNix.globals.Events;
// model
using MiroNix.modules.model.inout;

namespace MiroNix.modules.controller.inout
{
	/// <summary>
	/// Same linking as the int/double variant, but both sides hold ints. Override the conversions
	/// to give them meaning.
	/// </summary>
	public abstract class InOutConMergeIntInt
	{
		bool b_EchoPrim; /* Echo an incomming Value from pull, push or first Gui-input back to it's direction */
		bool b_EchoSec;  /* Echo an incomming Value from pull, push or second Gui-input back to it's direction */
		
		ViewEventInt h_ViewEventPrim;
		ViewEventInt h_ViewEventSec;
		
		// Lifetime
		// **********
		
		public InOutConMergeIntInt(bool EchoPrim, bool EchoSec)
		{
			h_ViewEventPrim = new ViewEventInt();
			h_ViewEventSec = new ViewEventInt();
			
			h_ViewEventPrim.receivedValue += new EventHandler<EventArgsInt>(receivedGenArgsPrim);
			h_ViewEventSec.receivedValue += new EventHandler<EventArgsInt>(receivedGenArgsSec);
			
			b_EchoPrim = EchoPrim;
			b_EchoSec = EchoSec;
		}
		
		// separate Interfaces for the two different return values
		public MiroNix.modules.view.inout.IViewInt h_IViewPrim
		{ get { return h_ViewEventPrim; } }
		public MiroNix.modules.view.inout.IViewInt h_IViewSec
		{ get { return h_ViewEventSec; } }
		
		
		// --- Conversion ---
		protected	virtual void	prim2sec(EventArgsInt EPrim, out EventArgsInt ESec)
		{
			// this function needs to be overwritten in most cases
			ESec = new EventArgsInt(EPrim.Value);
		}
		/// <summary>
		/// The default is an identity mapping.
		/// </summary>
		protected	virtual void	sec2prim(EventArgsInt ESec, out EventArgsInt EPrim)
		{
			// this function needs to be overwritten in most cases
			EPrim = new EventArgsInt(ESec.Value);
		}
		
		
		
		// eventhandling
		private void receivedGenArgsPrim( object sender, EventArgsInt e )
		{
			// A value from the primary view goes only to the secondary view, tagged with the
			// primary echo flag.
			EventArgsInt c_ESec;
			prim2sec(e, out c_ESec );
			h_ViewEventSec.sendValue( c_ESec, b_EchoPrim );
		}
		private void receivedGenArgsSec( object sender, EventArgsInt e )
		{
			// A value from the secondary view goes only to the primary view, tagged with the
			// secondary echo flag.
			EventArgsInt c_EPrim;
			sec2prim( e, out c_EPrim );
			h_ViewEventPrim.sendValue( c_EPrim, b_EchoSec );
		}
	}
}
