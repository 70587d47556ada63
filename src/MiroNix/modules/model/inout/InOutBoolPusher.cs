/*
 * Fixes the generic change-tracking pusher to a bool in-out value and adds nothing of its own.
 */
using MiroNix.modules.controller.inout;


namespace MiroNix.modules.model.inout
{
    internal class InOutBoolPusher : InOutPusher<IInOutBool, bool>, IInOutBoolPusher
    {
        public InOutBoolPusher(IInOutBool h_IO)
            : base(h_IO)
        {
        }
    }
}
