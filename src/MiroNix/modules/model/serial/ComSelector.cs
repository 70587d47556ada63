using System;
using System.Linq;
using System.Collections.Generic;
using System.IO.Ports;

using MiroNix.globals.ExtensionMethods;
using MiroNix.modules.controller.inout;

namespace MiroNix.modules.model.serial
{
	/// <summary>
	/// Keeps the port list in sync with the plugged ports and tracks the chosen port name together
	/// with a change flag.
	/// </summary>
	class ComSelector : MiroNix.modules.controller.serial.IComSelector
	{
		/// <summary>
		/// Control zum Auflisten und Wählen eines Ports.
		/// </summary>
		private IInOutDict h_Selector;

		public Action h_comSelectorAction;
		private string[] arh_LastPortNames;
		/// <summary>
		/// Protected because its used in derived class.
		/// </summary>
		protected string h_PortName;
		/// <summary>
		/// Starts as true, so the first query reports a change.
		/// </summary>
		private bool b_PortChanged;
		private bool b_FirstAction;
		private object h_PortNameLocker;

		private const string h_PortNameNone = "<none>";

		/// <summary>
		/// last valid port name. used if the port is lost and restored afterwards.
		/// </summary>
		protected string h_LastValidPortName;
		/// <summary>
		/// buffer for the last valid portname. just used inside the thread-save locker.
		/// </summary>
		private string h_BufferedLastValidPortName;

		/// <summary>
		/// restore the last valid port if this port is gone and restored afterwards.
		/// </summary>
		private bool b_RestoreLastValidPortname = true;

		public ComSelector(IInOutDict Selector)
		{
			h_Selector = Selector;

			h_comSelectorAction = action;
			arh_LastPortNames = new string[0];
			h_PortName = h_PortNameNone;
			b_PortChanged = true;
			b_FirstAction = true;

			h_PortNameLocker = new object();

			h_Selector.valueChangedByGui += valueChangedSelector;			
		}

		/// <summary>
		/// Neuer Portname kann nicht ohne GUI angestossen werden, da in festzustellen ist,
		/// ob eine Portnamenänderung angestossen wurde oder nur ein Anfrage-Abgleich.
		/// </summary>
		/// <param name="Portname"></param>
		/// <returns>gibt true zurück, wenn eine Portnamenänderung stattgefunden hat.</returns>
		public bool getPortName(out string Portname)
		{
			string buf_PortName;
			bool buf_PortNameChanged;

			lock (h_PortNameLocker)
			{
				buf_PortName = h_PortName;
				buf_PortNameChanged = b_PortChanged;
				b_PortChanged = false;
			}

			Portname = buf_PortName;
			return buf_PortNameChanged;
		}

		/// <summary>
		/// Funktion stellt fest, ob sich der Portname geändert hat. Die Variable wird danach 
		/// nicht zurückgesetzt, d.h. sie ist für anderen Abfragen vorhanden. Wird vom Controller
		/// für die Statusinformation für die GUI verwendet.
		/// </summary>
		public bool peekPortNameChanged()
		{
			lock (h_PortNameLocker)
			{
				return b_PortChanged;
			}
		}

		/// <summary>
		/// Die Methode bzw. das Event wird aufgerufen, wenn der Benutzer den Port wählt.
		/// D.h. der Thread löst dies nicht aus. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void valueChangedSelector(object sender, EventArgs e)
		{
			// The value is read outside the lock; only the comparison and the assignment are
			// locked.
			string calcPortName = h_Selector.Value;
			lock (h_PortNameLocker)
			{
				if (h_PortName != calcPortName)
				{
					h_PortName = calcPortName;
					// A user choice becomes the port that is restored once it reappears.
					h_LastValidPortName = h_PortName;
					b_PortChanged = true;
				}
			}
		}

		/// <summary>
		/// Methode, welche im Thread thread-save ausgeführt wird.
		/// </summary>
		public void action()
		{
			// Runs on the worker thread, so the shared fields are only read and written under
			// h_PortNameLocker.
			bool b_PortsChanged = false;

			string[] arh_PortNames;
			// Auflisten der Ports versucht die Methode, welche bei
			// Unix-Systemen abstürzen könnte, in welchem Fall ein
			// leeres Feld erstellt wird.
			try
			{
				arh_PortNames = SerialPort.GetPortNames();
			}
			catch (Exception)
			{
				arh_PortNames = new string[0];
			}
			// In sehr seltenen Fällen kann null erstellt werden.
			// In diesem Fall ein leeres Feld erstellen.
			if (arh_PortNames == null)
			{
				arh_PortNames = new string[0];
			}

			string buf_PortName;
			bool buf_PortNameChanged;

			lock (h_PortNameLocker)
			{
				buf_PortName = h_PortName;
				
                h_BufferedLastValidPortName = h_LastValidPortName;

				buf_PortNameChanged = b_PortChanged;
			}

			// Vergleicht, ob die Arrays der aufgelisteten Ports gleich sind und vergleicht
			// wenn nötig. Bei kompletter Übereinstimmung keine Änderung am Inhalt vornehmen.
			if (arh_PortNames.Length == arh_LastPortNames.Length)
			{
				for (int i = 0; i < arh_PortNames.Length; i++)
				{
					if (!arh_LastPortNames.Contains(arh_PortNames[i]))
					{
						b_PortsChanged = true;
						break;
					}
				}
			}
			else b_PortsChanged = true;

			// Neue Auflistung kommunizieren, wenn wirklich geändert wurde oder 
			// beim ersten Aufruf der Action.
			if (b_PortsChanged || b_FirstAction)
			{
				// Sorted with PortComparer so that COM2 comes before COM10.
				SortedDictionary<object, string> dict_Selector = new SortedDictionary<object, string>(new PortComparer());

				dict_Selector[h_PortNameNone] = h_PortNameNone;
				for (int i = 0; i < arh_PortNames.Length; i++)
				{
					string s = arh_PortNames[i];
					if (s != null && !string.Empty.Equals(s))
						dict_Selector[s] = s;
				}

				// Wenn der ausgewählte Port nicht mehr verfügbar ist, dann Selektion im Control aufheben.
				if (!dict_Selector.ContainsKey(buf_PortName))
				{
					buf_PortName = h_PortNameNone;
					buf_PortNameChanged = true;
				}
				// When the last chosen port comes back, it takes precedence over the current one.
				if (b_RestoreLastValidPortname && h_BufferedLastValidPortName != null &&
					!h_BufferedLastValidPortName.Equals(buf_PortName) && dict_Selector.ContainsKey(h_BufferedLastValidPortName))
				{
					buf_PortName = h_BufferedLastValidPortName;
					buf_PortNameChanged = true;
				}

				// The items are set outside the lock; a user choice made in between can be
				// overwritten by the write below.
				h_Selector.setItems(dict_Selector, buf_PortName);

				lock (h_PortNameLocker)
				{
					h_PortName = buf_PortName;
					b_PortChanged = buf_PortNameChanged;
				}
			}

			// Updated on every call, even when nothing was sent to the GUI.
			arh_LastPortNames = arh_PortNames;
			b_FirstAction = false;
		}

		public Action comSelectorAction { get { return h_comSelectorAction; } }

		/// <summary>
		/// Readonly-Property, um den Namen für "kein Port" (<none>) auszulesen.
		/// </summary>
		public string PortNameNone { get { return h_PortNameNone; } }		
	}

}
