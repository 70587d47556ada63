using System;
using System.Linq;
using System.Windows.Forms;
using FxCom.modules.view.ProtocolFx;
using MwxCom;
using Xunit;

namespace FxCom.Tests
{
    /// <summary>
    /// Trim minimal brightness and firmware update, used from the window.
    /// </summary>
    public class TrimAndUpdateTests
    {
        /// <summary>
        /// Waits for the first visible open form of type T and returns it.
        /// </summary>
        private static T OpenForm<T>() where T : Form
        {
            T form = null;
            Assert.True(RunningProgram.WaitFor(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null),
                typeof(T).Name + " did not open");
            return form;
        }

        /// <summary>
        /// The main window is hidden or disabled while a tool form or update box is open, so it
        /// must be both visible and enabled again.
        /// </summary>
        private static void AssertMainWindowBack(RunningProgram program)
        {
            Assert.True(RunningProgram.WaitFor(() => program.Get(() => program.Form.Visible && program.Form.Enabled)),
                "the main window is not usable");
        }

        [Fact]
        public void TrimSetsTheCurrentSavesAndCancels()
        {
            using (var device = new LightSourceStandIn("F5000MED v1.00"))
            using (var program = RunningProgram.Connected("F5000MED v1.00"))
            {
                Assert.True(RunningProgram.WaitFor(() => program.Get(() => program.Menu("Tools", "Trim minimal brightness").Enabled)));
                program.Click("Tools", "Trim minimal brightness");
                FormTrimMinCurrent trim = OpenForm<FormTrimMinCurrent>();
                // Opening the trim form sends these three commands, and the box then shows the
                // device's value.
                device.WaitFor("> L1");
                device.WaitFor("> B1");
                device.WaitFor("> PWR1");
                program.WaitForText(() => trim.txtMinCurrent, "0.099");

                // Typing 0.500 makes the device receive ICAL3917, and the box then shows the value
                // read back, 0.501, not the typed text.
                RunningProgram.Type(trim.txtMinCurrent, "0.500");
                device.WaitFor("> ICAL3917");
                program.WaitForText(() => trim.txtMinCurrent, "0.501");

                program.Press(() => trim.btnMinCurrentSave);
                device.WaitFor("> ICALSAV1");
                device.WaitFor("panel lock: 1 -> 0");
                AssertMainWindowBack(program);
                Assert.False(program.Get(() => trim.Visible));

                program.Click("Tools", "Trim minimal brightness");
                trim = OpenForm<FormTrimMinCurrent>();
                // A second "> L1" shows that the reopened form has started, so the slide is not
                // lost to its setup.
                Assert.True(RunningProgram.WaitFor(() => device.Count("> L1") == 2));
                // The track bar is inverted: its thumb stands at Maximum - value + Minimum.
                RunningProgram.Slide(trim.trkMinCurrent, 4012 - 3950 + 3816);
                device.WaitFor("> ICAL3950");
                program.Press(() => trim.btnMinCurrentCancel);
                // At least two, because the first ICAL3917 came from typing earlier. Cancel must
                // send the saved value again without saving.
                Assert.True(RunningProgram.WaitFor(() => device.Count("> ICAL3917") >= 2), "cancel did not send back the saved value");
                Assert.Equal(1, device.Count("> ICALSAV1"));
                AssertMainWindowBack(program);
            }
        }

        [Fact]
        public void FirmwareUpdateStreamsChecksProgramsAndReconnects()
        {
            using (var device = new LightSourceStandIn("F5000MED v1.00"))
            using (var program = RunningProgram.Connected("F5000MED v1.00"))
            {
                Assert.True(RunningProgram.WaitFor(() => program.Get(() => program.Menu("Tools", "Firmware Update").Enabled)));
                program.Click("Tools", "Firmware Update");
                FirmwareUpdateMsgBox box = OpenForm<FirmwareUpdateMsgBox>();
                // The confirmation names the connected firmware and the target.
                Assert.True(RunningProgram.WaitFor(() => Text(box) == "Update firmware \"F5000MED v1.00\" to \"F5000MED v1.01\"?"));
                Press(box, "OK");

                device.WaitFor("> BTLOADER1");
                device.WaitFor("> DATA277");
                device.WaitFor("update stream ended: 4096 bytes, \"F5000MED v1.01\"");
                // Thirty seconds allows for the whole stream and the check. The message shows the
                // last status on failure.
                Assert.True(RunningProgram.WaitFor(() => Text(box).EndsWith("FINISHED! Click OK to exit Bootloader."), 30000), Text(box));
                Assert.True(device.Lines.Contains("> CHECK1") && device.Lines.Contains("> UPDATE1") && device.Lines.Contains("> BTLOADER0"));
                Press(box, "OK");

                AssertMainWindowBack(program);
                // After the reconnect the device reports the new version, which is not offered an
                // update, so the menu item turns off.
                program.WaitForText(() => program.Form.txtDevice, "F5000MED v1.01");
                Assert.True(RunningProgram.WaitFor(() => !program.Get(() => program.Menu("Tools", "Firmware Update").Enabled)));
            }
        }

        [Fact]
        public void ADeviceInItsBootloaderIsOfferedTheTargetAndCancelSendsNothing()
        {
            using (var device = new LightSourceStandIn("BL F5000MED v1.10"))
            using (var program = RunningProgram.Connected("BL F5000MED v1.10"))
            {
                Assert.True(RunningProgram.WaitFor(() => program.Get(() => program.Menu("Tools", "Firmware Update").Enabled)));
                program.Click("Tools", "Firmware Update");
                FirmwareUpdateMsgBox box = OpenForm<FirmwareUpdateMsgBox>();
                // A device in its bootloader has no current version to name, so only the target is
                // shown.
                Assert.True(RunningProgram.WaitFor(() => Text(box) == "Update firmware to \"F5000MED v1.01\"?"));
                Press(box, "Cancel");
                AssertMainWindowBack(program);
                Assert.False(program.Get(() => box.Visible));
                // Cancel must send nothing to the device.
                Assert.Empty(device.Lines.Where(l => l.StartsWith("> BTLOADER") || l.StartsWith("> DATA")));
            }
        }

        [Fact]
        public void AFailedCheckShowsItsErrorAndWaitsForOk()
        {
            using (var device = new LightSourceStandIn("F5000MED v1.00", "--fail-check"))
            using (var program = RunningProgram.Connected("F5000MED v1.00"))
            {
                Assert.True(RunningProgram.WaitFor(() => program.Get(() => program.Menu("Tools", "Firmware Update").Enabled)));
                program.Click("Tools", "Firmware Update");
                FirmwareUpdateMsgBox box = OpenForm<FirmwareUpdateMsgBox>();
                Press(box, "OK");
                Assert.True(RunningProgram.WaitFor(() => Text(box) == "Data-check failure - ERROR:07", 30000), Text(box));
                // The main window stays hidden until the error is acknowledged.
                Assert.False(program.Get(() => program.Form.Visible));
                Press(box, "OK");
                AssertMainWindowBack(program);
                // A failed check must never lead to an UPDATE1 command.
                Assert.Equal(0, device.Count("> UPDATE1"));
            }
        }

        private static string Text(FirmwareUpdateMsgBox box)
        {
            // Reads the status label on the box's own thread.
            return (string)box.Invoke(new Func<string>(() => box.Controls["lblStatus"].Text));
        }

        private static void Press(FirmwareUpdateMsgBox box, string text)
        {
            // Single requires exactly one button with that text.
            box.Invoke(new Action(() => box.Controls.OfType<Button>().Single(c => c.Text == text).PerformClick()));
        }
    }
}
