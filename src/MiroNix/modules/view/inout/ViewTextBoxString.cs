/*
 * Edits a string in a text box. Values from the model are shown in bold, and typing restores the
 * normal font. Enter reports the text, while Escape or leaving the box raise null.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.inout
{
	public class ViewTextBoxString : ViewGeneration<GenArgsString>, IViewString
	{
		private Font EditFont;
		private Font ValidatedFont;
		private TextBox h_Control;

		public ViewTextBoxString(TextBox h_Txt)
		{
			h_Control = h_Txt;
			h_Control.KeyDown += textBox_KeyDown;
			h_Control.Leave += textBox_Leave;
			EditFont = h_Txt.Font;
			ValidatedFont = new Font(h_Txt.Font, FontStyle.Bold);
		}

		protected override void setNewValue(object sender, GenArgsString e) { h_Control.BeginInvokeSave(new Action<object, string>(setValueSync), sender, e.Value); }
		private void setValueSync(object sender, String Value)
		{
			h_Control.Text = Value.ToString();
			h_Control.Font = ValidatedFont;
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
				// Marks the Return key press as handled so the text box does not process it
				// further.
				e.SuppressKeyPress = true;
				// A read-only box never reports on Enter, although Escape and leaving still raise
				// null.
				if (!h_Control.ReadOnly)
					raiseValueChanged(this, new GenArgsString(h_Control.Text, GenSource));
			}
			else if (Keys.Escape == e.KeyCode)
			{
				raiseValueChanged(this, null);
			}
		}

		private void textBox_Leave(object sender, EventArgs e) { raiseValueChanged(this, null); }
	}
}
