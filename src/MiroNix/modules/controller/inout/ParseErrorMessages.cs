/*
 * Sends messages through Msg.send with the id prefixed, so "Speed" becomes "InOut.Speed".
 */
using MiroNix.modules.controller.messages;

namespace MiroNix.modules.controller.inout
{
	public class ParseErrorMessages
	{
		public static void	add( string Message, string Id )
		{
			Msg.send( Message, "InOut." + Id );
		}
	}
}
