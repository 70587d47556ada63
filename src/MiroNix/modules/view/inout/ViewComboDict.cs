/*
 * Binds a ComboBox to a key/value dictionary. Incoming GenArgsDict values are moved onto the
 * control's thread, replace the item list when a different dictionary arrives, and then select the
 * given key. A user selection is reported back as the key of the chosen entry.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.Linq;

using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.view.inout
{
	public class ViewComboDict : ViewGeneration<GenArgsDict>, IViewDict
	{
		/// <summary>
		/// Cleared while setValueSync runs, so selection changes made by code are not reported back
		/// as user changes.
		/// </summary>
		private bool b_SelectedChangedEventEnable;
		private ComboBox h_Control;
		private IDictionary<object, string> h_Dictionary;

		public ViewComboDict(ComboBox h_Ctrl)
		{
			h_Control = h_Ctrl;
			h_Control.Leave += leaveControl;
			h_Control.SelectedIndexChanged += selectedChanged;
			// Bound once items arrive: Mono's BindingSource throws on an empty dictionary.
			h_Dictionary = new Dictionary<object, string>();
			b_SelectedChangedEventEnable = true;
		}

		protected override void setNewValue(object sender, GenArgsDict e) { h_Control.BeginInvokeSave(new Action<object, GenArgsDict>(setValueSync), sender, e); }
		private void setValueSync(object sender, GenArgsDict e)
		{
			b_SelectedChangedEventEnable = false;
			// This is a reference comparison: the same dictionary instance keeps the current
			// binding, and null Items only changes the selection.
			if (e.Items != null && h_Dictionary != e.Items)
			{
				h_Dictionary = e.Items;
				// An empty dictionary detaches the data source instead of binding it.
				h_Control.DataSource = h_Dictionary.Count > 0 ? new BindingSource(h_Dictionary, null) : null;
				if (h_Dictionary.Count > 0)
				{
					h_Control.DisplayMember = "Value";
					h_Control.ValueMember = "Key";
				}
			}
			// A null key, or a key not in the dictionary, clears the selection with index -1.
			if (Equals(e.Key, null))
				h_Control.SelectedIndex = -1;
			else
			{
				if(h_Dictionary.ContainsKey(e.Key))
					h_Control.SelectedValue = e.Key;
				else
					h_Control.SelectedIndex = -1;
			}
			b_SelectedChangedEventEnable = true;
		}

		private void leaveControl(object sender, EventArgs e) { raiseValueChanged(this, null); }
		private void selectedChanged(object sender, EventArgs e)
		{
			if (b_SelectedChangedEventEnable)
			{
				// The key is looked up by position in h_Dictionary's enumeration order.
				if (h_Control.SelectedIndex == -1)
					raiseValueChanged(this, new GenArgsDict(null, null, GenSource));
				else
					raiseValueChanged(this, new GenArgsDict(h_Dictionary.ElementAt(h_Control.SelectedIndex).Key, null, GenSource));
			}
		}
	}
}
