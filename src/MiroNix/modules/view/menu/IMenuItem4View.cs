using System;
using System.Collections.Generic;
using MiroNix.globals.Events;

namespace MiroNix.modules.view.menu
{
	public interface IMenuItem4View
	{
		string Label
		{ get; }
		
		bool ShowChildsOnly
		{ get; }
		
		/// <summary>
		/// Returns itself so views can be chained.
		/// </summary>
		IMenuItem4View addView( IViewMenuItem h_Item );
		
		// gibt die zugehörigen views zu einem Item zurück (für den strukturierten Viewaufbau)
		IList<IMenuItem4View> ViewMenuItems
		{ get; }
		
		// gibt den Typ des verknüpften views zurück
		Type ViewType
		{ get; }
	}
}
