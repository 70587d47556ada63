/*
 * Shows a boolean on a label as one of two texts with a coloured background. The colour shows only
 * while the label is enabled; otherwise the original background is used.
 */
using System.Drawing;
using System.Windows.Forms;

using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.inout
{
	public class ViewLabelBool : ViewGeneration<GenArgsBool>, IViewBool
	{
		private string h_OffString;
		private string h_OnString;
		private Label h_Control;
		private Color st_ColorOff;
		private Color st_ColorOn;
		private Color st_StdBackColor;
		private Color st_BackColorEnableBuffer;
		/// <summary>
		/// Val is always true, so true shows s_On on LightGreen and false shows s_Off on LightPink.
		/// </summary>
		private bool Val;

		public ViewLabelBool(Label h_Ctrl, string s_Off, string s_On)
		{
			Val = true;
			h_Control = h_Ctrl;
			st_ColorOff = Color.LightPink;
			st_ColorOn = Color.LightGreen;
			h_OffString = s_Off;
			h_OnString = s_On;
			st_StdBackColor = h_Control.BackColor;
			// Holds the colour the current value asks for, so enableChanged can restore it when
			// the label is enabled again.
			st_BackColorEnableBuffer = st_StdBackColor;
			h_Control.EnabledChanged += enableChanged;
		}

		protected override void setNewValue(object sender, GenArgsBool e) { h_Control.BeginInvokeSave(new System.Action<object, bool>(setValueSync), sender, e.Value); }
		private void setValueSync(object sender, bool Value)
		{
			if (Value == Val)
			{
				h_Control.Text = h_OnString;
				st_BackColorEnableBuffer = st_ColorOn;
			}
			else
			{
				h_Control.Text = h_OffString;
				st_BackColorEnableBuffer = st_ColorOff;
			}
			// Applies the buffered colour at once if the label is already enabled.
			enableChanged(this, System.EventArgs.Empty);
		}

		private void enableChanged(object sender, System.EventArgs e)
		{
			if (h_Control.Enabled)
				h_Control.BackColor = st_BackColorEnableBuffer;
			else
				h_Control.BackColor = st_StdBackColor;
		}
	}
}
