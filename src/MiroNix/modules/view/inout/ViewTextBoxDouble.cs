/*
 * Edits a double in a TextBox. Received values are written on the control's thread in invariant
 * culture with the given format and shown in bold. Any key press switches back to the normal font.
 * Return parses the text and raises valueChanged with the result. Escape, leaving the box, or
 * unparsable text raise valueChanged with null args.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MiroNix.globals.ExtensionMethods;
using MiroNix.modules.view.inout;
using System.Globalization;

namespace MiroNix.modules.view.inout
{
	public class ViewTextBoxDouble : ViewGeneration<GenArgsDouble>, IViewDouble
	{
		#region Fields

		private Font EditFont;
		private Font ValidatedFont;
		private TextBox h_Control;

		#endregion

		#region Ctor

		public ViewTextBoxDouble(TextBox h_Txt)
		{
			h_Control = h_Txt;
            h_Control.KeyDown += new KeyEventHandler(textBox_KeyDown);
			h_Control.Leave += new EventHandler(textBox_Leave);

			EditFont = h_Txt.Font;

			ValidatedFont = new Font(h_Txt.Font, FontStyle.Bold);
		}
		#endregion

		#region Overrides of ViewGeneration<GenArgsDouble>

		protected override void setNewValue(object sender, GenArgsDouble e)
		{
			h_Control.BeginInvokeSave(new Action<object, double, string>(setValueSync), sender, e.Value, e.Formatter);
		}

		//Diese Methode läuft im Besitzer Thread
		private void setValueSync(object sender, double Value, string Formatter)
		{
            h_Control.Text = Value.ToString(Formatter, CultureInfo.InvariantCulture);
			h_Control.Font = ValidatedFont;

			// Selects all the text only when this view was the sender and the box still has focus.
			if (this == sender && h_Control.Focused)
			{
				h_Control.SelectAll();
			}
		}

		#endregion

		#region Eventhandling

		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (!h_Control.ReadOnly)
			{
				// Any key, Return included, drops the bold font, marking the text as not yet
				// written back.
				h_Control.Font = EditFont;
			}

			if (Keys.Return == e.KeyCode)
			{
				// Suppressing the key press keeps the TextBox from handling the Return key itself.
				e.SuppressKeyPress = true;

				if (!h_Control.ReadOnly)
				{
					double d_Result;

					// Swaps the current culture's decimal separator for the invariant one before
					// parsing, so under a comma culture "1,5" becomes "1.5" and parses as 1.5.
					if (double.TryParse(
                       h_Control.Text.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator), 
                       NumberStyles.Number, 
                       CultureInfo.InvariantCulture,
				       out d_Result))
					{
                       raiseValueChanged(this, new GenArgsDouble(d_Result, GenSource));
					}
					else
					{
						raiseValueChanged(this, null);
					}
				}
			}
			else if (Keys.Escape == e.KeyCode)
			{
				raiseValueChanged(this, null);
			}
		}

		private void textBox_Leave(object sender, EventArgs e)
		{
			raiseValueChanged(this, null);
		}
		#endregion
	}
}
