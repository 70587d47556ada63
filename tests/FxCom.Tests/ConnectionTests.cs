/*
 * Runs the program against a LightSourceStandIn device process and checks the connection side of
 * it. It checks which groups of the main window and which Tools menu items each device
 * identification enables. It checks that an unknown identification is asked for again and again,
 * and that a device that stops or ends shows its fault in lblPortStatus. It also checks that the
 * chosen port is kept in SerialConfig.xml, that an unreadable SupportedDevices.xml is written
 * anew, and that View appdata starts explorer. The tests share the files in
 * Application.CommonAppDataPath, so one test's saved port or device list is what the next test's
 * program reads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FxCom.Tests
{
    public class ConnectionTests
    {
        /// <summary>
        /// Both SerialConfig.xml and SupportedDevices.xml are looked for in
        /// Application.CommonAppDataPath, the same folder the test at the end expects View appdata
        /// to open.
        /// </summary>
        private static string AppData(string file)
        {
            return Path.Combine(Application.CommonAppDataPath, file);
        }

        /// <summary>
        /// Each row gives an identification, whether grpStrobeControl must end up enabled, and
        /// whether the "Trim minimal brightness" menu item must. For example, "F5000MED v1.00" gets
        /// the trim item but no strobe group, and "F5100IND v1.00" gets neither.
        /// </summary>
        [Theory]
        [InlineData("F5000 v2.1", true, false)]
        [InlineData("F5000MED v1.00", false, true)]
        [InlineData("F5100IND v1.00", false, false)]
        public void ConnectsAndEnablesTheGroupsOfTheDevicesLevel(string identification, bool strobe, bool trim)
        {
            using (var device = new LightSourceStandIn(identification))
            using (var program = RunningProgram.Connected(identification))
            {
                Form1Groups form = new Form1Groups(program);
                // These three groups must be enabled for every identification listed above;
                // form.Enabled is passed as a method group to All.
                Assert.True(new[] { "grpSettings", "grpLightSourceState", "grpLampControl" }.All(form.Enabled));
                Assert.Equal(strobe, form.Enabled("grpStrobeControl"));
                // The menu item is read through program.Get, like every other piece of form state
                // in these tests.
                Assert.Equal(trim, program.Get(() => program.Menu("Tools", "Trim minimal brightness").Enabled));
            }
        }

        [Fact]
        public void AnUnknownDeviceLeavesTheGroupsOffAndIsAskedAgain()
        {
            using (var device = new LightSourceStandIn("F9999 v1.0"))
            using (var program = new RunningProgram())
            {
                program.ChoosePort(LightSourceStandIn.Port);
                // More than three "> V?" lines from the device show that the program keeps asking
                // an unknown device to identify itself instead of stopping after the first answer.
                Assert.True(RunningProgram.WaitFor(() => device.Count("> V?") > 3));
                Form1Groups form = new Form1Groups(program);
                // Even the brightness and strobe groups must stay disabled while the device is not
                // recognised.
                Assert.False(new[] { "grpSettings", "grpLightSourceState", "grpLampControl", "grpBrightnessControl", "grpStrobeControl" }.Any(form.Enabled));
            }
        }

        [Fact]
        public void ADeviceThatStopsAnsweringOrAPortThatCantBeOpenedShowTheFault()
        {
            using (var device = new LightSourceStandIn("F5000MED v1.00"))
            using (var program = new RunningProgram())
            {
                // Between the faults the program tries again and shows "Connecting ...".
                var shown = new List<string>();
                // The handler is attached inside program.Do and records every text the label
                // takes. A text that is soon replaced, such as a fault before "Connecting ...", is
                // still caught this way, where WaitForText on the current text could miss it.
                program.Do(() => program.Form.lblPortStatus.TextChanged += (s, e) => shown.Add(program.Form.lblPortStatus.Text));
                program.ChoosePort(LightSourceStandIn.Port);
                program.WaitForText(() => program.Form.lblPortStatus, "Connected to device.");
                // STOP makes the device stop answering on an open connection, which must lead to
                // "Communication error!".
                device.Signal("STOP");
                // shown is read inside program.Get, so it is read on the same side as the handler
                // that adds to it.
                Assert.True(RunningProgram.WaitFor(() => program.Get(() => shown.Contains("Communication error!"))));
                Assert.False(new Form1Groups(program).Enabled("grpBrightnessControl"));
                // KILL ends the device but leaves its port behind, so the next try must fail with
                // "Cannot open com-port.".
                device.Signal("KILL");
                Assert.True(RunningProgram.WaitFor(() => program.Get(() => shown.Contains("Cannot open com-port."))));

                program.ChoosePort("<none>");
                program.WaitForText(() => program.Form.lblPortStatus, "Please select com-port.");
            }
        }

        [Fact]
        public void ThePortIsChosenAgainAtTheNextStart()
        {
            using (var device = new LightSourceStandIn("F5100IND v1.00"))
            {
                using (var program = new RunningProgram())
                {
                    program.ChoosePort("<none>");
                    program.ChoosePort(LightSourceStandIn.Port);
                    program.WaitForText(() => program.Form.lblPortStatus, "Connected to device.");
                    program.Click("File", "Exit");
                    Assert.True(program.Ended());
                    program.FinalizeAsTheProcessEnds();
                }
                // After Exit and disposal, the saved configuration must name the port in a
                // PORTNAME element.
                Assert.Contains("<PORTNAME>" + LightSourceStandIn.Port + "</PORTNAME>", File.ReadAllText(AppData("SerialConfig.xml")));
                // Another reader has the file open, as a viewer or a backup may.
                using (File.Open(AppData("SerialConfig.xml"), FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var program = new RunningProgram())
                {
                    // The handle opened above allows only reading. The program must still read its
                    // saved port, select it in cmbComport and connect without any port being
                    // chosen.
                    program.WaitForText(() => program.Form.lblPortStatus, "Connected to device.");
                    Assert.Equal(LightSourceStandIn.Port, program.Get(() => program.Form.cmbComport.Text));
                }
            }
        }

        [Fact]
        public void SupportedDevicesFileIsWrittenWhenUnreadableAndADeviceAddedThereIsSupported()
        {
            // Starting the program and disposing it at once, with an empty using, must replace
            // this non-XML content with a device list that includes F5000MED.
            File.WriteAllText(AppData("SupportedDevices.xml"), "not xml");
            using (new RunningProgram())
            {
            }
            string written = File.ReadAllText(AppData("SupportedDevices.xml"));
            Assert.Contains("<TYPE>F5000MED</TYPE>", written);

            // Adds a DEVICE element with type F7000 and version 0.5 just before the closing
            // SUPPORT_LEVEL_3 tag. The test then connects to a device that identifies as "F7000
            // v0.5" and expects grpStrobeControl to stay disabled.
            File.WriteAllText(AppData("SupportedDevices.xml"), written.Replace("</SUPPORT_LEVEL_3>",
                "<DEVICE><TYPE>F7000</TYPE><VERSION>0.5</VERSION></DEVICE></SUPPORT_LEVEL_3>"));
            try
            {
                using (var device = new LightSourceStandIn("F7000 v0.5"))
                using (var program = RunningProgram.Connected("F7000 v0.5"))
                {
                    Assert.False(new Form1Groups(program).Enabled("grpStrobeControl"));
                }
            }
            finally
            {
                // Deleting the edited list in finally keeps the added F7000 entry out of the
                // shared appdata folder for the tests that follow.
                File.Delete(AppData("SupportedDevices.xml"));
            }
        }

        [Fact]
        public void ViewAppdataOpensTheFolderInTheExplorer()
        {
            // A fresh folder named with a Guid keeps runs from sharing the fake explorer or its
            // output file.
            string dir = Path.Combine(Path.GetTempPath(), "explorer-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string opened = Path.Combine(dir, "opened");
            // A shell script named explorer.exe writes its arguments to the file "opened". Because
            // its folder is put first on PATH, with ':' as the separator, a process started by the
            // name explorer.exe is found there first.
            File.WriteAllText(Path.Combine(dir, "explorer.exe"), "#!/bin/sh\necho \"$*\" > " + opened + "\n");
            Process.Start("chmod", "+x " + Path.Combine(dir, "explorer.exe")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                using (var program = new RunningProgram())
                {
                    program.Click("File", "View appdata");
                    Assert.True(RunningProgram.WaitFor(() => File.Exists(opened) && File.ReadAllText(opened).Length > 0));
                    // Trim removes the newline that echo adds, so the one argument must be exactly
                    // the appdata folder.
                    Assert.Equal(Application.CommonAppDataPath, File.ReadAllText(opened).Trim());
                }
            }
            finally
            {
                // PATH is restored and the folder removed even when an assertion fails.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Reads whether a group of the main window is enabled.
        /// </summary>
        private sealed class Form1Groups
        {
            /// <summary>
            /// This is the running program whose form the groups are looked up on.
            /// </summary>
            private readonly RunningProgram h_Program;

            public Form1Groups(RunningProgram program)
            {
                h_Program = program;
            }

            public bool Enabled(string name)
            {
                // Controls[name] only searches the form's direct children, so a name that is
                // missing there gives null and the Enabled read throws.
                return h_Program.Get(() => h_Program.Form.Controls[name].Enabled);
            }
        }
    }
}
