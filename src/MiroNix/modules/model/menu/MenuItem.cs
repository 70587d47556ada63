/*
 * A menu node with a label, an enable state, a click event and child items, serving both the
 * controller and the view interfaces. Views attach through addView: their clicks are passed on to
 * clicked subscribers, and they receive the current enable state at once and every later setEnable
 * through enableChanged. Children are added with addConMenuItem and are returned as fresh list
 * copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using MiroNix.globals.Events;
using MiroNix.modules.controller.menu;
using MiroNix.modules.view.menu;


namespace MiroNix.modules.model.menu
{
    internal class MenuItem : IMenuItem4View, IMenuItem4Con
    {
        private bool b_Enable;
        private IList<IViewMenuItem> h_Views;


        /// <summary>
        /// Sets the defaults: no children, no views, enabled, and children not shown alone. The
        /// public constructor chains to it.
        /// </summary>
        private MenuItem()
        {
            this.MenuItems = new List<MenuItem>();
            h_Views = new List<IViewMenuItem>();
            ShowChildsOnly = false;
            b_Enable = true;
        }


        public virtual Type ViewType
        {
            get
            {
                return typeof(IViewMenuItem);
            }
        }


        public MenuItem(String     h_Label,
                        EventHandler h_clicked)
            :this()
        {
            Label = h_Label;
            // A null handler is skipped, so clicked may have no subscribers.
            if (h_clicked != null)
            {
                clicked += h_clicked;
            }
        }


        public bool ShowChildsOnly
        {
            get;
            set;
        }


        public String Label
        {
            get;
            set;
        }


        public event EventHandler clicked;
        public event EventHandler<EventArgsBool> enableChanged;


        private IList<MenuItem> MenuItems
        {
            get;
            set;
        }


        public virtual IMenuItem4View addView(IViewMenuItem h_Item)
        {
            // A view that is already attached is ignored, so it is not subscribed twice.
            if (!h_Views.Contains(h_Item))
            {
                h_Views.Add(h_Item);
                h_Item.clicked += fireClicked;

                // The current state is sent before subscribing, so the view matches before any
                // later change.
                h_Item.enable(this, new EventArgsBool(b_Enable));
                enableChanged += h_Item.enable;
            }
        
            return this;
        }


        public void fireClicked(object sender, EventArgs e)
        {
            if (clicked != null)
            {
                clicked(sender, e);
            }
        }


        public IMenuItem4Con setEnable(object sender, EventArgsBool e)
        {
            // The state is stored even when there are no subscribers, so views attached later
            // still start with it.
            b_Enable = e.Value;
            if (enableChanged != null)
            {
                enableChanged(sender, e);
            }
            return this;
        }


        public bool Enable
        {
            get
            {
                return b_Enable;
            }
        }


        public IMenuItem4Con addConMenuItem(params IMenuItem4Con[] h_IConMenuItems)
        {
            foreach (IMenuItem4Con h_IConMenuItem in h_IConMenuItems)
            {
                // Each item must be a MenuItem; any other implementation of IMenuItem4Con throws
                // InvalidCastException.
                this.MenuItems.Add((MenuItem)h_IConMenuItem);
            }

            return this;
        }


        public IList<IMenuItem4View> ViewMenuItems
        {
            get
            {
                // ToList makes a copy, so changing the returned list does not change the children.
                return this.MenuItems.ToList<IMenuItem4View>();
            }
        }


        public IList<IMenuItem4Con> ConMenuItems
        {
            get
            {
                return this.MenuItems.ToList<IMenuItem4Con>();
            }
        }
    }
}
