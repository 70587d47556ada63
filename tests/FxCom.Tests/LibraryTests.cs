/*
 * Checks MiroNix library behaviour directly, with no program running. It covers how merges map
 * values between two linked int values and between an int and a double, and that a null key clears
 * a dictionary selection. It also covers that a busy thread works off every queued item, 0
 * included, in order, and that a folder import keeps the readable files while throwing for the bad
 * ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiroNix.modules.controller.inout;
using MiroNix.modules.controller.threadmanager;
using MiroNix.modules.controller.XmlImpEx;
using MiroNix.modules.model.serial;
using Xunit;

namespace FxCom.Tests
{
    /// <summary>
    /// The MiroNix rules that the program's bindings, threads and imports rest on.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// Both constructor flags are false, the default case the test below names.
        /// </summary>
        private sealed class PlainMerge : InOutConMergeIntInt
        {
            public PlainMerge() : base(false, false) { }
        }

        private sealed class PlainDoubleMerge : InOutConMergeIntDouble
        {
            public PlainDoubleMerge() : base(false, false) { }
        }

        [Fact]
        public void TheDefaultMergesMapANegativeValueBackToTheNearestInt()
        {
            PlainMerge merge = new PlainMerge();
            IInOutInt prim = InOutFactory.newIInOutInt(0, -100, 100).addIView(merge.h_IViewPrim);
            IInOutInt sec = InOutFactory.newIInOutInt(0, -100, 100).addIView(merge.h_IViewSec);
            // Setting the secondary to -3 must reach the primary unchanged through the merge's two
            // views.
            sec.Value = -3;
            Assert.Equal(-3, prim.Value);

            PlainDoubleMerge doubleMerge = new PlainDoubleMerge();
            IInOutInt doublePrim = InOutFactory.newIInOutInt(0, -100, 100).addIView(doubleMerge.h_IViewPrim);
            IInOutDouble doubleSec = InOutFactory.newIInOutDouble(0, -100, 100).addIView(doubleMerge.h_IViewSec);
            // -2.7 must come back as -3, the nearest int, not -2 as dropping the fraction would
            // give.
            doubleSec.Value = -2.7;
            Assert.Equal(-3, doublePrim.Value);
        }

        [Fact]
        public void ANullKeyClearsTheSelection()
        {
            // The dictionary has one entry, "a" shown as "A", and starts with it selected; setting
            // Key to null must leave both Key and Value null.
            IInOutDict port = InOutFactory.newIInOutDict(new Dictionary<object, string> { { "a", "A" } }, "a");
            port.Key = null;
            Assert.Null(port.Key);
            Assert.Null(port.Value);
        }

        [Fact]
        public void ABusyThreadOfValuesWorksOffItsQueueDefaultIncluded()
        {
            List<int> done = new List<int>();
            // The second lambda hands the queued items back unchanged. Each processed item is
            // added under a lock, because the worker thread and the test both touch done.
            using (IBusyThread<int> thread = ThreadManager.newBusyThread<int>(i => { lock (done) done.Add(i); }, items => items))
            {
                thread.Enqueue(0);
                thread.Enqueue(7);
                Assert.True(RunningProgram.WaitFor(() => { lock (done) return done.Count == 2; }));
            }
            // This runs after the thread is disposed, and the order must be 0 then 7: the default
            // value 0 is processed and not skipped.
            Assert.Equal(new[] { 0, 7 }, done);
        }

        private sealed class ConfigFolder : BaseUpdateContainer<SerialConfig>
        {
            public ConfigFolder(string path) : base(path) { Path = path; }
        }

        [Fact]
        public void AFolderImportKeepsTheGoodFilesAndReportsTheBadOnes()
        {
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "import-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // One file in the folder is valid and one is not. The import must throw
                // SapImpExpExContainer, yet still hold exactly the one good config, whose PORTNAME
                // is COM3.
                File.WriteAllText(System.IO.Path.Combine(dir, "good.xml"), "<SERIAL_CONFIG><PORTNAME>COM3</PORTNAME></SERIAL_CONFIG>");
                File.WriteAllText(System.IO.Path.Combine(dir, "bad.xml"), "not xml");
                ConfigFolder folder = new ConfigFolder(dir);
                Assert.Throws<SapImpExpExContainer>(() => folder.startImport());
                Assert.Equal("COM3", Assert.Single(folder.Items).PORTNAME);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
