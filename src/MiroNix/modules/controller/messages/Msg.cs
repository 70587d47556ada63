/*
 * Static front end for one application-wide message container, created in the static constructor,
 * with send and show forwarding to it. Attaching a view through setIMessagesView builds a
 * "Messages" menu with show and delete entries and exposes it through Menu. Before that, Menu is
 * null.
 */
using System;

using MiroNix.modules.controller.inout;
using MiroNix.modules.controller.menu;
using MiroNix.modules.model.messages;
using MiroNix.modules.view.messages;


namespace MiroNix.modules.controller.messages
{
    public class Msg
    {
        private static MessageContainer h_MessageContainer;

        public static IMessageContainer Container
        {
            get
            {
                return Msg.h_MessageContainer;
            }
        }

        private static IMenuItem4Con h_Menu;
        public static IMenuItem4Con Menu
        {
            get { return Msg.h_Menu; }
        }

        static Msg()
        {
            Msg.h_MessageContainer = new MessageContainer();
        }

        public static void send(String Message, String Id)
        {
            Container.send(Message, Id);
        }

        public static void show()
        {
            Container.show();
        }

        public static void setIMessagesView(IMessagesView h_IMessagesView)
        {
            // A null view is ignored, leaving any earlier view and menu in place.
            if (h_IMessagesView != null)
            {
                Msg.h_MessageContainer.MessagesView = h_IMessagesView;

                // The cast selects the click-handler overload; the parent item has no action of
                // its own.
                IMenuItem4Con h_Menu = MenuFactory.newMenuItem("Messages", (EventHandler)null);
                h_Menu.addConMenuItem(
                     MenuFactory.newMenuItem("Show messages", h_IMessagesView.showMessageBox),
                     MenuFactory.newMenuItem("Delete messages", deleteMessages)
                 );
                Msg.h_Menu = h_Menu;
            }
        }
        private static void deleteMessages(Object sender, EventArgs e)
        {
            h_MessageContainer.delete(sender.ToString());
        }


        /// <summary>
        /// Returns a separate container that is not connected to the shared one or its view.
        /// </summary>
        public static IMessageContainer newMessageContainer()
        {
            return new MessageContainer();
        }
    }
}
