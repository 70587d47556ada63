/*
 * Wraps a serial port opened at 9600 baud, 8 data bits, no parity and one stop bit, with 299 ms
 * timeouts. Every chunk written or read is logged to a long-lived data container, and also to a
 * frame container between startFrame and stopFrame. Any port error disposes the object and reports
 * the exception through Msg. Valid is then false, and the write and read methods return it. With
 * the constructor flag set, disposing also throws SerialDisposedException. reportData writes the
 * long-lived log into a message container.
 */
using System;
using System.IO.Ports;


using MiroNix.modules.controller.messages;
using MiroNix.modules.controller.serial;


namespace MiroNix.modules.model.serial
{
    internal class Serial : ISerial, IDisposable
    {
        /// <summary>
        /// Both timeouts are in milliseconds. The read default is also used when setReadTimeOut
        /// gets 0 and after each timed read.
        /// </summary>
        public const int READ_TIMEOUT_DEFAULT = 299;
        public const int WRITE_TIMEOUT_DEFAULT = 299;

        private IMessageContainer h_FrameMessageContainer;
        private SerialDataContainer h_FrameDataContainer;
        private SerialDataContainer h_DisposeDataContainer;
        private bool b_EnableSerialDisposedException;
        private bool b_Valid;
        private SerialPort h_SerialPort;


        public Serial(string    h_Portname,
                      bool      EnableSerialDisposedException = false)
        {
            this.b_EnableSerialDisposedException = EnableSerialDisposedException;

            h_DisposeDataContainer = new SerialDataContainer(16, Msg.Container);
            h_SerialPort = new SerialPort(h_Portname, 9600, Parity.None, 8, StopBits.One);

            h_SerialPort.ReadTimeout = READ_TIMEOUT_DEFAULT;
            h_SerialPort.WriteTimeout = WRITE_TIMEOUT_DEFAULT;
            // If Open fails, the exception leaves the constructor and the object is never marked
            // valid.
            h_SerialPort.Open();
            
            b_Valid = true;
        }


        public void setBoudRate(int boudRate)
        {
            // The baud rate is assigned only when it differs from the current rate.
            if (h_SerialPort.BaudRate != boudRate)
            {
                h_SerialPort.BaudRate = boudRate;
            }
        }


        public void discardInBuffer()
        {
            try
            {
                h_SerialPort.DiscardInBuffer();
            }
            catch (Exception e)
            {
                // Dispose runs before the error message. With the exception flag set, Dispose
                // throws, so the message is never sent; the same holds in every error handler
                // here.
                Dispose();
                Msg.send("Serial DiscardInBuffer Error:" + Environment.NewLine + e.ToString(),
                            this.GetType().ToString() + ".RxError");
            }
        }


        public void setReadTimeOut(int milliSeconds)
        {
            // Zero means the default; any other value is passed to the port as is.
            if (milliSeconds == 0)
            {
                milliSeconds = READ_TIMEOUT_DEFAULT;
            }
            try
            {
                h_SerialPort.ReadTimeout = milliSeconds;
            }
            catch (Exception e)
            {
                Dispose();
                Msg.send("Serial setReadTimeOut Error:" + Environment.NewLine + e.ToString(),
                            this.GetType().ToString() + ".RxError");
            }
        }


        public int getBytesToWrite()
        {
            int i_BytesToWrite = 0;

            try
            {
                i_BytesToWrite = h_SerialPort.BytesToWrite;
            }
            catch (Exception e)
            {
                Dispose();
                Msg.send("Serial getBytesToWrite Error:" + Environment.NewLine + e.ToString(),
                            this.GetType().ToString() + ".TxError");
            }

            // Returns 0 after a failure.
            return i_BytesToWrite;
        }


        public void startFrame(IMessageContainer FrameMessageContainer)
        {
            h_FrameMessageContainer = FrameMessageContainer;
            // Frame logging runs from here until stopFrame or Dispose.
            h_FrameDataContainer = new SerialDataContainer(h_FrameMessageContainer);
        }


        /// <summary>
        /// Does nothing if no frame is running. Later writes and reads are no longer logged to the
        /// completed frame.
        /// </summary>
        public void stopFrame()
        {
            if (h_FrameMessageContainer != null)
            {
                // Clears the earlier frame messages and then sends a timestamped completion line.
                h_FrameMessageContainer.delete("Delete.Frame");
                h_FrameMessageContainer.send(DateTime.Now.ToString("ddd, dd MMM yyyy HH':'mm':'ss.fff ") +
                                            " Serial data frame completed" + Environment.NewLine,
                                            "Serial.Frame.Completed");                
                h_FrameDataContainer.Dispose();
                h_FrameDataContainer = null;
                h_FrameMessageContainer = null;
            }
        }


        public bool writeBytes(byte[] ByteData, int Count)
        {
            // Logged before the write is tried, so the bytes of a failed write still appear in the
            // log.
            h_DisposeDataContainer.newSerialData(true).add(ByteData, 0, Count);
            if (h_FrameDataContainer != null)
            {
                h_FrameDataContainer.newSerialData(true).add(ByteData, 0, Count);
            }

            try
            {
                h_SerialPort.Write(ByteData, 0, Count);
            }
            catch (Exception e)
            {
                Dispose();
                Msg.send("Serial Write Error:" + Environment.NewLine + e.ToString(),
                            this.GetType().ToString() + ".TxError");
            }

            // False after a write error; the call throws instead if the exception flag is set.
            return Valid;
        }

        
        public void reportData(IMessageContainer h_MessageContainer)
        {
            // The report is a delete, then a timestamp line, then the whole logged data as text.
            h_MessageContainer.delete("SerialReport.Delete");
            h_MessageContainer.send(DateTime.Now.ToString("ddd, dd MMM yyyy HH':'mm':'ss.fff ") +
                                             " serial port data:",
                                    "SerialReport.Date");
            h_MessageContainer.send(h_DisposeDataContainer.ToString(), "SerialReport.Data");
        }


        public bool readBytes(byte[] Buffer, int StartIndex, int Count)
        {
            // A timeout counts as an error here and disposes the port.
            return readBytes(Buffer, StartIndex, ref Count, true);
        }


        public bool readBytes(byte[] Buffer, int StartIndex, int Count, int i_TimeOut)
        {
            // The timeout holds for this call only and is then set back to the default, not to an
            // earlier setReadTimeOut value. For example, after setReadTimeOut(1000) and a timed
            // read with 50, the timeout is 299.
            h_SerialPort.ReadTimeout = i_TimeOut;
            bool b_Return = readBytes(Buffer, StartIndex, ref Count, true);
            h_SerialPort.ReadTimeout = READ_TIMEOUT_DEFAULT;
            return b_Return;
        }


        private bool readBytes(byte[] Buffer, int StartIndex, ref int Count, bool DisposeOnTimeOut)
        {
            int Bytes = 0;
            Exception e = null;

            try
            {
                // Read can return fewer bytes than asked for, so the loop continues until Count
                // bytes have arrived, logging each chunk.
                while (Count - Bytes > 0)
                {
                    int i_Bytes = 0;
                    i_Bytes = h_SerialPort.Read(Buffer, StartIndex + Bytes, Count - Bytes);
                    h_DisposeDataContainer.newSerialData(false).add(Buffer, StartIndex + Bytes, i_Bytes);
                    if (h_FrameDataContainer != null)
                    {
                        h_FrameDataContainer.newSerialData(false).add(Buffer, StartIndex + Bytes, i_Bytes);
                    }
                    Bytes += i_Bytes;
                }
            }
            catch (TimeoutException te)
            {
                // Without DisposeOnTimeOut, a timeout just ends the loop and keeps the bytes read
                // so far.
                if (DisposeOnTimeOut)
                {
                    e = te;
                }
            }
            catch (Exception e1)
            {
                e = e1;
            }
            // For example, if 10 bytes are asked for and 6 arrive before a timeout in
            // readBytesTillTimeout, Count becomes 6 and the port stays open.
            Count = Bytes;

            if (e != null)
            { 
                Dispose();
                Msg.send("Serial Read Error:" + Environment.NewLine + e.ToString(),
                         this.GetType().ToString() + ".RxError");
            }

            return Valid;
        }


        /// <summary>
        /// Reads until Count bytes arrive or the timeout expires; Count then holds the number
        /// actually read.
        /// </summary>
        public bool readBytesTillTimeout(byte[] Buffer, int StartIndex, ref int Count, int i_TimeOut)
        {
            h_SerialPort.ReadTimeout = i_TimeOut;
            bool b_Return = readBytes(Buffer, StartIndex, ref Count, false);
            h_SerialPort.ReadTimeout = READ_TIMEOUT_DEFAULT;
            return b_Return;
        }


        public bool Valid
        {
            get
            {
                return b_Valid;
            }
        }


        /// <summary>
        /// Turns true from either dispose path. Valid is cleared only on the explicit path, so
        /// after finalization Valid stays true while IsDead is true.
        /// </summary>
        public bool IsDead
        {
            get
            {
                return disposed;
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        bool disposed = false;

        /// <summary>
        /// With disposing false, as from the finalizer, no cleanup runs and only the disposed flag
        /// is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                try
                {
                    if (disposing)
                    {
                        h_DisposeDataContainer.Dispose();
                        if (h_FrameDataContainer != null)
                        {
                            // A running frame is told that the connection was disposed before its
                            // container is disposed.
                            h_FrameMessageContainer.delete("Delete.Frame.Disposed");
                            h_FrameMessageContainer.send(DateTime.Now.ToString("ddd, dd MMM yyyy HH':'mm':'ss.fff ") +
                                                        " Serial connection disposed" + Environment.NewLine,
                                                        "SerialDisposed");
                            h_FrameDataContainer.Dispose();
                        }
                        b_Valid = false;
                        try
                        {
                            // Errors from disposing the port are swallowed, so the disposal
                            // message below is still sent.
                            h_SerialPort.Dispose();
                        }
                        catch (Exception) { }
                        Msg.send(DateTime.Now.ToString("ddd, dd MMM yyyy HH':'mm':'ss.fff ") +
                                 " Serial connection disposed",
                                 "SerialDisposed");
                        if (b_EnableSerialDisposedException)
                        {
                            // Thrown after cleanup; the finally block still marks the object
                            // disposed, so a second Dispose does nothing. When thrown from
                            // Dispose(), GC.SuppressFinalize is skipped.
                            throw new SerialDisposedException();
                        }
                    }
                }
                finally
                {
                    disposed = true;
                }
            }
        }
        

        
        /// <summary>
        /// The finalizer only marks the object disposed, with no cleanup or messages.
        /// </summary>
        ~Serial()
        {
            Dispose(false);
        }
    }
}
