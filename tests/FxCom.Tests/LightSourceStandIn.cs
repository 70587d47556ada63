using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace FxCom.Tests
{
    /// <summary>
    /// The device stand-in of stubs/, answering on the serial port Port as the given device.
    /// </summary>
    internal sealed class LightSourceStandIn : IDisposable
    {
        public const string Port = "/dev/ttyUSB0";
        private readonly Process h_Process;
        private readonly List<string> h_Lines = new List<string>();

        public static string StubsDir
        {
            get
            {
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                    dir = dir.Parent;
                return Path.Combine(dir.FullName, "stubs");
            }
        }

        public LightSourceStandIn(string identification, string options = "")
        {
            h_Process = Process.Start(new ProcessStartInfo("python3",
                "-u " + Path.Combine(StubsDir, "light_source.py") + " \"" + identification + "\" --link " + Port + " " + options)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            h_Process.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null)
                    lock (h_Lines) h_Lines.Add(e.Data);
            };
            h_Process.BeginOutputReadLine();
            Assert.True(RunningProgram.WaitFor(() => Lines.Contains("serial port " + Port)), "the stand-in did not start");
        }

        public string[] Lines
        {
            get { lock (h_Lines) return h_Lines.ToArray(); }
        }

        public int Count(string line)
        {
            return Lines.Count(l => l == line);
        }

        /// <summary>
        /// Waits until the stand-in has printed line.
        /// </summary>
        public void WaitFor(string line)
        {
            Assert.True(RunningProgram.WaitFor(() => Count(line) > 0), "the stand-in did not print \"" + line + "\"");
        }

        /// <summary>
        /// STOP: the device stops answering; KILL: it ends and leaves its port behind, which can't
        /// be opened; TERM: it ends and takes its port away.
        /// </summary>
        public void Signal(string signal)
        {
            Process.Start("kill", "-" + signal + " " + h_Process.Id).WaitForExit();
        }

        public void Dispose()
        {
            if (!h_Process.HasExited)
            {
                Signal("CONT");
                Signal("TERM");
            }
            h_Process.WaitForExit(5000);
            File.Delete(Port);
        }
    }
}
