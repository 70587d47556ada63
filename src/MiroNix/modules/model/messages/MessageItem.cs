/*
 * A fixed message record holding a text, an id and a DeleteOld flag. MessageContainer.delete
 * creates items with empty text and the flag set; send creates them with the flag cleared.
 */
using System;


using MiroNix.modules.view.messages;


namespace MiroNix.modules.model.messages
{
    internal class MessageItem : IMessageItem
    {
        private String h_Message;
        private String h_Id;
        private bool b_DeleteOld;


        /// <summary>
        /// Builds an ordinary message with DeleteOld false.
        /// </summary>
        public MessageItem(String h_Message, String h_Id)
        {
            this.h_Message = h_Message;
            this.h_Id = h_Id;
            this.b_DeleteOld = false;
        }

        
        public MessageItem(String h_Message, String h_Id, bool b_DeleteOld)
        {
            this.h_Message = h_Message;
            this.h_Id = h_Id;
            this.b_DeleteOld = b_DeleteOld;
        }


        public String Message
        {
            get
            {
                return h_Message;
            }
        }


        public String Id
        {
            get
            {
                return h_Id;
            }
        }


        public bool DeleteOld
        {
            get
            {
                return b_DeleteOld;
            }
        }
    }
}
