/*
 * Lets a bool value drive whether a menu item is enabled: each value reaching setNewValue is
 * passed to the item's setEnable with the same sender.
 */
using System;

using MiroNix.modules.view.inout;

namespace MiroNix.modules.controller.menu
{
    public class ConMenuItemEnable : ViewGeneration<GenArgsBool>, IViewBool
    {
        private IMenuItem4Con h_IConMenuItem;
        public ConMenuItemEnable(IMenuItem4Con h_Item)
        {
            this.h_IConMenuItem = h_Item;
        }

        protected override void setNewValue(Object sender, GenArgsBool e)
        {
            this.h_IConMenuItem.setEnable(sender, new globals.Events.EventArgsBool(e.Value));
        }
    }
}
