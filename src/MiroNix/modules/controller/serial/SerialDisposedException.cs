/*
 * Parameterless exception type carrying no message or data beyond the base Exception.
 */
using System;

namespace MiroNix.modules.controller.serial
{
    public class SerialDisposedException : Exception
    {
        public SerialDisposedException()
        {
        }
    }
}
