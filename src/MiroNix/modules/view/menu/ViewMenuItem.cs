/*
 * Connects one ToolStripItem to the rest of the program. Its clicks are forwarded through the
 * clicked event. Enable requests are marshalled through the invoker control before the item's
 * Enabled state is set.
 */
using System;
using System.Windows.Forms;
using MiroNix.globals.Events;
using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.menu
{
	public class ViewMenuItem : IViewMenuItem
	{
		private ToolStripItem h_ToolStripItem;
		protected Control h_Invoker;

		public ViewMenuItem(ToolStripItem h_Item, Control h_Invoker)
		{
			h_ToolStripItem = h_Item;
			h_ToolStripItem.Click += new System.EventHandler(toolStripItemClicked);
			this.h_Invoker = h_Invoker;
		}

		public event EventHandler clicked;

		public void enable(object sender, EventArgsBool e)
		{
			h_Invoker.BeginInvokeSave(new EventHandler<EventArgsBool>(enableSync), sender, e);
		}

		private Control findParent(Control h_Control)
		{
			while (h_Control.Parent != null)
			{
				h_Control = h_Control.Parent;
			}

			return h_Control;
		}

		private void enableSync(object sender, EventArgsBool e)
		{
			h_ToolStripItem.Enabled = e.Value;
		}

		#region Click Event

		private void toolStripItemClicked(object sender, EventArgs e)
		{
			if (clicked != null)
			{
				// Forwards the ToolStripItem as the sender, not this view.
				clicked(sender, e);
			}
		}

		#endregion

	}
}
