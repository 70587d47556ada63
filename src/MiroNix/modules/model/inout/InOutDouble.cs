/*
 * Thread-safe double value holder with bounds, built on InOutGeneration. Writing Value does not
 * store the value directly but calls raiseValueChanged. The overrides clamp the value into the
 * MinVal to MaxVal range in preDistributeValue and store it under the lock in setNewValue.
 * postDistributeValue raises valueChangedByGui when the change did not come from this object.
 */
using System;

using MiroNix.globals.Events;
using MiroNix.globals.Interfaces;
using MiroNix.modules.controller.inout;
using MiroNix.modules.view.inout;

namespace MiroNix.modules.model.inout
{
	internal class InOutDouble : InOutGeneration<GenArgsDouble>, IInOutDouble, IValue<double>
	{
		private double Val;

		private double MinVal;

		private double MaxVal;

		private Object h_Locker;

		public double Value
		{
			get
			{
				lock (this.h_Locker)
				{
					return this.Val;
				}
			}
			set
			{
				this.raiseValueChanged(this, new GenArgsDouble(value, this.GenSource));
			}
		}

		public event EventHandler valueChangedByGui;

		public InOutDouble(double InitVal, double MinValue, double MaxValue)
		{
			this.h_Locker = new Object();
			if (MinValue > MaxValue)
			{
				throw new Exception("MaxValue must be greater than MinValue");
			}
			this.MinVal = MinValue;
			this.MaxVal = MaxValue;
			this.Val = InitVal;
		}

		/// <summary>
		/// Compares exactly with the stored value, so NaN always counts as changed and is
		/// redistributed.
		/// </summary>
		public Boolean setIfChanged(double Val)
		{
			if (this.Value != Val)
			{
				this.Value = Val;
				return true;
			}
			return false;
		}

		public IInOutDouble addIView(IViewDouble h_IViewInt)
		{
			base.addIView(h_IViewInt);
			// Passing null makes preDistributeValue substitute the current value, so views receive
			// the present state right after being added.
			this.raiseValueChanged(this, null);
			return this;
		}

		protected override void setNewValue(Object sender, GenArgsDouble e)
		{
			lock (this.h_Locker)
			{
				this.Val = e.Value;
			}
		}

		protected override void preDistributeValue(Object sender, ref GenArgsDouble e)
		{
			if (e == null)
			{
				e = new GenArgsDouble(this.Value, this.GenSource);
			}
			if (e.Value < this.MinVal)
			{
				// Out-of-range values are clamped: with a range of 0 to 10, 12 becomes 10 and -3
				// becomes 0. A value below MinVal cannot also exceed MaxVal, hence the early
				// return.
				e.Value = this.MinVal;
				return;
			}
			if (e.Value > this.MaxVal)
			{
				e.Value = this.MaxVal;
			}
		}

		protected override void postDistributeValue(Object sender, GenArgsDouble e)
		{
			// Changes raised by this object, such as through the Value setter, have this as sender
			// and do not fire valueChangedByGui; values from any other sender do.
			if (sender != this && this.valueChangedByGui != null)
			{
				this.valueChangedByGui(this, EventArgs.Empty);
			}
		}
	}
}
