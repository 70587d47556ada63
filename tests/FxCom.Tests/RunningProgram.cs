using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MwxCom;
using MwxCom.controller;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FxCom.Tests
{
    /// <summary>
    /// Runs the program on a thread of its own as Program.Main does, and lets a test use the main
    /// window as a user does: every call on a control goes through the window's own thread.
    /// </summary>
    internal sealed class RunningProgram : IDisposable
    {
        public Form1 Form { get; private set; }
        private readonly Thread h_MainThread;
        private Controller h_Controller;

        public RunningProgram()
        {
            h_MainThread = new Thread(() =>
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                h_Controller = new Controller();
                h_Controller.runApp();
                Application.Exit();
            });
            h_MainThread.SetApartmentState(ApartmentState.STA);
            h_MainThread.Start();
            Form1 form = null;
            Assert.True(WaitFor(() => (form = Application.OpenForms.OfType<Form1>().FirstOrDefault(f => f.Visible && f.MainMenuStrip != null)) != null),
                "the main window did not open");
            Form = form;
        }

        /// <summary>
        /// Starts the program and chooses the device stand-in's port; returns once the device is
        /// connected and, unless it waits in its bootloader, its groups are enabled.
        /// </summary>
        public static RunningProgram Connected(string identification)
        {
            var program = new RunningProgram();
            program.ChoosePort(LightSourceStandIn.Port);
            program.WaitForText(() => program.Form.txtDevice, identification);
            program.WaitForText(() => program.Form.lblPortStatus, "Connected to device.");
            if (!identification.StartsWith("BL "))
                Assert.True(WaitFor(() => program.Get(() => program.Form.grpBrightnessControl.Enabled)));
            return program;
        }

        public static bool WaitFor(Func<bool> condition, int milliSeconds = 15000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliSeconds)
            {
                try
                {
                    if (condition())
                        return true;
                }
                catch (InvalidOperationException)
                {
                }
                Thread.Sleep(50);
            }
            return false;
        }

        public T Get<T>(Func<T> read)
        {
            return (T)Form.Invoke(read);
        }

        public void Do(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>
        /// Waits until the control read by read shows text.
        /// </summary>
        public void WaitForText(Func<Control> control, string text)
        {
            Assert.True(WaitFor(() => Get(() => control().Text) == text),
                "expected \"" + text + "\", shown \"" + Get(() => control().Text) + "\"");
        }

        public ToolStripMenuItem Menu(params string[] path)
        {
            return Get(() =>
            {
                ToolStripItemCollection items = Form.MainMenuStrip.Items;
                ToolStripMenuItem item = null;
                foreach (string text in path)
                {
                    item = items.OfType<ToolStripMenuItem>().First(i => i.Text == text);
                    items = item.DropDownItems;
                }
                return item;
            });
        }

        /// <summary>
        /// Clicks a menu item without waiting for what it opens; the result completes once the
        /// click's handler has returned.
        /// </summary>
        public IAsyncResult Click(params string[] path)
        {
            ToolStripMenuItem item = Menu(path);
            return Form.BeginInvoke(new Action(() => item.PerformClick()));
        }

        /// <summary>
        /// Types text into a box and presses Enter.
        /// </summary>
        public static void Type(TextBox box, string text)
        {
            box.Invoke(new Action(() =>
            {
                box.Focus();
                box.Text = text;
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
            }));
        }

        /// <summary>
        /// Drags a track bar's thumb to value.
        /// </summary>
        public static void Slide(TrackBar bar, int value)
        {
            bar.Invoke(new Action(() =>
            {
                bar.Value = value;
                typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(bar, new object[] { EventArgs.Empty });
            }));
        }

        public void Press(Func<Button> button)
        {
            Do(() => button().PerformClick());
        }

        public void ChoosePort(string port)
        {
            Assert.True(WaitFor(() => Get(() => Form.cmbComport.Items.Count > 1)), "no port is listed");
            Do(() => Form.cmbComport.SelectedIndex = Form.cmbComport.FindStringExact(port));
        }

        /// <summary>
        /// The text of the message box the program shows, once one is open; it is then closed with
        /// its button.
        /// </summary>
        public static string TakeMessageBox(int milliSeconds = 15000)
        {
            Form box = null;
            if (!WaitFor(() => (box = Application.OpenForms.Cast<Form>()
                .FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible && !f.IsDisposed)) != null, milliSeconds))
                return null;
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            box.Invoke(new Action(() => box.Controls.OfType<Button>().First().PerformClick()));
            Assert.True(WaitFor(() => box.IsDisposed || !box.Visible), "the message box stayed open");
            return text;
        }

        /// <summary>
        /// What the end of the process does to the port selector: its finalizer stores the port.
        /// </summary>
        public void FinalizeAsTheProcessEnds()
        {
            object connection = Field(h_Controller, "h_FxConnection");
            ((IDisposable)Field(connection, "h_ComSelector")).Dispose();
        }

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public bool Ended(int milliSeconds = 15000)
        {
            return h_MainThread.Join(milliSeconds);
        }

        public void Dispose()
        {
            if (!Ended(0))
            {
                Form.BeginInvoke(new Action(() => Form.Close()));
                Assert.True(Ended(), "the program did not end");
            }
        }
    }
}
