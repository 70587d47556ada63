/*
 * Uses the main window of a program connected to a LightSourceStandIn device and checks two
 * things: the command lines the device prints, and the state the window shows afterwards. It
 * covers brightness from the text box, the track bar and the preset buttons, including clamping to
 * 0–100 and ignoring text that is not a number. It also covers on and off, whose commands differ
 * by device, the panel lock, and the status labels with their colours. The strobe test covers
 * mode, run, strobe level, period and frequency, which convert into each other, and pulse.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MwxCom;
using Xunit;

namespace FxCom.Tests
{
    /// <summary>
    /// Brightness, LED on/off, panel lock, device status and strobe, used from the window.
    /// </summary>
    public class ControlTests
    {
        [Fact]
        public void BrightnessFromTheBoxTheTrackBarAndTheButtons()
        {
            using (var device = new LightSourceStandIn("F5000MED v1.00"))
            using (var program = RunningProgram.Connected("F5000MED v1.00"))
            {
                Form1 form = program.Form;
                // Typing 70 must send "B70" and come back as 70 in txtStateBrightness. The btn70
                // preset then turns yellow as the one that matches the value, while btn50 must
                // not.
                RunningProgram.Type(form.txtBrightness, "70");
                device.WaitFor("> B70");
                program.WaitForText(() => form.txtStateBrightness, "70");
                Assert.True(RunningProgram.WaitFor(() => program.Get(() => form.btn70.BackColor) == Color.Yellow));
                Assert.NotEqual(Color.Yellow, program.Get(() => form.btn50.BackColor));

                RunningProgram.Slide(form.trkBrightness, 35);
                device.WaitFor("> B35");
                program.WaitForText(() => form.txtStateBrightness, "35");

                // Each tuple pairs a preset button with the value it must send and show. For
                // example, btn30 leads to "> B30" from the device and "30" in txtStateBrightness.
                foreach (var button in new[] { Tuple.Create(form.btn0, 0), Tuple.Create(form.btn30, 30),
                    Tuple.Create(form.btn50, 50), Tuple.Create(form.btn100, 100) })
                {
                    program.Press(() => button.Item1);
                    device.WaitFor("> B" + button.Item2);
                    program.WaitForText(() => form.txtStateBrightness, button.Item2.ToString());
                }
            }
        }

        [Fact]
        public void ABrightnessOutOfRangeIsHeldAndTextThatIsNoNumberIsIgnored()
        {
            using (var device = new LightSourceStandIn("F5100IND v1.00"))
            using (var program = RunningProgram.Connected("F5100IND v1.00"))
            {
                Form1 form = program.Form;
                // 150 is above the range, so the value is held at 100: the device gets "B100" and
                // the box is rewritten to 100. Likewise -5 becomes "B0" and 0.
                RunningProgram.Type(form.txtBrightness, "150");
                device.WaitFor("> B100");
                program.WaitForText(() => form.txtBrightness, "100");
                RunningProgram.Type(form.txtBrightness, "-5");
                device.WaitFor("> B0");
                program.WaitForText(() => form.txtBrightness, "0");

                // Text that is no number puts the box back to the last value, 0. Sending nothing
                // keeps the count of "> B0" at the one from the -5 step, and the track bar stays
                // at 0.
                RunningProgram.Type(form.txtBrightness, "bright");
                program.WaitForText(() => form.txtBrightness, "0");
                Assert.Equal(1, device.Count("> B0"));
                Assert.Equal(0, program.Get(() => form.trkBrightness.Value));
            }
        }

        /// <summary>
        /// Each row gives an identification, the command that switches the light off, and the one
        /// that switches it on. "F5000 v2.1" and "F5100IND v1.00" use "S1" to switch off and "S0"
        /// to switch on, while "F5000MED v1.00" uses "PWR0" and "PWR1".
        /// </summary>
        [Theory]
        [InlineData("F5000 v2.1", "S1", "S0")]
        [InlineData("F5100IND v1.00", "S1", "S0")]
        [InlineData("F5000MED v1.00", "PWR0", "PWR1")]
        public void OnAndOffSwitchTheLight(string identification, string off, string on)
        {
            using (var device = new LightSourceStandIn(identification))
            using (var program = RunningProgram.Connected(identification))
            {
                Form1 form = program.Form;
                program.WaitForText(() => form.lblLampEnable, "LED On");
                program.Press(() => form.btnOff);
                device.WaitFor("> " + off);
                // The device prints its own on state changing, so this confirms the command took
                // effect and was not only received.
                device.WaitFor("on: True -> False");
                program.WaitForText(() => form.lblLampEnable, "LED Off");
                // Switching off must not clear error flags; only the step to on below does that,
                // for F5000MED.
                Assert.Equal(0, device.Count("> EF0"));

                program.Press(() => form.btnOn);
                device.WaitFor("> " + on);
                program.WaitForText(() => form.lblLampEnable, "LED On");
                // F5000MED clears its error flags when the light goes from off to on.
                if (identification.StartsWith("F5000MED"))
                    device.WaitFor("> EF0");
            }
        }

        [Fact]
        public void PanelLockLocksTheDevicesPanel()
        {
            using (var device = new LightSourceStandIn("F5000 v2.1"))
            using (var program = RunningProgram.Connected("F5000 v2.1"))
            {
                // Checking the box must send "L1" and change the device's lock from 0 to 1;
                // unchecking it must bring the lock back from 1 to 0.
                program.Do(() => program.Form.chkPanelLock.Checked = true);
                device.WaitFor("> L1");
                device.WaitFor("panel lock: 0 -> 1");
                program.Do(() => program.Form.chkPanelLock.Checked = false);
                device.WaitFor("panel lock: 1 -> 0");
            }
        }

        /// <summary>
        /// Each row gives an identification, extra options for the device process, the expected
        /// txtErrorReports text, and whether the light guide and the temperature must read as ok.
        /// When there is no error, the text "-" is expected.
        /// </summary>
        [Theory]
        [InlineData("F5000 v2.1", "--error \"Light Guide\"", "Light Guide", false, true)]
        [InlineData("F5000 v2.1", "--error Temp.", "Temp.", true, false)]
        [InlineData("F5000MED v1.00", "--ef 5", "ERROR: LED overtheated. Fan 1 stall.", true, false)]
        [InlineData("F5100IND v1.00", "--no-light-guide", "-", false, true)]
        [InlineData("F5100IND v1.00", "--ef 128", "ERROR: Hardware defect or LED not connected.", true, false)]
        public void DeviceStatusShowsErrorsLightGuideAndTemperature(string identification, string options,
            string errors, bool lightGuideOk, bool tempOk)
        {
            using (var device = new LightSourceStandIn(identification, options))
            using (var program = RunningProgram.Connected(identification))
            {
                Form1 form = program.Form;
                program.WaitForText(() => form.txtErrorReports, errors);
                program.WaitForText(() => form.lblLightGuideOk, lightGuideOk ? "Lightguide Ok" : "Insert Lightguide");
                program.WaitForText(() => form.lblTempOk, tempOk ? "Status Ok" : "Error");
                // Each label turns LightGreen when its state is ok and LightPink when it is not.
                Assert.Equal(tempOk ? Color.LightGreen : Color.LightPink, program.Get(() => form.lblTempOk.BackColor));
                Assert.Equal(lightGuideOk ? Color.LightGreen : Color.LightPink, program.Get(() => form.lblLightGuideOk.BackColor));
            }
        }

        [Fact]
        public void StrobeModeRunLevelPeriodFrequencyAndPulse()
        {
            using (var device = new LightSourceStandIn("F5000 v2.1"))
            using (var program = RunningProgram.Connected("F5000 v2.1"))
            {
                Form1 form = program.Form;
                // Turning strobe on must send "SM1", swap the brightness group for the strobe
                // brightness group, and enable the period and duty controls.
                program.Do(() => form.chkStrobeEnable.Checked = true);
                device.WaitFor("> SM1");
                Assert.True(RunningProgram.WaitFor(() => program.Get(() => form.grpStrobeBrightnessControl.Visible && !form.grpBrightnessControl.Visible)));
                Assert.True(RunningProgram.WaitFor(() => program.Get(() => form.txtPeriode.Enabled && form.trkDuty.Enabled)));

                // Unchecking run sends "SS0" while strobe mode stays on.
                program.Do(() => form.chkStrobeRun.Checked = false);
                device.WaitFor("> SS0");

                program.Press(() => form.btnStrobe70);
                device.WaitFor("> SL70");
                program.WaitForText(() => form.txtStateStrobeBrightness, "70");

                // Entering a period of 25.5 sends "SE25.5", and the frequency box shows 1000 /
                // 25.5 = 39.21568… to four decimals, that is 39.2157.
                RunningProgram.Type(form.txtPeriode, "25.5");
                device.WaitFor("> SE25.5");
                program.WaitForText(() => form.txtFrequency, "39.2157");

                // Going the other way, a frequency of 20 gives the period 1000 / 20 = 50. It is
                // sent and shown with one decimal as "50.0".
                RunningProgram.Type(form.txtFrequency, "20");
                device.WaitFor("> SE50.0");
                program.WaitForText(() => form.txtPeriode, "50.0");

                RunningProgram.Type(form.txtDuty, "3.5");
                device.WaitFor("> SP3.5");

                // Turning strobe off sends "SM0" and brings the normal brightness group back in
                // place of the strobe one.
                program.Do(() => form.chkStrobeEnable.Checked = false);
                device.WaitFor("> SM0");
                Assert.True(RunningProgram.WaitFor(() => program.Get(() => form.grpBrightnessControl.Visible && !form.grpStrobeBrightnessControl.Visible)));
            }
        }
    }
}
