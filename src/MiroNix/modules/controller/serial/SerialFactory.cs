/*
 * Creates COM-port selectors and serial ports. Each selector gets a timed thread from
 * ThreadManager that runs its comSelectorAction. Port creation catches any exception, reports it
 * through Msg under the id "<full type name>.OpenError" and returns null, so callers must check
 * for null.
 */
using System;

using MiroNix.modules.controller.inout;
using MiroNix.modules.controller.messages;
using MiroNix.modules.controller.threadmanager;
using MiroNix.modules.model.serial;

namespace MiroNix.modules.controller.serial
{
    public class SerialFactory
    {
        public static IComSelector newComselector(IInOutDict h_IInOutComSelector)
        {
            ComSelector h_ComSelector = new ComSelector(h_IInOutComSelector);
            ThreadManager.newTimedThread(h_ComSelector.comSelectorAction, 0, 124);
            return h_ComSelector;
        }

        public static IComSelector newComselector(IInOutDict h_IInOutComSelector, String StorePath)
        {
            ComSelectorStored h_ComSelector = new ComSelectorStored(h_IInOutComSelector, StorePath);
            ThreadManager.newTimedThread(h_ComSelector.comSelectorAction, 0, 124);
            return h_ComSelector;
        }

        public static ISerial newSerial(String h_Portname)
        {
            try
            {
                return new Serial(h_Portname, false);
            }
            catch (Exception ex)
            {
                Msg.send("Serial Open Error:" + Environment.NewLine + ex.ToString(), typeof(SerialFactory).ToString() + ".OpenError");
                return null;
            }
        }
        /// <summary>
        /// Differs from newSerial only in passing true as the Serial constructor's second argument;
        /// errors are reported under the same message id.
        /// </summary>
        public static ISerial newSerialExEnabled(String h_Portname)
        {
            try
            {
                return new Serial(h_Portname, true);
            }
            catch (Exception ex)
            {
                Msg.send("Serial Open Error:" + Environment.NewLine + ex.ToString(), typeof(SerialFactory).ToString() + ".OpenError");
                return null;
            }
        }
    }
}
