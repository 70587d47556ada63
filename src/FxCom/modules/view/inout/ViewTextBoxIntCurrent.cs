/*
 * Text-box binding for an integer whose displayed value is a decreasing linear function of the raw
 * value. preSetConvert maps raw values to display values, and postParseConvert maps typed input
 * back.
 */
using System;
using MiroNix.modules.view.inout;
using System.Windows.Forms;

namespace FxCom.modules.view.inout
{
    public class ViewTextBoxIntCurrent : ViewTextBoxInt
    {
        public ViewTextBoxIntCurrent(TextBox h_Txt)
            : base(h_Txt,3)
        {

        }

        /// <summary>
        /// Raw 0 gives about 21.19 before the 10^i_DecimalCount scaling, and each raw step lowers
        /// it by about 0.00528.
        /// </summary>
        protected override double preSetConvert(int value)
        {
            return (((-12442104583533.0 * value)/2222080000000000.0 + 22.463321421258986) * Math.Pow(10,i_DecimalCount) / 1.06);
        }

        protected override double postParseConvert(double value)
        {
            return (-(178.5935799752801 * value * 1.06 - 4011.8049907580394) * Math.Pow(10, -i_DecimalCount));
        }
    }
}
