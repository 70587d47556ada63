/*
 * Thread-safe string value holder on InOutGeneration, following the same pattern as InOutDouble
 * but without bounds. The Value setter goes through raiseValueChanged, setNewValue stores under
 * the lock, and valueChangedByGui fires only for changes whose sender is not this object.
 */
using System;

using MiroNix.globals.Events;
using MiroNix.globals.Interfaces;
using MiroNix.modules.controller.inout;
using MiroNix.modules.view.inout;

namespace MiroNix.modules.model.inout
{
	internal class InOutString : InOutGeneration<GenArgsString>, IInOutString
	{
		private String Val;

		private Object h_Locker;

		public String Value
		{
			get
			{
				lock (h_Locker) 
				{ 
					return this.Val; 
				}
			}
			set
			{
				this.raiseValueChanged(this, new GenArgsString(value, this.GenSource));
			}
		}

		public event EventHandler valueChangedByGui;

		public InOutString(String InitVal)
		{
			this.h_Locker = new Object();
			this.Val = InitVal;
		}

		public IInOutString addIView(IViewString h_IView)
		{
			base.addIView(h_IView);
			// A null argument is replaced by the current value in preDistributeValue, which sends
			// the present text to the newly added view.
			this.raiseValueChanged(this, null);
			return this;
		}

		protected override void setNewValue(Object sender, GenArgsString e)
		{
			lock (h_Locker)
			{
				this.Val = e.Value;
			}
		}

		protected override void preDistributeValue(Object sender, ref GenArgsString e)
		{
			if (e == null)
			{
				e = new GenArgsString(this.Value, this.GenSource);
			}
		}

		protected override void postDistributeValue(Object sender, GenArgsString e)
		{
			if (sender != this && this.valueChangedByGui != null)
			{
				this.valueChangedByGui(this, EventArgs.Empty);
			}
		}
	}
}
