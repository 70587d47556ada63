/*
 * Edits an int in a text box as a fixed-point number. The stored int is divided by 10^DecimalCount
 * for display, and parsed input is multiplied back before it is reported. A bold font marks a
 * value that came from the model, and typing switches back to the normal font. Enter on parsable
 * text raises the new value; unparsable text, Escape or leaving the box raise null. Subclasses can
 * rescale values through preSetConvert and postParseConvert.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Globalization;

using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.inout
{
	public class ViewTextBoxInt : ViewGeneration<GenArgsInt>, IViewInt
	{
		private Control h_Invoker;
		protected int i_DecimalCount;
		private string FormatString;
		private Font EditFont;
		private Font ValidatedFont;
		private TextBox h_Control;

		public ViewTextBoxInt(TextBox h_Txt, int DecimalCount = 0)
		{
			setDecimalCount(DecimalCount);
			h_Control = h_Txt;
			h_Control.KeyDown += textBox_KeyDown;
			h_Control.Leave += textBox_Leave;
			EditFont = h_Txt.Font;
			ValidatedFont = new Font(h_Txt.Font, FontStyle.Bold);
		}

		public ViewTextBoxInt setInvoker(Control invoker)
		{
			h_Invoker = invoker; return this;
		}

		private void setDecimalCount(int DecimalCount)
		{
			i_DecimalCount = DecimalCount;
			if (DecimalCount > 0)
			{
				// Example: DecimalCount 2 gives "0.00", and 0 or less gives "0".
				FormatString = "0.";
				for (int a = 0; a < DecimalCount; a++)
					FormatString += "0";
			}
			else
				FormatString = "0";
		}

		protected override void setNewValue(object sender, GenArgsInt e)
		{
			if (h_Invoker != null)
				h_Invoker.BeginInvokeSave(new Action<object, int>(setValueSync), sender, e.Value);
			else
				h_Control.BeginInvokeSave(new Action<object, int>(setValueSync), sender, e.Value);
		}

		/// <summary>
		/// Both hooks pass values through unchanged; they are applied before the decimal shift on
		/// display and before the multiply on input.
		/// </summary>
		protected virtual double preSetConvert(int value) { return value; }
		protected virtual double postParseConvert(double value) { return value; }

		private void setValueSync(object sender, int Value)
		{
			// Example with 2 decimals: 1234 becomes 12.34 and is shown as "12.34" with an
			// invariant '.' separator.
			h_Control.Text = (preSetConvert(Value) / Math.Pow(10, i_DecimalCount)).ToString(FormatString, CultureInfo.InvariantCulture);
			h_Control.Font = ValidatedFont;
			// Selects all text only when the update came from this view and the box has focus.
			if (this == sender && h_Control.Focused)
			{
				h_Control.SelectAll();
			}
		}

		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (!h_Control.ReadOnly)
				h_Control.Font = EditFont;
			if (Keys.Return == e.KeyCode)
			{
				e.SuppressKeyPress = true;
				if (!h_Control.ReadOnly)
				{
					double d;
					if (i_DecimalCount > 0)
					{
						// The current culture's decimal separator is replaced with the invariant
						// one, so "12,34" typed under a comma culture parses as 12.34.
						if (double.TryParse(h_Control.Text.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator), NumberStyles.Number, CultureInfo.InvariantCulture, out d))
						{
							d = postParseConvert(d);
							d *= Math.Pow(10, i_DecimalCount);
							// Parsed "12.345" with 2 decimals becomes 1234.5, which Math.Round
							// turns into 1234 (round to even). Beyond the int range it is held at
							// the nearest end.
							d = Math.Max(int.MinValue, Math.Min(int.MaxValue, d));
							raiseValueChanged(this, new GenArgsInt((int)Math.Round(d), GenSource));
						}
						else
							raiseValueChanged(this, null);
					}
					else
					{
						// Without decimals, the text must parse as an int, so "12.5" fails and
						// raises null.
						int i;
						if (int.TryParse(h_Control.Text, out i))
							raiseValueChanged(this, new GenArgsInt(i, GenSource));
						else
							raiseValueChanged(this, null);
					}
				}
			}
			else if (Keys.Escape == e.KeyCode)
			{
				raiseValueChanged(this, null);
			}
		}

		private void textBox_Leave(object sender, EventArgs e) { raiseValueChanged(this, null); }
	}
}
