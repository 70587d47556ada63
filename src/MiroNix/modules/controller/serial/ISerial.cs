/*
 * Disposable serial link contract: byte writes and reads returning success flags, optional read
 * timeouts, framing with a message container, and buffer, timeout and rate control.
 */
using System;
using MiroNix.modules.controller.messages;

namespace MiroNix.modules.controller.serial
{
	public interface ISerial : IDisposable
	{
		void	reportData( IMessageContainer h_MessageContainer );
		
		bool writeBytes( byte[] ByteData, int Count );
		bool readBytes( byte[] Buffer, int StartIndex, int Count );
		bool readBytes( byte[] Buffer, int StartIndex, int Count, int i_TimeOut );
		/// <summary>
		/// Count is passed by ref, so an implementation can change it before returning.
		/// </summary>
		bool readBytesTillTimeout( byte[] Buffer, int StartIndex, ref int Count, int i_TimeOut );
		
		bool Valid
		{ get; }
		
		void startFrame( IMessageContainer FrameMessageContainer );
		void stopFrame();
		
		void discardInBuffer();
		
		int getBytesToWrite();
		
		void setReadTimeOut(int milliSeconds);
		
		void setBoudRate(int boudRate);
	}
}
