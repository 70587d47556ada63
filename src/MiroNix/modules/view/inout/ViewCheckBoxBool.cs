/*
 * Binds a bool to a CheckBox in both directions. User changes raise valueChanged, and received
 * values are marshalled to the control's thread and written there with change reporting switched
 * off.
 */
using System;
using System.Windows.Forms;
using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.inout
{
	//It uses a CheckBox.
	public class ViewCheckBoxBool : ViewGeneration<GenArgsBool>, IViewBool
	{
		private CheckBox h_View;

		private bool b_EnableChangedEvent;
		public ViewCheckBoxBool(CheckBox h_Vw)
			: base()
		{
			h_View = h_Vw;
			h_View.CheckedChanged += new EventHandler(checkedChanged);
			b_EnableChangedEvent = true;
		}


		#region Overrides of ViewGeneration<GenArgsBool>

		protected override void setNewValue(object sender, GenArgsBool e)
		{
			h_View.BeginInvokeSave(new Action<object, bool>(setValueSync), sender, e.Value);
		}

		#endregion

		private void checkedChanged(object sender, EventArgs e)
		{
			if (b_EnableChangedEvent)
			{
				raiseValueChanged(this, new GenArgsBool(h_View.Checked, GenSource));
			}
		}

		/// <summary>
		/// Diese Methode wird nur von Invoke aufgerufen d.h. im Besitzer-Thread und nicht im Zeichen-Thread.
		/// </summary>
		private void setValueSync(object sender, bool Value)
		{
			// Clearing the flag around the write stops checkedChanged from raising valueChanged
			// for a value that came from outside, which would otherwise send it straight back.
			b_EnableChangedEvent = false;
			h_View.Checked = Value;
			b_EnableChangedEvent = true;
		}
	}
}
