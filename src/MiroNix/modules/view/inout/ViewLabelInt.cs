/*
 * Colours a label LightGreen when an incoming int equals the value given at construction, and uses
 * the original background otherwise. The colour shows only while the label is enabled.
 */
using System.Windows.Forms;
using System.Drawing;
using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.inout
{
	public class ViewLabelInt : ViewGeneration<GenArgsInt>, IViewInt
	{
		private Control h_Invoker;
		private Label h_Control;
		private Color st_StdBackColor;
		private Color st_BackColorEnableBuffer;
		private int Val;

		public ViewLabelInt(int Value, Label h_Vw)
		{
			Val = Value;
			h_Control = h_Vw;
			st_StdBackColor = h_Control.BackColor;
			st_BackColorEnableBuffer = st_StdBackColor;
			h_Control.EnabledChanged += enableChanged;
		}

		/// <summary>
		/// Lets another control do the thread marshalling instead of the label, and returns this so
		/// the call can be chained.
		/// </summary>
		public ViewLabelInt setInvoker(Control invoker)
		{
			h_Invoker = invoker; return this;
		}

		protected override void setNewValue(object sender, GenArgsInt e)
		{
			if (h_Invoker != null)
				h_Invoker.BeginInvokeSave(new System.Action<object, int>(setValueSync), sender, e.Value);
			else
				h_Control.BeginInvokeSave(new System.Action<object, int>(setValueSync), sender, e.Value);
		}
		/// <summary>
		/// Example with Val 3: a value of 3 buffers LightGreen, and a value of 4 buffers the
		/// standard background.
		/// </summary>
		private void setValueSync(object sender, int Value)
		{
			if (Value == Val)
			{
				st_BackColorEnableBuffer = Color.LightGreen;
			}
			else
			{
				st_BackColorEnableBuffer = st_StdBackColor;
			}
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
