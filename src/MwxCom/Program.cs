/*
 * Entry point that sets up WinForms rendering, then hands all work to a Controller and exits once
 * runApp returns.
 */
using System;
using System.Windows.Forms;
using MwxCom.controller;

namespace MwxCom
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);
           Controller controller = new Controller ();
           controller.runApp ();
           Application.Exit();
        }
    }
}
