/*
 * Message display contracts: a file path source, a message item with id and delete-old flag, and a
 * view taking item lists per signal id, with freeze, output and close events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MiroNix.modules.view.inout;

namespace MiroNix.modules.view.messages
{
	public interface IFilePathSource
	{
		string getFilePath();
	}
	
	public interface IMessageItem
	{
		string Message
		{ get; }
		string Id
		{ get; }
		bool DeleteOld
		{ get; }
	}
	
	public interface IMessagesView
	{
		void addMessageItem( int SignalId, IList<IMessageItem> h_IMessageItems );
		void showMessageBox( object sender, EventArgs e );
		event Action<bool> h_freezeOutput;
		event Action<int> h_setNewOutput;
		event EventHandler h_closed;
	}
}
