/*
 * Maps an integer period from 1 to 50000 onto a logarithmic scale from 0 to 100000 and back. The
 * constructor computes c1 and c2 once, and both directions use them. Adding 200 to the period
 * before taking the logarithm keeps the shortest periods from filling much of the scale.
 */
using System;
using MiroNix.modules.controller;
using MiroNix.modules.controller.inout;
using MiroNix.globals;
using MiroNix.globals.Events;

namespace FxCom.modules.controller.Composition
{
    class MergePeriodeLog : InOutConMergeIntInt
    {
        #region Vars

        private double c1;
        private double c2;

        public const int LogMin = 0;
        public const int LogMax = 100000;
        public const int PeriodeMin = 1;
        public const int PeriodeMax = 50000;
        private const int PeriodeOffset = 200;

        private int i_LastPrim;
        private int i_LastSec;

        #endregion

        #region Construction

        public MergePeriodeLog()
            : base(false, false)
        {
            // c1 is the log10 span of the offset period range spread over 100000 scale steps.
            c1 = 1E-5 * Math.Log10((double)PeriodeMaxOffset / PeriodeMinOffset);
            // The power term is 10^0 = 1, so c2 = 1/201, which places period 1 at scale 0.
            c2 = 1.0 / PeriodeMinOffset * Math.Pow(10,c1 * 0);
        }

        private int PeriodeMinOffset
        {
            get
            {
                return PeriodeMin + PeriodeOffset;
            }
        }

        private int PeriodeMaxOffset
        {
            get
            {
                return PeriodeMax + PeriodeOffset;
            }
        }

        #endregion

        #region Translate

        protected override void prim2sec(EventArgsInt EPrim, out EventArgsInt ESec)
        {
            // Scale = log10((period + 200) / 201) / c1, e.g. period 1 gives 0 and period 50000
            // gives log10(50200/201) / c1 = 100000; no clamping happens in this direction.
            ESec = new EventArgsInt((int)Math.Round(Math.Log10((EPrim.Value + PeriodeOffset) * c2)/c1));
            i_LastPrim = EPrim.Value;
            i_LastSec = ESec.Value;
        }

        protected override void sec2prim(EventArgsInt ESec, out EventArgsInt EPrim)
        {
            // Scale values at or beyond the ends are clamped to the period limits; inside them the
            // period is 201 * 10^(c1 * scale) - 200, rounded to nearest.
            if (ESec.Value >= LogMax)
                EPrim = new EventArgsInt(PeriodeMax);
            else if (ESec.Value <= LogMin)
                EPrim = new EventArgsInt(PeriodeMin);
            else
                EPrim = new EventArgsInt((int)Math.Round((1.0 / c2 * Math.Pow(10,c1 * ESec.Value)) - PeriodeOffset));
        }


        #endregion
    }
}
