using System;
using System.Windows.Forms;
using MiroNix.globals.Events;
using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.menu
{
	public class ViewMenuCheckBox : ViewMenuItem, IViewMenuCheckBox
	{
		private ToolStripMenuItem h_ToolStripMenuItem;
		/// <summary>
		/// Set while the code itself changes Checked, so the change does not come back as a user
		/// event.
		/// </summary>
		private bool b_BlockEcho;

		public ViewMenuCheckBox(ToolStripMenuItem h_Item, Control h_Invoker)
			:base(h_Item, h_Invoker)
		{
			h_ToolStripMenuItem = h_Item;
			// A click toggles Checked, and that raises the CheckedChanged handler below.
			h_ToolStripMenuItem.CheckOnClick = true;
			h_ToolStripMenuItem.CheckedChanged += new EventHandler(checkedChangedToolStripMenuItem);
			b_BlockEcho = false;
		}

        public event EventHandler<EventArgsBool> checkedChanged;

        private void checkedChangedToolStripMenuItem(object sender, EventArgs e)
		{
			//Wenn das nicht der Fall ist blockiert er jeden eventuellen EventHandler.
			if (!b_BlockEcho)
			{
				// At least one subscriber is needed here. The event is called without a null
				// check.
				checkedChanged(this, new EventArgsBool(h_ToolStripMenuItem.Checked));
			}
		}

		#region IViewMenuCheckBox

		public void setChecked(object sender, EventArgsBool e)
		{
			// May be called from any thread. The change is applied on the invoker's thread.
			h_Invoker.BeginInvokeSave(new EventHandler<EventArgsBool>(setCheckedSync), sender, e);
		}

		#endregion

		/// <summary>
		/// Diese Methode wird nur von Invoke aufgerufen d.h. im Besitzer-Thread und nicht im Zeichen-Thread.
		/// </summary>
		private void setCheckedSync(object sender, EventArgsBool e)
		{
			// The flag is set and cleared on the owner thread, around a Checked change that raises
			// CheckedChanged at once.
			b_BlockEcho = true;
			h_ToolStripMenuItem.Checked = e.Value;
			b_BlockEcho = false;
		}
	}
}
