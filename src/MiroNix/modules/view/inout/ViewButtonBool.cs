/*
 * Binds a bool to a button that stands for one fixed value. A click raises valueChanged with that
 * value, and received values equal to it turn the button yellow when highlighting is on. Received
 * values are marshalled to the button's thread, where the wanted color is stored in a buffer.
 * enableChanged then applies that color, or the standard color while the button is disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.inout
{
	public class ViewButtonBool : ViewGeneration<GenArgsBool>, IViewBool
	{
		private bool mEnableHighlighting;
		private Button h_Control;
		private Color st_StdBackColor;
		private Color st_HighlightBackColor;
		private Color st_BackColorEnableBuffer;
		private bool Val;

        public ViewButtonBool(bool Value, Button h_Btn, bool enableHighLighting = true)
			: base()
		{
			Val = Value;
			h_Control = h_Btn;
			mEnableHighlighting = enableHighLighting;

			st_StdBackColor = h_Control.BackColor;

			st_BackColorEnableBuffer = st_StdBackColor;
			st_HighlightBackColor = Color.Yellow;

			h_Control.Click += new EventHandler(buttonClick);
			h_Control.EnabledChanged += new EventHandler(enableChanged);
		}

		#region Overrides of ViewGeneration<bool>

		protected override void setNewValue(object sender, GenArgsBool e)
		{
			h_Control.BeginInvokeSave(new Action<object, bool>(setValueSync), sender, e.Value);
		}
		//Dieser Eventhandler läuft im Zeichen Thread
		private void buttonClick(object sender, EventArgs e)
		{
			// Reports the fixed value from the constructor, not a toggled one, using the source of
			// the last generation this view received.
			raiseValueChanged(this, new GenArgsBool(Val, GenSource));
		}

		//Diese Methode läuft im Besitzer Thread
		private void setValueSync(object sender, bool Value)
		{
			// With highlighting off the buffer keeps the standard color, so an update only
			// reapplies the enabled state.
			if (mEnableHighlighting)
			{
				if (Value == Val)
				{
					st_BackColorEnableBuffer = st_HighlightBackColor;
				}
				else
				{
					st_BackColorEnableBuffer = st_StdBackColor;
				}
			}

			enableChanged(this, EventArgs.Empty);
		}
		private void enableChanged(object sender, EventArgs e)
		{
			if (h_Control.Enabled)
			{
				h_Control.BackColor = st_BackColorEnableBuffer;
			}
			else
			{
				h_Control.BackColor = st_StdBackColor;
			}
			// Turns visual-style back-color drawing back on whenever the applied color is not the
			// highlight color.
			if (h_Control.BackColor != st_HighlightBackColor)
			{
				h_Control.UseVisualStyleBackColor = true;
			}
		}
		#endregion
	}
}
