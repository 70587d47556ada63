using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace MiroNix.modules.view.messages
{
	/// <summary>
	/// Shows messages in a separate form that runs its own message loop on a dedicated STA thread,
	/// so other threads can write to it only through the SaveInvoker.
	/// </summary>
	public class MessagesView : IMessagesView
	{
		//Diese Klasse stellt eine Ausgabe in einem neuem Forn zur Verdfügung
		//Diese Aufgabe ist nicht ganz Einfach. Es kann hier nicht auf die Standartlösung zurückgegriffen werden da das Output Fenster
		//von anderen Threads als dem ursprünglichen, manipuliert werden muss.

		private Icon h_FormIcon;
		/// <summary>
		/// Counts how many times the form thread has started. Writers must pass the current value,
		/// or their messages are dropped.
		/// </summary>
		private int OutputId;
		private string h_Title;
		private bool b_EnableFreeze;
		private Thread h_MessagesFormThread;
		private SaveInvoker h_SaveInvoker;
		//die Aktuell Angezeigte Form zum Bearbeiten
		private MessagesForm h_MessagesForm;
		private TextBox h_MessagesBox;
		private CheckBox h_FreezeMessagesBox;
		private ViewMessagesFileSave h_ViewFileSave;
		//so kann von extern auf events, die innerhalb dieser Klasse gefeuert werden reagiert werden
		public event Action<bool> h_freezeOutput;
		public event Action<int> h_setNewOutput;
		public event EventHandler h_closed;

		public MessagesView(string h_Title, Icon h_FormIcon, bool b_EnableFreeze= true)
		{
			this.h_FormIcon = h_FormIcon;
			this.h_Title = h_Title;
			this.b_EnableFreeze = b_EnableFreeze;
			
			h_MessagesFormThread = null;
			h_SaveInvoker = new SaveInvoker();

			OutputId = 0;
		}

		private void messagesFormThreadStart()
		{
			// Each new window gets a new id. Senders that still hold the id of a closed window are
			// ignored by addMessageItem.
			OutputId++;

			h_MessagesForm = new MessagesForm();
			h_MessagesForm.Icon = h_FormIcon;
			h_MessagesForm.Text = h_Title;
			

			h_MessagesBox = h_MessagesForm.MessagesBox;
			h_FreezeMessagesBox = h_MessagesForm.FreezeMessagesBox;
			// A new SaveInvoker per window, so its ready state belongs to this form and its loop
			// only.
			h_SaveInvoker = new SaveInvoker();
			h_SaveInvoker.initAppContext(h_MessagesForm);
			//hier werden die Events angekoppelt
			h_MessagesForm.Shown += new EventHandler(MessagesFormShown);
			h_MessagesForm.Closed += new EventHandler(MessagesFormClosed);
			h_ViewFileSave = new ViewMessagesFileSave();
			h_MessagesForm.btnSaveToFile.Click += new EventHandler(saveToFileClick);

			if (b_EnableFreeze)
			{
				h_FreezeMessagesBox.CheckedChanged += new EventHandler(FreezeMessagesBoxChanged);
			}
			else
			{
				h_FreezeMessagesBox.Visible = false;
			}

			// Blocks this thread until the form closes. Once the loop ends the thread stops, and
			// showMessageBox then starts a new one.
			Application.Run(h_SaveInvoker.AppContext);
		}

		private void restoreAndActivateMessagesForm()
		{
			if (FormWindowState.Minimized == h_MessagesForm.WindowState)
			{
				h_MessagesForm.WindowState = FormWindowState.Normal;
			}
		}

		#region IMessagesView

		public void addMessageItem(int i_Id, IList<IMessageItem> h_IMessageItems)
		{
			// Only messages for the current window are queued. The delivery is asynchronous, so
			// this call never waits for the GUI.
			if (i_Id == OutputId) //nur schreiben wenn es die zur Textbox gehörigen eventhandler noch gibt
			{
				//send to Textbox
				h_SaveInvoker.beginInvoke(new Action<IList<IMessageItem>>(addMessageItemInvokable), h_IMessageItems);
				
			}
		}

		#endregion

		private void addMessageItemInvokable(IList<IMessageItem> h_IMessageItems)
		{
			//StringBuilder and Delete Marker only as convenience
			//You Could write this sequentiell too.
			
			StringBuilder h_StringBuilder = new StringBuilder(128);

			foreach (IMessageItem i_Item in h_IMessageItems)
			{
				// A clear marker empties both the box and everything collected so far in this
				// batch. Only the items after the last marker are appended.
				if (i_Item.DeleteOld) //Wenn der Clear-Wert vom Server gesendet wird
				{
					h_StringBuilder = new StringBuilder(128);
					h_MessagesBox.Text = string.Empty;
				}

				h_StringBuilder.Append(i_Item.Message);
				//Wenn keine Leere Message Envelope
				if (i_Item.Message != string.Empty)
				{
					h_StringBuilder.Append(Environment.NewLine);
				}
			}

			h_MessagesBox.AppendText(h_StringBuilder.ToString());
		}

		#region GUI

		private void MessagesFormShown(object sender, EventArgs e)
		{
			// Tells the listener the id to use from now on. This fires on the form thread after
			// the form is shown.
			h_setNewOutput(OutputId);
		}

		private void MessagesFormClosed(object sender, EventArgs e)
		{
			// Closing the window always releases the freeze, so output does not stay frozen with
			// no checkbox left to undo it.
			h_freezeOutput(false);
			if (h_closed != null)
			{
				h_closed(sender, e);
			}
		}

		private void saveToFileClick(object sender, EventArgs e)
		{
			string h_FilePath = h_ViewFileSave.getFilePath();

			if (h_FilePath != null)
			{
				try
				{
					// The file is written on the form thread, so the box text is read from the
					// thread that owns it.
					System.IO.File.WriteAllText(h_FilePath, h_MessagesBox.Text);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "Error saving to file", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				
			}
		}

		private void FreezeMessagesBoxChanged(object sender, EventArgs e)
		{
			h_freezeOutput(h_FreezeMessagesBox.Checked);
		}

		#endregion

		/// <summary>
		/// Creates the MessageBox Form and shows it.
		/// </summary>
		public void showMessageBox(object sender, EventArgs e)
		{
			bool b_DoStart = false;

			if (h_MessagesFormThread == null)
			{
				b_DoStart = true;
			}
			else if ((h_MessagesFormThread.ThreadState & ThreadState.Stopped) == ThreadState.Stopped)
			{
				b_DoStart = true;
			}

			if (b_DoStart)
			{
				h_MessagesFormThread = new Thread(messagesFormThreadStart);
				// Windows Forms needs an STA thread. Making it a background thread means an open
				// window does not keep the process alive.
				h_MessagesFormThread.SetApartmentState(ApartmentState.STA);
				h_MessagesFormThread.IsBackground = true;
				h_MessagesFormThread.Priority = ThreadPriority.Normal;
				h_MessagesFormThread.Start();
			}
			else
			{
				// The form is reached only through the invoker. If the form is not shown yet, the
				// call is dropped.
				h_SaveInvoker.beginInvoke(new Action(restoreAndActivateMessagesForm));
			}
		}
	}
}
