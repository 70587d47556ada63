/*
 * Checks the conversion and matching rules directly, without opening the window. Pairs of bounded
 * values are linked through a merge object's two views and must follow each other both ways. The
 * update menu item must be enabled only for the listed identifications. BasE91 must give the same
 * bytes whether it is fed in chunks or all at once, and must decode them back.
 */
using System;
using System.Linq;
using System.Text;
using FxCom.modules.controller.Composition;
using FxCom.modules.controller.ProtocolFx;
using MiroNix.modules.controller.basE91;
using MiroNix.modules.controller.inout;
using MiroNix.modules.controller.menu;
using Xunit;

namespace FxCom.Tests
{
    /// <summary>
    /// The rules the jobs rest on: the strobe conversions, joined as Controller joins them, the
    /// update packs' matching and the update stream's encoding.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void TheLogarithmicTrackBarSpansThePeriodAndMapsBack()
        {
            // The track bar is wired to the secondary view and the period to the primary one, so
            // writing either value moves the other.
            MergePeriodeLog merge = new MergePeriodeLog();
            IInOutInt trackBar = InOutFactory.newIInOutInt(2000, 0, 100000).addIView(merge.h_IViewSec);
            IInOutInt periode = InOutFactory.newIInOutInt(2000, 2, 50000).addIView(merge.h_IViewPrim);

            // The ends of the ranges map onto each other: a period of 50000 gives a thumb of
            // 100000, and a thumb of 0 gives a period of 2.
            periode.Value = 50000;
            Assert.Equal(100000, trackBar.Value);
            trackBar.Value = 0;
            Assert.Equal(2, periode.Value);

            trackBar.Value = 50000;
            int middle = periode.Value;
            Assert.InRange(middle, 2976, 2977);
            // The period is moved away first, so that writing middle back is a real change. The
            // thumb must then land within 10 of 50000, which shows the mapping round-trips up to
            // rounding.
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

            // 10000 / 50000 gives 0.2 Hz. 10000 / 3 is 3333.33, which is stored as 3333. 10000 /
            // 9000 is about 1.1, and the period ends at its lower bound of 2.
            periode.Value = 50000;
            Assert.Equal(0.2, frequency.Value, 6);
            frequency.Value = 3;
            Assert.Equal(3333, periode.Value);
            frequency.Value = 9000;
            Assert.Equal(2, periode.Value);
        }
    
        /// <summary>
        /// An identification is offered only on an exact match, so a trailing space, a newer
        /// version or "-" is refused.
        /// </summary>
        [Theory]
        [InlineData("F5000MED v1.00", true)]
        [InlineData("F5000MED v0.18", true)]
        [InlineData("BL F5000MED v1.11", true)]
        [InlineData("F5100IND v1.01", true)]
        [InlineData("BL F5100IND v1.00", true)]
        [InlineData("F5000MED v1.01", false)]
        [InlineData("BL F5000MED v1.07", false)]
        [InlineData("F5000MED v1.00 ", false)]
        [InlineData("-", false)]
        public void AnUpdateIsOfferedForTheIdentificationsAPackReplaces(string identification, bool offered)
        {
            // Only getMenuItem and setTypeVersion are used here, so the constructor is given
            // nulls.
            var update = new FxConnection.FirmwareUpdate(null, null);
            // The item is fetched before the identification is set, so the test sees that the
            // existing item is updated in place.
            IMenuItem4Con item = update.getMenuItem();
            update.setTypeVersion(identification);
            Assert.Equal(offered, item.Enable);
        }

        [Fact]
        public void BasE91EncodesAStreamFedInChunksAndDecodesItBack()
        {
            byte[] data = Enumerable.Range(0, 1000).Select(i => (byte)(i * 37 + i / 7)).ToArray();
            BasE91 encoder = new BasE91();
            byte[] encoded = new byte[2000];
            int length = 0;
            // 127-byte chunks split 1000 bytes into seven full chunks and a last one of 111 bytes.
            // The encoder has to carry leftover bits from one call to the next.
            for (int offset = 0; offset < data.Length; offset += 127)
                length += encoder.encode(data, offset, Math.Min(127, data.Length - offset), encoded, length);
            // encEnd writes out the bits still held after the last chunk.
            length += encoder.encEnd(encoded, length);

            BasE91 whole = new BasE91();
            byte[] once = new byte[2000];
            int onceLength = whole.encode(data, 0, data.Length, once, 0);
            onceLength += whole.encEnd(once, onceLength);
            // Chunked output must match one-shot output byte for byte.
            Assert.Equal(once.Take(onceLength), encoded.Take(length));

            sbyte[] decoded = new sbyte[1000];
            int count = 0;
            BasE91 decoder = new BasE91();
            // decode takes sbyte, so the encoded bytes are reinterpreted.
            sbyte[] input = encoded.Take(length).Select(b => (sbyte)b).ToArray();
            // Fifty-byte chunks cut through encoded groups. This checks that the decoder's state
            // carries across calls and that decEnd returns the final bytes.
            for (int offset = 0; offset < input.Length; offset += 50)
            {
                sbyte[] chunk = input.Skip(offset).Take(50).ToArray();
                sbyte[] output = new sbyte[100];
                int n = decoder.decode(chunk, chunk.Length, output);
                Array.Copy(output, 0, decoded, count, n);
                count += n;
            }
            sbyte[] tail = new sbyte[2];
            int last = decoder.decEnd(tail);
            Array.Copy(tail, 0, decoded, count, last);
            Assert.Equal(data, decoded.Take(count + last).Select(b => (byte)b));

            BasE91 hello = new BasE91();
            byte[] text = new byte[32];
            int textLength = hello.encode(Encoding.ASCII.GetBytes("test"), 0, 4, text, 0);
            textLength += hello.encEnd(text, textLength);
            // A fixed, known output for "test" ties the encoding to a specific alphabet, not only
            // to round-tripping.
            Assert.Equal("fPNKd", Encoding.ASCII.GetString(text, 0, textLength));
        }
    }
}
