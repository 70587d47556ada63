/*
 * Creates the model-side value holders and pushers behind their interfaces, so controller and view
 * code never refer to the internal model classes. Each method constructs one object and returns it
 * without further setup.
 */
using System;
using System.Collections.Generic;

using MiroNix.modules.controller.inout;
using MiroNix.modules.model.inout;
using MiroNix.modules.view.inout;

namespace MiroNix.modules.controller.inout
{
    public class InOutFactory
    {
        public static IInOutString newIInOutString(String InitVal)
        {
            return new InOutString(InitVal);
        }

        public static IInOutBool newIInOutBool(Boolean InitVal)
        {
            return new InOutBool(InitVal);
        }

        public static IInOutInt newIInOutInt(Int32 InitVal, Int32 MinValue, Int32 MaxValue)
        {
            return new InOutInt(InitVal, MinValue, MaxValue);
        }

        public static IInOutDouble newIInOutDouble(Double InitVal, Double MinValue, Double MaxValue)
        {
            // InOutDouble throws if MinValue is greater than MaxValue; equal bounds are accepted
            // and pin every set value to that single number.
            return new InOutDouble(InitVal, MinValue, MaxValue);
        }

        public static IInOutIntPusher newIInOutIntPusher(IInOutInt h_IO)
        {
            return new InOutIntPusher(h_IO);
        }

        public static IInOutBoolPusher newIInOutBoolPusher(IInOutBool h_IO)
        {
            return new InOutBoolPusher(h_IO);
        }

        public static IInOutDict newIInOutDict(IDictionary<Object, String> h_InitItems, Object h_InitKey)
        {
            return new InOutDict(h_InitItems, h_InitKey);
        }
    }
}
