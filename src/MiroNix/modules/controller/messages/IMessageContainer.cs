/*
 * Message container contract whose setters, send, show and enable return the container so calls
 * chain; delete takes an id and returns nothing.
 */
using System.Windows.Forms;
using MiroNix.modules.model.messages;
using MiroNix.modules.view.messages;

namespace MiroNix.modules.controller.messages
{
	public interface IMessageContainer
	{
		IMessageContainer    setMessagesView( IMessagesView h_IView );
		IMessageContainer    setClearOnClose( bool b_ClearOnClose );
		IMessageContainer    send( string Message, string Id );
		IMessageContainer    show();
		IMessageContainer    enable( bool b_Enable );
		void delete( string Id );
	}
}
