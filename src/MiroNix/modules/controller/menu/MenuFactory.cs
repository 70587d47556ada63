/*
 * Creates menu items behind IMenuItem4Con: a clickable item, a checkbox with its initial state, or
 * a parent item that only shows its children. getViewMenuItem exposes the view-side interface of
 * the same object.
 */
using System;

using MiroNix.globals.Events;
using MiroNix.modules.model.menu;
using MiroNix.modules.view.inout;
using MiroNix.modules.view.menu;

namespace MiroNix.modules.controller.menu
{
    public class MenuFactory
    {
        public static IMenuItem4Con newMenuItem(String h_Label, EventHandler h_clicked)
        {
            return new MenuItem(h_Label, h_clicked);
        }

        public static IMenuItem4Con newMenuItem(String h_Label, EventHandler<EventArgsBool> h_checkedChanged, Boolean b_Checked)
        {
            return new MenuCheckbox(h_Label, h_checkedChanged, b_Checked);
        }

        public static IMenuItem4Con newMenuItem(String h_Label, Boolean ShowChildsOnly)
        {
            return new MenuItem(h_Label, null) { ShowChildsOnly = ShowChildsOnly };
        }

        public static IMenuItem4View getViewMenuItem(IMenuItem4Con h_IConMenuItem)
        {
            // A direct cast, so an object that does not implement IMenuItem4View throws
            // InvalidCastException.
            return (IMenuItem4View)h_IConMenuItem;
        }
    }
}
