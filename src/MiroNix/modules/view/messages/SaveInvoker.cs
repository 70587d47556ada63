/*
 * Lets other threads queue calls onto a form's thread only while that form is shown. A
 * ManualResetEvent is set on Shown and reset on FormClosing, and both beginInvoke overloads test
 * it without waiting. initAppContext must run first, to register the form and build the
 * ApplicationContext that the caller then runs.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.messages
{
	internal class SaveInvoker
	{
		private Form h_MainForm;
		private ApplicationContext h_AppContext;
		private ManualResetEvent h_Ready;
		private object h_ReadyLocker;

		public SaveInvoker()
		{
			h_Ready = new ManualResetEvent(false);
			h_ReadyLocker = new object();
		}

		public void initAppContext(Form h_MainForm)
		{
			lock (h_ReadyLocker)
			{
				// Reset before the form is swapped, so calls are refused until the new form has
				// been shown.
				h_Ready.Reset();
				this.h_MainForm = h_MainForm;
				//hier werden die Events angekoppelt
				h_MainForm.FormClosing += new FormClosingEventHandler(mainFormClosing);
				h_MainForm.Shown += new EventHandler(mainFormShown);
				h_AppContext = new ApplicationContext(h_MainForm);
			}
		}

		public ApplicationContext AppContext
		{
			get { return h_AppContext; }
		}

		public IAsyncResult beginInvoke(Delegate method)
		{
			// WaitOne(0) only polls, so a call made before Shown or after FormClosing is dropped
			// and null is returned.
			IAsyncResult result = null;
			// The lock keeps the ready test and the BeginInvokeSave call together, so FormClosing
			// cannot reset the event in between.
			lock (h_ReadyLocker)
			{
				//Wartet bis das MainFrame aufgebaut ist oder es geschlossen wird
				if (h_Ready.WaitOne(0))
				{
					result = h_MainForm.BeginInvokeSave(method);
				}
			}
			return result;
		}

		public IAsyncResult beginInvoke(Delegate method, params object[] args)
		{
			IAsyncResult result = null;
			lock (h_ReadyLocker)
			{
				//Wartet bis das MainFrame aufgebaut ist oder es geschlossen wird
				if (h_Ready.WaitOne(0))
				{
					result = h_MainForm.BeginInvokeSave(method, args);
				}
			}
			return result;
		}

		private void mainFormClosing(object sender, FormClosingEventArgs e)
		{
			lock (h_ReadyLocker)
			{
				h_Ready.Reset();
			}
		}

		private void mainFormShown(object sender, EventArgs e)
		{
			lock (h_ReadyLocker)
			{
				h_Ready.Set();
			}
		}
	}
}
