/*
 * Connects a TrackBar to an int value, optionally inverted so the bar's ends are swapped. Model
 * values are clamped into the bar's range and written without being reported back, while user
 * scrolling reports the value.
 */
using System.Windows.Forms;
using System;

using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.inout
{
	public class ViewTrackBarInt : ViewGeneration<GenArgsInt>, IViewInt
	{
		private Control h_Invoker;
		private TrackBar h_TrackBar;
		private bool b_ValueChangedEventEnable;
		private bool b_Inverted;

		public ViewTrackBarInt(TrackBar Bar, int MinValue, int MaxValue, bool Inverted = false)
		{
			b_Inverted = Inverted;
			h_TrackBar = Bar;
			h_TrackBar.Minimum = MinValue;
			h_TrackBar.Maximum = MaxValue;
			// When inverted, MinValue maps to the Maximum position.
			h_TrackBar.Value = i_invertValue(MinValue);
			h_TrackBar.Scroll += scroll;
			b_ValueChangedEventEnable = true;
		}

		public ViewTrackBarInt setInvoker(Control invoker)
		{
			h_Invoker = invoker; return this;
		}

		protected override void setNewValue(object sender, GenArgsInt e)
		{
			if (h_Invoker != null)
				h_Invoker.BeginInvokeSave(new Action<object, int>(setValueSync), sender, e.Value);
			else
				h_TrackBar.BeginInvokeSave(new Action<object, int>(setValueSync), sender, e.Value);
		}

		private void setValueSync(object sender, int i_Value)
		{
			// Guards scroll from reporting while the bar is moved by code.
			b_ValueChangedEventEnable = false;
			// Out-of-range values are clamped; for example, 150 with Maximum 100 sets the position
			// for 100.
			if (i_Value < h_TrackBar.Minimum)
				h_TrackBar.Value = i_invertValue(h_TrackBar.Minimum);
			else if (i_Value > h_TrackBar.Maximum)
				h_TrackBar.Value = i_invertValue(h_TrackBar.Maximum);
			else
				h_TrackBar.Value = i_invertValue(i_Value);
			b_ValueChangedEventEnable = true;
		}

		private int i_invertValue(int i_Value)
		{
			// Example with Minimum 0, Maximum 100 and inversion: 30 maps to 70, and 70 maps back
			// to 30. Because the mapping is its own inverse, scroll can use it to read the value
			// back.
			return b_Inverted ? h_TrackBar.Maximum - i_Value + h_TrackBar.Minimum : i_Value;
		}

		private void scroll(object sender, EventArgs e)
		{
			if (b_ValueChangedEventEnable)
				raiseValueChanged(this, new GenArgsInt(i_invertValue(h_TrackBar.Value), GenSource, false));
		}
	}
}
