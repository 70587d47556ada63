/*
 * Firmware update dialog that other code drives and polls. requestInput clears the pending answer,
 * the first OK or Cancel click after that is recorded, and getInput reads it. mInput is touched
 * only under mLocker. setStatus sets the progress bar and buttons for each phase, and the window
 * refuses to close until setCloseAble(true) is called.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FxCom.modules.view.ProtocolFx
{
    public partial class FirmwareUpdateMsgBox : Form
    {
        /// <summary>
        /// ABORTED and CONFIRM also reset the bar to 0, while CANCEL_ONLY hides the bar but keeps
        /// its value.
        /// </summary>
        public enum Status
        {
            ABORTED,
            CONFIRM,
            BUSY,
            READY,
            CANCEL_ONLY
        }

        public enum Input
        {
            NONE,
            OK,
            CANCEL
        }

        //inputControl

        volatile bool mCloseAble;
        Input mInput;

        object mLocker;

        public FirmwareUpdateMsgBox()
        {
            InitializeComponent();

            mLocker = new object();

            // mCloseAble starts false, so this handler cancels every close attempt, including the
            // title-bar close, until setCloseAble(true) is called.
            this.Closing += delegate(Object s, CancelEventArgs e)
            {
                if (!mCloseAble)
                {
                    e.Cancel = true;
                }
            };
        }

        public void requestInput()
        {
            lock (mLocker)
            {
                mInput = Input.NONE;
            }
        }

        public Input getInput()
        {
            lock (mLocker)
            {
                return mInput;
            }
        }

        public void setStatus(Status status)
        {
            switch (status)
            {
                case Status.ABORTED:
                    barProgress.Visible = false;
                    barProgress.Value = 0;
                    btnCancel.Enabled = false;
                    btnOk.Enabled = true;
                    break;
                case Status.CONFIRM:
                    barProgress.Visible = false;
                    barProgress.Value = 0;
                    btnCancel.Enabled = true;
                    btnOk.Enabled = true;
                    break;
                case Status.BUSY:
                    barProgress.Visible = true;
                    btnCancel.Enabled = false;
                    btnOk.Enabled = false;
                    break;
                case Status.READY:
                    barProgress.Visible = true;
                    btnCancel.Enabled = false;
                    btnOk.Enabled = true;
                    break;

                case Status.CANCEL_ONLY:
                    barProgress.Visible = false;
                    btnCancel.Enabled = true;
                    btnOk.Enabled = false;
                    break;
            }
        }

        public void setText(String text)
        {
            lblStatus.Text = text;
        }

        public void setProgress(int percent)
        {
            //see url: http://www.codeproject.com/Articles/5823/Smooth-Animation-of-Progress-Bars

            barProgress.Maximum = 101;
            // Stepping one past the target and then back down makes the bar show the value at
            // once. Maximum is raised first so that percent + 1 is a legal value. percent must
            // stay within 0..100. For example, 100 sets Value to 101 under Maximum 101, then to
            // 100 under Maximum 100.
            barProgress.Value = percent + 1;

            barProgress.Value = percent;
            barProgress.Maximum = 100;
        }

        private void FirmwareUpdateMsgBox_Load(object sender, EventArgs e)
        {
        }

        public void setCloseAble(bool value)
        {
            this.mCloseAble = value;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            lock (mLocker)
            {
                // Only the first click after requestInput counts, and later clicks on either
                // button are ignored until requestInput is called again.
                if (mInput == Input.NONE)
                {
                    mInput = Input.CANCEL;
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            lock (mLocker)
            {
                if (mInput == Input.NONE)
                {
                    mInput = Input.OK;
                }
            }
        }
    }
}
