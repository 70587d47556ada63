/*
 * Adds no members to Msg; its static members use the same shared container.
 */
using MiroNix.modules.controller.messages;

namespace MiroNix.modules.controller.serial
{
    class MsgSerial : Msg
    {
    }
}
