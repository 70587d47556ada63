/*
 * Converts an integer period into a double frequency as 10000 / period, and back again, so a
 * period of 10000 means frequency 1. The echo flags go unchanged to the base constructor.
 */
using MiroNix.modules.controller;
using MiroNix.modules.controller.inout;
using MiroNix.globals;
using MiroNix.globals.Events;

namespace FxCom.modules.controller.Composition
{
    class MergePeriodeFrequency : InOutConMergeIntDouble
    {
        
        public MergePeriodeFrequency(bool EchoPrim, bool EchoSec)
            : base(EchoPrim, EchoSec)
        {
        }

        protected override void prim2sec(EventArgsInt EPrim, out EventArgsDouble ESec)
        {
            // Floating-point division, so a period of 0 yields infinity rather than throwing.
            ESec = new EventArgsDouble(10000.0 / EPrim.Value,null);
            // Longer periods give smaller frequencies, so they get more decimal places, e.g.
            // period 20000 gives 0.5 with six decimals and period 5 gives 2000 with two.
            if (EPrim.Value > 10000)
                ESec.Formatter = "0.000000";
            else if (EPrim.Value > 1000)
                ESec.Formatter = "0.00000";
            else if (EPrim.Value > 100)
                ESec.Formatter = "0.0000";
            else if (EPrim.Value > 10)
                ESec.Formatter = "0.000";
            else
                ESec.Formatter = "0.00";
        }

        protected override void sec2prim(EventArgsDouble ESec, out EventArgsInt EPrim)
        {

            // Adding 0.5 before truncating rounds to nearest for positive values, e.g. frequency 3
            // gives 3333.83, which becomes 3333.
            EPrim = new EventArgsInt((int)(1.0 / ESec.Value * 10000 + 0.5));
        }
    }
}
