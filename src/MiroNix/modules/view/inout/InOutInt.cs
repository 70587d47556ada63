using System;
using MiroNix.globals.Events;
using MiroNix.globals.Interfaces;
using MiroNix.modules.controller.inout;
using MiroNix.modules.model.inout;
using System.Windows.Forms;

namespace MiroNix.modules.view.inout
{
	/// <summary>
	/// An integer value kept inside [MinVal, MaxVal]. Setting it only raises an event; the stored
	/// value changes once the event chain calls setNewValue.
	/// </summary>
	internal class InOutInt : InOutGeneration<GenArgsInt>, IInOutInt
	{
		#region Internal Fields

		//Internaler Wert
		private int Val;
		//Die Begrenzungen
		private int MinVal;
		private int MaxVal;

		private Object h_Locker;

		#endregion

		#region ctor

		public InOutInt(int InitVal, int MinValue, int MaxValue)
		{
			h_Locker = new Object();
			// Equal bounds are allowed and pin the value to that one number.
			if (MinValue > MaxValue)
			{
				throw new Exception("MaxValue must be greater than MinValue");
			}

			MinVal = MinValue;
			MaxVal = MaxValue;
			// The starting value is not clamped. Clamping happens only when a value is
			// distributed.
			Val = InitVal;
		}

		#endregion

		#region IInOut

		public int Value
		{
			get
			{
				lock (h_Locker) { return Val; }
			}
			set
			{
				//Wert an Event zum verarbeiten übergeben.
				raiseValueChanged(this, new GenArgsInt(value, GenSource));
			}

		}
		//Das Ergebniss, ob der Wert verändert wurde.
		public bool setIfChanged(int Val)
		{
			// Compares against the stored value, not the clamped one. With MaxVal 10 and 10
			// stored, asking for 15 returns true although 10 is kept.
			if (Value != Val)
			{
				Value = Val;
				return true;
			}

			return false;
		}

		public IInOutInt addIView(IViewInt h_IViewInt)
		{
			base.addIView(h_IViewInt);
			//Rückgabewert beachten
			raiseValueChanged(this, null);
			return this;
		}

		#region Nur für die entsprechende Lösung!

		/// <summary>
		/// Das eigentliche setzen je nach implementation im Controller ein direktes setzen oder in irgendeiner Methode formsicher umgewandelt.
		/// </summary>
		protected override void setNewValue(object sender, GenArgsInt e)
		{
			lock (h_Locker) { Val = e.Value; }
		}
		//Hier kann noch der Wert modifiziert werden bevor Views und der Controller ihn erhalten.
		//Sie in den AEventArgs explizit übergeben, und Gegebenenfalls einen Neuen erstellen.
		//Die Event-Handler-Delegaten des Controllers werden nach den VIews Aufgerufen.
		protected override void preDistributeValue(object sender, ref GenArgsInt e)
		{
			//Generate EventArgs if none present
			if (e == null)
			{
				e = new GenArgsInt(Value, GenSource);
			}

			// Example: with the range 0 to 10, 15 becomes 10 and -3 becomes 0, before the views
			// and the controller see the value.
			if (e.Value < MinVal)
			{
				e.Value = MinVal;
			}
			else if (e.Value > MaxVal)
			{
				e.Value = MaxVal;
			}
		}
		//Nachbehandlung der Daten. In das EventArgs-Objekt kann das Ergebniss der Verarbeitung eingetragen werden.
		protected override void postDistributeValue(object sender, GenArgsInt e)
		{
			// Raised only when a view started the change, not a set from code, which uses this
			// object as the sender.
			if (sender != this && valueChangedByGui != null)
			{
				valueChangedByGui(this, EventArgs.Empty);
			}
		}

		#endregion

		public event EventHandler valueChangedByGui;
		#endregion
	}
}
