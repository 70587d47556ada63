/*
 * Builds the designer controls in the constructor and exposes the read-only, non-wrapping message
 * text box and the freeze check box to outside code through two read-only properties.
 */
using System;
using System.Windows.Forms;

namespace MiroNix.modules.view.messages
{
    public partial class MessagesForm : Form
    {
        public MessagesForm()
        {
            InitializeComponent();
        }

        public TextBox MessagesBox { get { return this.TxtMessages; } }
        public CheckBox FreezeMessagesBox { get { return this.ChkFreeze; } }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void btn50_Click(object sender, EventArgs e)
        {

        }
    }
}
