/*
 * Starts the program and checks its frame: the menus and the port list at start, that an unhandled
 * exception on the UI thread only shows a message and the program goes on, the text of the Info
 * box, and that Exit ends the program.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FxCom.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartShowsMenuPortListAndAsksForAPort()
        {
            File.Delete(Path.Combine(Application.CommonAppDataPath, "SerialConfig.xml"));
            using (var program = new RunningProgram())
            {
                Assert.Equal(new[] { "File", "Tools", "Help" },
                    program.Get(() => program.Form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
                program.WaitForText(() => program.Form.lblPortStatus, "Please select com-port.");
                string[] listed = program.Get(() => program.Form.cmbComport.Items.Cast<object>()
                    .Select(i => program.Form.cmbComport.GetItemText(i)).ToArray());
                Assert.Equal("<none>", program.Get(() => program.Form.cmbComport.Text));
                Assert.Equal(new[] { "<none>" }.Concat(SerialPort.GetPortNames()).OrderBy(p => p), listed.OrderBy(p => p));
            }
        }

        [Fact]
        public void AnUnhandledExceptionShowsAMessageAndTheProgramGoesOn()
        {
            using (var program = new RunningProgram())
            {
                bool thrown = false;
                program.Do(() =>
                {
                    // A fault in a handler the message loop calls, as a click or a paint does.
                    program.Form.lblPortStatus.Paint += (s, e) =>
                    {
                        // The assignment inside the condition sets the flag and yields true, so
                        // only the first paint throws.
                        if (!thrown && (thrown = true)) throw new InvalidOperationException("test fault");
                    };
                    program.Form.lblPortStatus.Invalidate();
                });
                Assert.StartsWith("unhandledUIThreadException: System.InvalidOperationException: test fault", RunningProgram.TakeMessageBox());
                // Every Controller this test process made has its handler on the static event.
                while (RunningProgram.TakeMessageBox(1000) != null) { }
                // The form must still be visible after the message, showing the program kept
                // running.
                Assert.True(program.Get(() => program.Form.Visible));
            }
        }

        [Fact]
        public void InfoShowsVersionAndUpdatePacks()
        {
            using (var program = new RunningProgram())
            {
                // Click returns at once with an IAsyncResult. The box text is taken first, and
                // only then must the click finish, within 15 seconds.
                IAsyncResult click = program.Click("Help", "Info");
                string text = RunningProgram.TakeMessageBox();
                Assert.NotNull(text);
                Assert.True(click.AsyncWaitHandle.WaitOne(15000), "the message box did not return");
                // The text must begin with the version of the assembly that holds Form1.
                Assert.StartsWith("FxCom Version: " + typeof(MwxCom.Form1).Assembly.GetName().Version, text);
                Assert.Contains("F5000MED v1.01" + Environment.NewLine + "F5100IND v1.02" + Environment.NewLine, text);
            }
        }

        [Fact]
        public void ExitEndsTheProgram()
        {
            using (var program = new RunningProgram())
            {
                // Exit must end the program and leave its form hidden.
                program.Click("File", "Exit");
                Assert.True(program.Ended());
                Assert.False(program.Form.Visible);
            }
        }
    }
}
