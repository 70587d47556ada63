/*
 * Binds an int to a button that stands for one fixed value. Clicking raises valueChanged with that
 * value. Received values equal to it paint the button yellow, and other values restore its
 * standard color. Changes to Enabled reapply the buffered color, falling back to the standard
 * color while the button is disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.inout
{
	public class ViewButtonInt : ViewGeneration<GenArgsInt>, IViewInt
	{
		private Button h_Control;
		private Color st_StdBackColor;
		private Color st_HighlightBackColor;
		private Color st_BackColorEnableBuffer;
		private int Val;

		public ViewButtonInt(int Value, Button h_Btn)
			: base()
		{
			Val = Value;
			h_Control = h_Btn;

			st_StdBackColor = h_Control.BackColor;

			st_BackColorEnableBuffer = st_StdBackColor;
			st_HighlightBackColor = Color.Yellow;

			h_Control.Click += new EventHandler(buttonClick);
			h_Control.EnabledChanged += new EventHandler(enableChanged);
		}

		#region Overrides of ViewGeneration<int>

		protected override void setNewValue(object sender, GenArgsInt e)
		{
			h_Control.BeginInvokeSave(new Action<object, int>(setValueSync), sender, e.Value);
		}
		//Dieser Eventhandler läuft im Zeichen Thread
		private void buttonClick(object sender, EventArgs e)
		{
			raiseValueChanged(this, new GenArgsInt(Val, GenSource));
		}

		//Diese Methode läuft im Besitzer Thread
		private void setValueSync(object sender, int Value)
		{
			// Example: for a button built with Val 3, receiving 3 buffers yellow and receiving 2
			// buffers the standard color.
			if (Value == Val)
			{
				st_BackColorEnableBuffer = st_HighlightBackColor;
			}
			else
			{
				st_BackColorEnableBuffer = st_StdBackColor;
			}

			// Applies the buffered color through the same path as an Enabled change, so a disabled
			// button keeps its standard color until it is enabled again.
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

			if (h_Control.BackColor != st_HighlightBackColor)
			{
				h_Control.UseVisualStyleBackColor = true;
			}
		}
		#endregion
	}
}
