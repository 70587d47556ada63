/*
 * A menu item whose checked state is mirrored to each attached checkbox view. The constructor
 * stores the initial state, subscribes the handler and fires it once. addView gives each new view
 * the current state and listens for its changes. Each change updates the state and is passed on to
 * the checkedChanged subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using MiroNix.globals.Events;
using MiroNix.modules.controller.menu;
using MiroNix.modules.view.menu;


namespace MiroNix.modules.model.menu
{
    internal class MenuCheckbox : MenuItem, IMenuCheckBox4Con
    {
        private IList<IViewMenuCheckBox> h_ViewMenuItemsCheckbox;
        private bool b_Checked;


        public MenuCheckbox(String h_Label, EventHandler<EventArgsBool> h_checkedChanged, bool b_Checked)
                            : base(h_Label, null)
        {
            this.b_Checked = b_Checked;
            h_ViewMenuItemsCheckbox = new List<IViewMenuCheckBox>(1);

            this.checkedChanged += h_checkedChanged;
            
            // Fires the initial state to the supplied handler straight away; the event has no null
            // check here, so the handler must be non-null.
            this.checkedChanged(this, new EventArgsBool(this.b_Checked));

        }


        public override Type ViewType
        {
            get
            {
                return typeof(IViewMenuCheckBox);
            }
        }


        public event EventHandler<EventArgsBool> checkedChanged;


        public override IMenuItem4View addView(IViewMenuItem h_Item)
        {
            // The view must implement IViewMenuCheckBox; any other view throws
            // InvalidCastException.
            IViewMenuCheckBox h_CheckBox = (IViewMenuCheckBox)h_Item;

            if (!h_ViewMenuItemsCheckbox.Contains(h_CheckBox))
            {
                base.addView(h_CheckBox);
                h_ViewMenuItemsCheckbox.Add(h_CheckBox);

                // The new view gets the current state before its own changes are subscribed.
                h_CheckBox.setChecked(this, new EventArgsBool(this.b_Checked));
                h_CheckBox.checkedChanged += fireCheckedChanged;
            }

            return this;
        }

        private void fireCheckedChanged(object sender, EventArgsBool e)
        {
            // The state is stored before the change is passed on. This method does not update the
            // other checkbox views.
            this.b_Checked = e.Value;
            if (this.checkedChanged != null)
            {
                this.checkedChanged(sender, e);
            }
        }
    }
}
