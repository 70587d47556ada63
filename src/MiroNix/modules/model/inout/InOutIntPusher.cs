/*
 * Fixes the generic change-tracking pusher to an Int32 in-out value and adds nothing of its own.
 */
using System;


using MiroNix.modules.controller.inout;


namespace MiroNix.modules.model.inout
{
    internal class InOutIntPusher : InOutPusher<IInOutInt, Int32>, IInOutIntPusher
    {
        public InOutIntPusher(IInOutInt h_IO)
            : base(h_IO)
        {
        }
    }
}
