using FxCom.modules.controller.Composition;
using MiroNix.modules.controller.inout;
using Xunit;

namespace FxCom.Tests
{
    /// <summary>
    /// The conversions the strobe controls rest on, joined as Controller joins them.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void TheLogarithmicTrackBarSpansThePeriodAndMapsBack()
        {
            MergePeriodeLog merge = new MergePeriodeLog();
            IInOutInt trackBar = InOutFactory.newIInOutInt(2000, 0, 100000).addIView(merge.h_IViewSec);
            IInOutInt periode = InOutFactory.newIInOutInt(2000, 2, 50000).addIView(merge.h_IViewPrim);

            periode.Value = 50000;
            Assert.Equal(100000, trackBar.Value);
            trackBar.Value = 0;
            Assert.Equal(2, periode.Value);

            trackBar.Value = 50000;
            int middle = periode.Value;
            Assert.InRange(middle, 2976, 2977);
            periode.Value = 1;
            periode.Value = middle;
            Assert.InRange(trackBar.Value, 49990, 50010);
        }

        [Fact]
        public void FrequencyTimesPeriodIsTenThousand()
        {
            MergePeriodeFrequency merge = new MergePeriodeFrequency(false, true);
            IInOutDouble frequency = InOutFactory.newIInOutDouble(5.0, 0.2, 5000.0).addIView(merge.h_IViewSec);
            IInOutInt periode = InOutFactory.newIInOutInt(2000, 2, 50000).addIView(merge.h_IViewPrim);

            periode.Value = 50000;
            Assert.Equal(0.2, frequency.Value, 6);
            frequency.Value = 3;
            Assert.Equal(3333, periode.Value);
            frequency.Value = 9000;
            Assert.Equal(2, periode.Value);
        }
    }
}
