/*
 * Drives a serial-attached light device from a background thread and provides a firmware update
 * path for it. Each cycle of action first gives the link to the nested FirmwareUpdate state
 * machine. When that is idle, checkAndOpenComPort opens or reopens the selected port. The first
 * frame after a reset identifies the device with V? and picks a SupportLevel, and the matching
 * protocol method then alternates reads of device state with writes of values changed in the GUI.
 * Commands are ASCII text closed by a carriage return, and replies echo the command before the
 * value; all of it passes through the shared aru8_WriteBuffer, aru8_ReadBuffer and RIndex. A
 * malformed reply disposes h_Serial, and actionPriorities throws QuitDataFrameException to cut a
 * frame short when the port selection changes or a forced action is pending.
 */
using MiroNix.globals.ExtensionMethods;
using MiroNix.modules.controller.basE91;
using MiroNix.modules.controller.inout;
using MiroNix.modules.controller.menu;
using MiroNix.modules.controller.messages;
using MiroNix.modules.controller.serial;
using MiroNix.modules.controller.threadmanager;
using FxCom.modules.model.ProtocolFx;
using FxCom.modules.view.ProtocolFx;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace FxCom.modules.controller.ProtocolFx
{
    /// <summary>
    /// Owns the serial link, the last known device state and the GUI bindings. All device traffic
    /// runs on the thread started by startThread, which calls action, so the buffers, RIndex and
    /// the b_/i_ state fields are only touched from that thread, apart from the GUI event that
    /// forces a cycle.
    /// </summary>
    class FxConnection
    {

        /*
         *  MEMBERS
         */

        #region MEMBERS

        private IForcedThread h_ForcedThread;
        private IComSelector h_ComSelector;
        /// <summary>
        /// Current link, or null when no port is selected. checkAndOpenComPort replaces it,
        /// protocol errors call Dispose on it, and FirmwareUpdate reaches into it directly through
        /// mFx during an update.
        /// </summary>
        private ISerial h_Serial;
        //
        private IInOutIntPusher h_TrimMinCurrentPusher;
        private IInOutIntPusher h_BrightnessPusher;
        private IInOutInt h_BrightnessOut;
        private IInOutBoolPusher h_OnOffPusher;
        private IInOutBool h_OnOffOut;
        private IInOutBoolPusher h_PanelLockPusher;
        //
        private IInOutBoolPusher h_TrimMinCurrentActivePusher;
        private IInOutBoolPusher h_TrimMinCurrentSavePusher;
        private IInOutBoolPusher h_TrimMinCurrentCancelPusher;
        //
        private IInOutBoolPusher h_StrobeEnablePusher;
        private IInOutBoolPusher h_StrobeRunPusher;
        private IInOutIntPusher h_StrobeBrightnessPusher;
        private IInOutInt h_StrobeBrightnessOut;
        private IInOutIntPusher h_StrobePulsePusher;
        private IInOutIntPusher h_StrobePeriodePusher;
        //
        private IInOutString h_DeviceOut;
        private IInOutString h_PortStatusOut;
        private IInOutString h_ErrorReports;
        private IInOutBool h_LightGuideOk;
        private IInOutBool h_TempOk;
        //
        private IInOutBoolPusher h_EnablePanelLock;
        private IInOutBoolPusher h_EnableStateView;
        private IInOutBoolPusher h_EnableShutter;
        private IInOutBoolPusher h_EnableBrightness;
        private IInOutBoolPusher h_EnableOther;
        private IInOutBoolPusher h_EnableTrimMinCurrent;
        //
        private FirmwareUpdate h_FirmwareUpdate;

        #region FIRMWARE UPDATE

        /// <summary>
        /// State machine that installs a new device application over the same serial link. action
        /// calls engrossSerialAction once per thread cycle. Each state handler either moves mStatus
        /// forward and returns true, so the next state runs in the same call, or returns false to
        /// wait for the next cycle. All public entry points lock mLocker, because the menu click
        /// and the background thread both change mStatus.
        /// </summary>
        public class FirmwareUpdate
        {

            /// <summary>
            /// Normal path order: UPDATE_INTEND, CONFIRM, RECONNECT_TO_BOOTLOADER, PRE_UPDATE,
            /// UPDATE, POST_UPDATE, CHECK, PROGRAM, RECONNECT_TO_FIRMWARE, DONE, then back to IDLE.
            /// ABORTED is reached from abort and also returns to IDLE once the user answers.
            /// </summary>
            private enum Status
            {
                IDLE,
                UPDATE_INTEND,
                CONFIRM,
                RECONNECT_TO_BOOTLOADER,
                PRE_UPDATE,
                UPDATE,
                POST_UPDATE,
                CHECK,
                PROGRAM,
                RECONNECT_TO_FIRMWARE,
                DONE,
                ABORTED,
                DEMO_MODE
            }

            /// <summary>
            /// Phase selector for totalProgressPercent; each phase maps its own 0 to 1 progress
            /// onto a separate band of the overall percentage.
            /// </summary>
            private enum ProgressStatus
            {
                DATA,
                CHECK,
                PROGRAM,
                FINISHED
            }

            #region STATIC MEMBERS

            /// <summary>
            /// Built once in the static constructor. setTypeVersion picks the first pack whose
            /// application or bootloader list contains the reported type-version string exactly.
            /// </summary>
            private static UpdatePack[] updatePacks;

            /// <summary>
            /// Each pack couples an embedded application image with its target type-version and the
            /// type-version strings, both application and bootloader ones, from which that image
            /// may be installed.
            /// </summary>
            static FirmwareUpdate()
            {
                updatePacks = new UpdatePack[]
                    {
                        new UpdatePack() {DeviceApplication = Resources.DeviceApplicationBins.application63374300v1_01, TypeVersion = "F5000MED v1.01", UpdateAbleTypeVersions = new string[]{"F5000MED v0.18", "F5000MED v0.19", "F5000MED v0.20", "F5000MED v1.00" }, UpdateAbleBootloaderTypeVersions = new string[] { "BL F5000MED v1.08", "BL F5000MED v1.09", "BL F5000MED v1.10", "BL F5000MED v1.11" } },
                        new UpdatePack() {DeviceApplication = Resources.DeviceApplicationBins.application63374305v1_02, TypeVersion = "F5100IND v1.02", UpdateAbleTypeVersions = new string[]{"F5100IND v1.00", "F5100IND v1.01" }, UpdateAbleBootloaderTypeVersions = new string[] { "BL F5100IND v1.00", "BL F5100IND v1.01" } }
                    };
            }

            /// <summary>
            /// Lists the target type-version of every pack, one per line, in the order of
            /// updatePacks.
            /// </summary>
            public static string UpdatePacksDescription
            {
                get
                {
                    StringBuilder build = new StringBuilder();
                    foreach (var e in updatePacks)
                        build.AppendLine(e.TypeVersion);

                    return build.ToString();
                }
            }

            #endregion STATIC MEMBERS

            public readonly string[] mUpdateAbleBootloaderTypeVersions = new string[] {
                "BL F5000MED v1.08", "BL F5000MED v1.09" };

            /// <summary>
            /// Pack chosen for the connected device; null when the reported type-version is in no
            /// pack's lists. It decides whether the menu item is enabled and whether tryUpdate
            /// starts anything.
            /// </summary>
            private UpdatePack activeUpdatePack;
            private string mTypeVersion;
            private bool mSerialValid;
            private IMenuItem4Con mMenuItem;
            /// <summary>
            /// Current state, read and written under mLocker.
            /// </summary>
            private Status mStatus;
            private object mLocker;
            private Control mMainForm;
            private FirmwareUpdateMsgBox mMsgBox;
            /// <summary>
            /// Last computed overall percentage; it is also read inside BeginInvoke lambdas on the
            /// UI thread after the background thread has moved on.
            /// </summary>
            private int mProgress;
            private FxConnection mFx;
            /// <summary>
            /// Number of bytes of mDeviceApplication already encoded and handed to the serial link.
            /// It carries over between cycles, so actionUpdate resumes where it stopped.
            /// </summary>
            private int mDataCounter;
            /// <summary>
            /// When getBytesToWrite reports this many or more pending output bytes after a write,
            /// actionUpdate yields until the next cycle.
            /// </summary>
            private readonly int MAX_BYTES_TO_WRITE = 512;
            /// <summary>
            /// Minimum buffer space the device must report in a BUFSIZE line before another block
            /// is sent.
            /// </summary>
            private readonly int BUFSIZE_RESERVE = 200;
            /// <summary>
            /// Minimum interval between progress updates posted to the UI during the data stream.
            /// </summary>
            private readonly int INVOKE_CYCLE_MILLIS = 30;
            /// <summary>
            /// Used both as the pause between reconnect attempts and as the quiet time after the
            /// output buffer drains in actionPostUpdate.
            /// </summary>
            private readonly int DATASTREAM_POST_MILLIS = 100;
            private const int BRG_VALUE_9600 = 1666; // setBoudRate(9600) -> DATA-Command */
            private const int BRG_VALUE_57600 = 277; // setBoudRate(57600) -> DATA-Command */
            private readonly int STATUS_IDLE = 0;
            private readonly int STATUS_DATA = 1;
            /// <summary>
            /// Sent as the argument of the DATA command; the device must echo back the same number,
            /// otherwise the link is disposed.
            /// </summary>
            private int mBrgValue = BRG_VALUE_57600;
            /// <summary>
            /// Baud rate used for normal commands; the data stream runs at mBoudrateUpdate, and
            /// actionPostUpdate switches back before CHECK.
            /// </summary>
            private int mBoudrateStandard = 9600;
            private int mBoudrateUpdate = 57600;
            /// <summary>
            /// Shared timer. actionPreUpdate starts it for progress throttling, actionUpdate
            /// restarts it and finally sets it to null, and actionPostUpdate then reuses the null
            /// value as a signal to start a new quiet-period timer.
            /// </summary>
            private Stopwatch mStopWatch;
            private byte[] mDeviceApplication;
            private BasE91 mBasE91;


            /// <summary>
            /// Maps partial progress of one phase onto the whole bar. Values above 1 are clamped.
            /// DATA spans 1..35, CHECK 35..60 and PROGRAM 60..99, and FINISHED or any other value
            /// gives 100. Example: DATA at 0.5 gives (int)(0.5*34)+1 = 18, and CHECK at 0.4 gives
            /// (int)(0.4*25)+35 = 45.
            /// </summary>
            private int totalProgressPercent(ProgressStatus progressStatus, double partialProgress)
            {
                if (partialProgress > 1)
                    partialProgress = 1;

                switch (progressStatus)
                {
                    case ProgressStatus.DATA:
                        return ((int)(partialProgress * 34)) + 1;
                    case ProgressStatus.CHECK:
                        return ((int)(partialProgress * 25)) + 35;
                    case ProgressStatus.PROGRAM:
                        return ((int)(partialProgress * 39)) + 60;
                    default:
                        return 100;
                }
            }

            /// <summary>
            /// Starts in IDLE with no pack and an empty type-version; setTypeVersion fills these in
            /// on each polling cycle.
            /// </summary>
            public FirmwareUpdate(FxConnection fx, Form mainForm)
            {
                mFx = fx;
                mMainForm = mainForm;
                this.activeUpdatePack = null;
                mTypeVersion = "";
                mLocker = new object();
                mStatus = Status.IDLE;
                mMsgBox = new FirmwareUpdateMsgBox();
            }


            /// <summary>
            /// Called at the end of every polling cycle with the shown device name, which is "-"
            /// when no device is connected. It reselects the pack by exact string match, and if the
            /// menu item already exists it enables the item only when a pack was found.
            /// </summary>
            public void setTypeVersion(string typeVersion)
            {
                lock (mLocker)
                {
                    mTypeVersion = typeVersion;
                    this.activeUpdatePack = null;
                    foreach (var item in updatePacks)
                    {
                        if (item.UpdateAbleTypeVersions.Contains(typeVersion)
                                || item.UpdateAbleBootloaderTypeVersions.Contains(typeVersion))
                        {
                            this.activeUpdatePack = item;
                            break;
                        }
                    }
                    if (mMenuItem != null)
                    {
                        mMenuItem.setEnable(this, new MiroNix.globals.Events.EventArgsBool(this.activeUpdatePack != null));
                    }
                }

            }

            /// <summary>
            /// Runs the state machine for one thread cycle and returns whether it owns the link. It
            /// returns false only from IDLE, so normal polling runs; otherwise action skips
            /// polling. mSerialValid is refreshed from the link on entry, and most states abort
            /// when it is false.
            /// </summary>
            public bool engrossSerialAction(ISerial serial)
            {

                lock (mLocker)
                {
                    mSerialValid = false;
                    if (serial != null && serial.Valid)
                    {
                        mSerialValid = true;
                    }

                    bool repeat = false;

                    do
                    {

                        try
                        {
                            // Handlers that return true have changed mStatus and want it run
                            // immediately. A handler that reaches IDLE (cancel or finished)
                            // returns true, so the loop runs the IDLE case and this method returns
                            // false in the same call, letting polling resume at once.
                            switch (mStatus)
                            {
                                case Status.IDLE:
                                    return false;
                                case Status.UPDATE_INTEND:
                                    repeat = actionUpdateIntend();
                                    break;
                                case Status.CONFIRM:
                                    repeat = actionConfirm();
                                    break;
                                case Status.RECONNECT_TO_BOOTLOADER:
                                    repeat = actionReconnectToBootloader();
                                    break;
                                case Status.PRE_UPDATE:
                                    repeat = actionPreUpdate();
                                    break;
                                case Status.UPDATE:
                                    repeat = actionUpdate();
                                    break;
                                case Status.POST_UPDATE:
                                    repeat = actionPostUpdate();
                                    break;
                                case Status.CHECK:
                                    repeat = actionCheck();
                                    break;
                                case Status.PROGRAM:
                                    repeat = actionProgram();
                                    break;
                                case Status.RECONNECT_TO_FIRMWARE:
                                    repeat = actionReconnectToFirmware();
                                    break;
                                case Status.DONE:
                                    repeat = actionDone();
                                    break;
                                case Status.ABORTED:
                                    repeat = actionAborted();
                                    break;
                                case Status.DEMO_MODE:
                                    repeat = actionDemoMode();
                                    break;
                                default:
                                    mStatus = Status.IDLE;
                                    repeat = true;
                                    break;
                            }
                        }
                        catch (MiroNix.modules.controller.serial.SerialDisposedException e)
                        {
                            // A disposed link during a handler marks the serial link invalid and
                            // reruns the current state. Most handlers then call abort, and ABORTED
                            // returns false until the user answers, which ends the loop.
                            mSerialValid = false;
                            repeat = true;
                        }
                    } while (repeat == true);

                    return true;
                }
            }


            /// <summary>
            /// Shows the confirmation dialog synchronously on the UI thread and hides the main
            /// window. It then moves to CONFIRM only with a valid link and a chosen pack, and
            /// otherwise aborts. It always returns false, so the answer is read on a later cycle.
            /// </summary>
            private bool actionUpdateIntend()
            {

                mMainForm.Invoke(new System.Action(() =>
                {
                    mMsgBox.Location = mMainForm.Location;
                    mMsgBox.setCloseAble(false);
                    mMsgBox.Show();
                    mMsgBox.Location = mMainForm.Location;
                    mMsgBox.setStatus(FirmwareUpdateMsgBox.Status.CONFIRM);
                    mMsgBox.requestInput();

                    // A type-version found in the bootloader list means the device is already in
                    // its bootloader, so no current firmware version is shown in the question.
                    if (this.activeUpdatePack.UpdateAbleBootloaderTypeVersions.Contains(mTypeVersion))
                    {
                        mMsgBox.setText("Update firmware to \"" + this.activeUpdatePack.TypeVersion + "\"?");
                    }
                    else
                    {
                        mMsgBox.setText("Update firmware \"" + mTypeVersion.Trim() + "\" to \"" + this.activeUpdatePack.TypeVersion + "\"?");
                    }
                    // The main window stays disabled and hidden until a cancel, abort
                    // acknowledgement or finished update calls Enabled and Visible again.
                    mMainForm.Enabled = false;
                    mMainForm.Visible = false;

                }));

                if (mSerialValid == true)
                {
                    if (this.activeUpdatePack != null)
                    {
                        mStatus = Status.CONFIRM;
                    }
                    else
                    {
                        abort("Update not possible for \"" + mTypeVersion + "\"");
                    }
                }
                else
                {
                    abort("Update not possible - Check serial connection - ERROR:01");
                }
                return false;
            }


            /// <summary>
            /// Polled every cycle until the user answers. With NONE it returns false and
            /// stays in CONFIRM.
            /// </summary>
            private bool actionConfirm()
            {

                // Checked on every poll while waiting, so losing the link during the dialog ends
                // in abort instead of waiting forever.
                if (mSerialValid == false)
                {
                    abort("Update not possible - Check serial connection - ERROR:02");
                    return false;
                }


                switch (mMsgBox.getInput())
                {
                    case FirmwareUpdateMsgBox.Input.OK:


                        mMainForm.Invoke(new System.Action(() =>
                        {
                            mMsgBox.setStatus(FirmwareUpdateMsgBox.Status.BUSY);
                            mMsgBox.setText("Starting bootloader ...");
                        }));

                        // BTLOADER1 asks the device to restart into its bootloader. The reply must
                        // echo BTLOADER and then report 1, otherwise the update aborts before
                        // anything is written.
                        byte[] bootloader_check = mFx.ascii.GetBytes("BTLOADER");
                        mFx.writeCommand(mFx.aru8_WriteBuffer, ArrayEx.ConcatArrays<byte>(bootloader_check, mFx.ascii.GetBytes("1")));
                        mFx.RIndex = 0;
                        mFx.readCommand(mFx.aru8_ReadBuffer, bootloader_check, ref mFx.RIndex);
                        if (mFx.readDecimal(mFx.aru8_ReadBuffer, ref mFx.RIndex) != 1)
                        {
                            abort("BTLOADER failure - ERROR:50");
                            return false;
                        }

                        // Gives the device time to restart before the port is dropped.
                        System.Threading.Thread.Sleep(300);

                        mMainForm.Invoke(new System.Action(() =>
                        {
                            mMsgBox.setStatus(FirmwareUpdateMsgBox.Status.BUSY);
                            mMsgBox.setText("Connecting to bootloader ...");
                        }));

                        // Disposing the link forces RECONNECT_TO_BOOTLOADER to open the port
                        // again, through checkAndOpenComPort, against the restarted device.
                        // Returning false delays that to the next cycle.
                        mStatus = Status.RECONNECT_TO_BOOTLOADER;
                        mFx.h_Serial.Dispose();
                        return false;

                    // Cancel restores the main window and returns true, so engrossSerialAction
                    // runs IDLE and hands the link back to polling in this same call.
                    case FirmwareUpdateMsgBox.Input.CANCEL:
                        mMainForm.Invoke(new System.Action(() =>
                        {
                            mMainForm.Enabled = true;
                            mMainForm.Visible = true;
                            mMsgBox.Hide();
                        }));
                        mStatus = Status.IDLE;

                        return true;
                    default:
                        break;
                }

                return false;
            }

            /// <summary>
            /// Blocks the thread until the device answers BTLOADER? with 1 or the user cancels. It
            /// then sends DATA with the baud-rate value, switches the local port to mBoudrateUpdate
            /// and moves to PRE_UPDATE. SerialDisposedException is swallowed inside the loop, so
            /// failed attempts simply retry.
            /// </summary>
            private bool actionReconnectToBootloader()
            {

                bool fxFound = false;
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();
                do
                {
                    try
                    {

                        // After 2 seconds without an answer, the replug prompt is shown once.
                        // Stopping the stopwatch marks it as shown, while ElapsedMilliseconds
                        // stays above 2000, so later passes keep checking for cancel.
                        if (stopWatch.ElapsedMilliseconds > 2000)
                        {
                            if (stopWatch.IsRunning)
                            {
                                mMainForm.Invoke(new System.Action(() =>
                                {
                                    mMsgBox.setStatus(FirmwareUpdateMsgBox.Status.CANCEL_ONLY);
                                    mMsgBox.setText("Please plug out USB from device, wait one second, and plug in again ...");
                                    mMsgBox.requestInput();
                                }));
                                stopWatch.Stop();
                            }

                            if (mMsgBox.getInput() == FirmwareUpdateMsgBox.Input.CANCEL)
                            {
                                mMainForm.Invoke(new System.Action(() =>
                                {
                                    mMainForm.Enabled = true;
                                    mMainForm.Visible = true;
                                    mMsgBox.Hide();
                                }));
                                mStatus = Status.IDLE;
                                return true;
                            }
                        }


                        // Each attempt waits 100 ms, then lets checkAndOpenComPort reopen the
                        // port. That also calls resetProtocol, so normal polling re-identifies the
                        // device after the update.
                        System.Threading.Thread.Sleep(DATASTREAM_POST_MILLIS);

                        mFx.checkAndOpenComPort();
                        if (mFx.h_Serial != null)
                        {
                            byte[] bootloader_check = mFx.ascii.GetBytes("BTLOADER");
                            mFx.writeCommand(mFx.aru8_WriteBuffer, ArrayEx.ConcatArrays<byte>(bootloader_check, mFx.ascii.GetBytes("?")));
                            mFx.RIndex = 0;
                            mFx.readCommand(mFx.aru8_ReadBuffer, bootloader_check, ref mFx.RIndex);
                            // Only an answer of 1 counts as the bootloader; any other value keeps
                            // looping.
                            if (mFx.readDecimal(mFx.aru8_ReadBuffer, ref mFx.RIndex) == 1)
                            {
                                mSerialValid = true;
                                fxFound = true;
                            }
                        }
                    }
                    catch (MiroNix.modules.controller.serial.SerialDisposedException e)
                    {
                    }

                } while (fxFound == false);


                mMainForm.Invoke(new System.Action(() =>
                {
                    mMsgBox.setStatus(FirmwareUpdateMsgBox.Status.BUSY);
                    mMsgBox.setText("Updating ...");
                }));

                // The image comes from the pack chosen when the update started; setTypeVersion
                // keeps running during the update but only changes activeUpdatePack.
                mDeviceApplication = activeUpdatePack.DeviceApplication;

                byte[] data_check = mFx.ascii.GetBytes("DATA");
                // Example: with mBrgValue 277 the command sent is DATA277 followed by a carriage
                // return, and the reply must be DATA277. A mismatch disposes the link, which the
                // next state sees as an invalid link.
                mFx.writeCommand(mFx.aru8_WriteBuffer, ArrayEx.ConcatArrays<byte>(data_check, mFx.ascii.GetBytes(mBrgValue.ToString())));
                mFx.RIndex = 0;
                mFx.readCommand(mFx.aru8_ReadBuffer, data_check, ref mFx.RIndex);
                if (mFx.readDecimal(mFx.aru8_ReadBuffer, ref mFx.RIndex) != mBrgValue)
                {
                    mFx.h_Serial.Dispose();
                }

                // From here the device is expected to take the data stream, so cancel is no longer
                // offered; later failures only go through abort.
                mDataCounter = 0;
                mProgress = 0; // ===> Point of no return!
                mStopWatch = null;
                // Only the local port speed changes here; the device was told its new speed by the
                // DATA command above.
                mFx.h_Serial.setBoudRate(mBoudrateUpdate);
                mStatus = Status.PRE_UPDATE;
                return true;
            }

            /// <summary>
            /// Prepares the stream at the new speed: it clears stale input, allows 10 seconds for
            /// replies, waits for one full line from the device, then starts the progress timer and
            /// a fresh BasE91 encoder for actionUpdate.
            /// </summary>
            private bool actionPreUpdate()
            {

                if (mSerialValid == false)
                {
                    abort("Update not possible - Check serial connection - ERROR:03");
                    return false;
                }

                mFx.h_Serial.discardInBuffer();
                mFx.h_Serial.setReadTimeOut(10000);
                mFx.RIndex = 0;
                // Its content is ignored; the read only consumes the first line so that later
                // BUFSIZE reads start on a line boundary.
                mFx.readString(mFx.aru8_ReadBuffer, ref mFx.RIndex);
                mStopWatch = new Stopwatch();
                mStopWatch.Start();

                mBasE91 = new BasE91();
                mStatus = Status.UPDATE;
                return true;
            }

            /// <summary>
            /// Returns the free buffer space the device reports. It discards queued input, skips
            /// the rest of the current line with readString, then reads a fresh BUFSIZE reply from
            /// the start of the read buffer and parses its number.
            /// </summary>
            private int obtainBufsize()
            {
                mFx.h_Serial.discardInBuffer();
                mFx.RIndex = 0;
                mFx.readString(mFx.aru8_ReadBuffer, ref mFx.RIndex);
                mFx.RIndex = 0;
                byte[] bufsize_check = mFx.ascii.GetBytes("BUFSIZE");
                mFx.readCommand(mFx.aru8_ReadBuffer, bufsize_check, ref mFx.RIndex);
                return mFx.readDecimal(mFx.aru8_ReadBuffer, ref mFx.RIndex);
            }

            /// <summary>
            /// Streams the image in blocks, one or more per cycle. Before each block the device
            /// must report at least BUFSIZE_RESERVE free; otherwise the method yields. It returns
            /// false while data remains, and true once the terminating line is sent and the state
            /// becomes POST_UPDATE.
            /// </summary>
            private bool actionUpdate()
            {

                if (mSerialValid == false)
                {
                    abort("Update not possible - Check serial connection - ERROR:04");
                    return false;
                }

                while (mDataCounter < mDeviceApplication.Length)
                {

                    // Too little device space: stop for this cycle. mDataCounter keeps the
                    // position, so the next cycle resumes with the same encoder.
                    if (obtainBufsize() < BUFSIZE_RESERVE)
                    {
                        return false;
                    }

                    int writeBufIndex = 0;

                    // Source bytes per pass are half of the write buffer space left, minus 2 bytes
                    // kept in reserve, and never more than what remains. Example with 1000 bytes
                    // left: the first pass takes (256-2-0)/2 = 127. If that pass wrote 160 encoded
                    // bytes, the next one takes (256-2-160)/2 = 47, and the loop stops once fewer
                    // than 2 bytes of space are free.
                    int numberWordsToEncode = (mFx.aru8_WriteBuffer.Length - 2 - writeBufIndex) / 2;
                    int remainingDeviceBytes = mDeviceApplication.Length - mDataCounter;
                    numberWordsToEncode = Math.Min(numberWordsToEncode, remainingDeviceBytes);
                    while (numberWordsToEncode > 0)
                    {
                        int encodedBytes = mBasE91.encode(mDeviceApplication, mDataCounter, numberWordsToEncode, mFx.aru8_WriteBuffer, writeBufIndex);
                        writeBufIndex += encodedBytes;
                        mDataCounter += numberWordsToEncode;

                        numberWordsToEncode = (mFx.aru8_WriteBuffer.Length - 2 - writeBufIndex) / 2;
                        remainingDeviceBytes = mDeviceApplication.Length - mDataCounter;
                        numberWordsToEncode = Math.Min(numberWordsToEncode, remainingDeviceBytes);
                    }
                    // After the last source byte, encEnd appends the encoder's closing output to
                    // the same block.
                    if (mDataCounter >= (mDeviceApplication.Length))
                    {
                        writeBufIndex += mBasE91.encEnd(mFx.aru8_WriteBuffer, writeBufIndex);
                    }



                    // The block is written raw, with no carriage return; the stream ends with the
                    // empty command sent after the loop.
                    mFx.h_Serial.writeBytes(mFx.aru8_WriteBuffer, writeBufIndex);


                    // Progress counts encoded source bytes minus bytes still waiting in the output
                    // queue. Example: 10000-byte image, 5000 encoded, 0 pending gives 5001/10001 ≈
                    // 0.5, which shows as 18%.
                    int bytesPending = mFx.h_Serial.getBytesToWrite();
                    if (mStopWatch.ElapsedMilliseconds > INVOKE_CYCLE_MILLIS)
                    {
                        mStopWatch.Restart();
                        mProgress = totalProgressPercent(ProgressStatus.DATA, (double)(mDataCounter + 1 - bytesPending) / (mDeviceApplication.Length + 1));

                        mMainForm.BeginInvoke(new System.Action(() =>
                        {
                            mMsgBox.setProgress(mProgress);
                            mMsgBox.setText("Updating ... " + mProgress.ToString() + "%");
                        }));
                    }

                    // Too much queued output: yield so the port can drain before the next BUFSIZE
                    // check.
                    if (bytesPending >= MAX_BYTES_TO_WRITE)
                    {
                        return false;
                    }
                }

                // An empty command sends only the carriage return, which ends the BasE91 stream.
                mFx.writeCommand(mFx.aru8_WriteBuffer, mFx.ascii.GetBytes(""));
                int output = mFx.h_Serial.getBytesToWrite();

                mProgress = totalProgressPercent(ProgressStatus.DATA, (mDataCounter + 1 - (double)output) / (mDeviceApplication.Length + 1));

                mMainForm.BeginInvoke(new System.Action(() =>
                {
                    mMsgBox.setProgress(mProgress);
                    mMsgBox.setText("Updating ... " + mProgress.ToString() + "%");
                }));

                mStopWatch = null;
                mStatus = Status.POST_UPDATE;
                return true;
            }

            /// <summary>
            /// Waits until the output queue is empty and then at least DATASTREAM_POST_MILLIS more.
            /// It then returns to the standard speed, sends CHECK1 and moves to CHECK. The first
            /// empty-queue poll only starts the timer.
            /// </summary>
            private bool actionPostUpdate()
            {

                if (mSerialValid == false)
                {
                    abort("Update not possible - Check serial connection - ERROR:05");
                    return false;
                }

                // Still sending: wait for the next cycle.
                if (mFx.h_Serial.getBytesToWrite() > 0)
                {
                    return false;
                }
                else
                {
                    if (mStopWatch != null)
                    {
                        if (mStopWatch.ElapsedMilliseconds < DATASTREAM_POST_MILLIS)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        mStopWatch = new Stopwatch();
                        mStopWatch.Start();
                        return false;
                    }
                }

                // Input received at the old speed is dropped before the speed changes, so the
                // CHECK reply is read cleanly.
                mFx.h_Serial.discardInBuffer();
                mFx.h_Serial.setBoudRate(mBoudrateStandard);

                byte[] check_check = mFx.ascii.GetBytes("CHECK");
                // The device must confirm CHECK1 with 1; otherwise the link is disposed and CHECK
                // aborts on the next pass.
                mFx.writeCommand(mFx.aru8_WriteBuffer, ArrayEx.ConcatArrays<byte>(check_check, mFx.ascii.GetBytes("1")));
                mFx.RIndex = 0;
                mFx.readCommand(mFx.aru8_ReadBuffer, check_check, ref mFx.RIndex);
                if (mFx.readDecimal(mFx.aru8_ReadBuffer, ref mFx.RIndex) != 1)
                {
                    mFx.h_Serial.Dispose();
                }

                mStatus = Status.CHECK;
                return true;

            }

            /// <summary>
            /// Polls CHECK? once per cycle. A result of 0 aborts, values below 100 are shown as
            /// CHECK progress, and 100 or more sends UPDATE1 with a 10 second reply timeout and
            /// moves to PROGRAM.
            /// </summary>
            private bool actionCheck()
            {

                if (mSerialValid == false)
                {
                    abort("Update not possible - Check serial connection - ERROR:06");
                    return false;
                }

                byte[] check_check = mFx.ascii.GetBytes("CHECK");
                mFx.writeCommand(mFx.aru8_WriteBuffer, ArrayEx.ConcatArrays<byte>(check_check, mFx.ascii.GetBytes("?")));
                mFx.RIndex = 0;
                mFx.readCommand(mFx.aru8_ReadBuffer, check_check, ref mFx.RIndex);
                // Example: resultCode 40 gives 35 + (int)(0.40*25) = 45%.
                int resultCode = mFx.readDecimal(mFx.aru8_ReadBuffer, ref mFx.RIndex);
                if (resultCode == 0)
                {
                    abort("Data-check failure - ERROR:07");
                    return false;
                }
                else if (resultCode < 100)
                {
                    mProgress = totalProgressPercent(ProgressStatus.CHECK, (resultCode / 100.0));
                    mMainForm.BeginInvoke(new System.Action(() =>
                    {
                        mMsgBox.setProgress(mProgress);
                        mMsgBox.setText("Updating ... " + mProgress.ToString() + "%");
                    }));
                    return false;
                }
                else
                {
                    // UPDATE1 starts writing the checked image; the device must echo UPDATE and
                    // report 1.
                    byte[] update_check = mFx.ascii.GetBytes("UPDATE");
                    mFx.writeCommand(mFx.aru8_WriteBuffer, ArrayEx.ConcatArrays<byte>(update_check, mFx.ascii.GetBytes("1")));
                    mFx.RIndex = 0;
                    mFx.readCommand(mFx.aru8_ReadBuffer, update_check, ref mFx.RIndex);
                    if (mFx.readDecimal(mFx.aru8_ReadBuffer, ref mFx.RIndex) != 1)
                    {
                        mFx.h_Serial.Dispose();
                    }
                    mFx.h_Serial.setReadTimeOut(10000);
                    mStatus = Status.PROGRAM;
                    return true;
                }
            }

            /// <summary>
            /// Sends nothing and waits for the UPDATE status lines the device reports while
            /// writing. 0 aborts, values below 100 show PROGRAM progress, and 100 or more sends
            /// BTLOADER0 to leave the bootloader, disposes the link and moves to
            /// RECONNECT_TO_FIRMWARE.
            /// </summary>
            private bool actionProgram()
            {

                if (mSerialValid == false)
                {
                    abort("Update not possible - Check serial connection - ERROR:08");
                    return false;
                }

                // The 10 second read timeout set in actionCheck bounds how long each wait for a
                // status line can take.
                byte[] update_check = mFx.ascii.GetBytes("UPDATE");
                mFx.RIndex = 0;
                mFx.readCommand(mFx.aru8_ReadBuffer, update_check, ref mFx.RIndex);
                int resultCode = mFx.readDecimal(mFx.aru8_ReadBuffer, ref mFx.RIndex);

                if (resultCode == 0)
                {
                    abort("Program failure - ERROR:09");
                    return false;
                }
                else if (resultCode < 100)
                {
                    mProgress = totalProgressPercent(ProgressStatus.PROGRAM, (resultCode / 100.0));
                    mMainForm.BeginInvoke(new System.Action(() =>
                    {
                        mMsgBox.setProgress(mProgress);
                        mMsgBox.setText("Updating ... " + mProgress.ToString() + "%");
                    }));
                    return false;
                }
                else
                {
                    // Sets 100% here; the UI shows it once reconnecting to the firmware succeeds.
                    mProgress = totalProgressPercent(ProgressStatus.FINISHED, 1);

                    mMainForm.Invoke(new System.Action(() =>
                               {
                                   mMsgBox.setStatus(FirmwareUpdateMsgBox.Status.BUSY);
                                   mMsgBox.setText("Starting firmware ...");
                               }));

                    // BTLOADER0 must be answered with 0; any other answer aborts, and the device
                    // stays in its bootloader.
                    update_check = mFx.ascii.GetBytes("BTLOADER");
                    mFx.writeCommand(mFx.aru8_WriteBuffer, ArrayEx.ConcatArrays<byte>(update_check, mFx.ascii.GetBytes("0")));
                    mFx.RIndex = 0;
                    mFx.readCommand(mFx.aru8_ReadBuffer, update_check, ref mFx.RIndex);
                    if (mFx.readDecimal(mFx.aru8_ReadBuffer, ref mFx.RIndex) != 0)
                    {
                        abort("BTLOADER failure - ERROR:52");
                        return false;
                    }

                    System.Threading.Thread.Sleep(300);

                    mMainForm.Invoke(new System.Action(() =>
                    {
                        mMsgBox.setStatus(FirmwareUpdateMsgBox.Status.BUSY);
                        mMsgBox.setText("Connecting to firmware ...");
                    }));

                    mStatus = Status.RECONNECT_TO_FIRMWARE;
                    mFx.h_Serial.Dispose();
                    return false;
                }
            }

            /// <summary>
            /// Same reconnect loop as actionReconnectToBootloader, with the same 2 second replug
            /// prompt and cancel path. It differs in that success needs BTLOADER? to answer 0,
            /// meaning the application is running.
            /// </summary>
            private bool actionReconnectToFirmware()
            {

                bool fxFound = false;
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();
                do
                {
                    try
                    {

                        if (stopWatch.ElapsedMilliseconds > 2000)
                        {
                            if (stopWatch.IsRunning)
                            {
                                mMainForm.Invoke(new System.Action(() =>
                                {
                                    mMsgBox.setStatus(FirmwareUpdateMsgBox.Status.CANCEL_ONLY);
                                    mMsgBox.setText("Please plug out USB from device, wait one second, and plug in again ...");
                                    mMsgBox.requestInput();
                                }));
                                stopWatch.Stop();
                            }

                            if (mMsgBox.getInput() == FirmwareUpdateMsgBox.Input.CANCEL)
                            {
                                mMainForm.Invoke(new System.Action(() =>
                                {
                                    mMainForm.Enabled = true;
                                    mMainForm.Visible = true;
                                    mMsgBox.Hide();
                                }));
                                mStatus = Status.IDLE;
                                return true;
                            }
                        }

                        System.Threading.Thread.Sleep(DATASTREAM_POST_MILLIS);

                        mFx.checkAndOpenComPort();
                        if (mFx.h_Serial != null)
                        {
                            byte[] bootloader_check = mFx.ascii.GetBytes("BTLOADER");
                            mFx.writeCommand(mFx.aru8_WriteBuffer, ArrayEx.ConcatArrays<byte>(bootloader_check, mFx.ascii.GetBytes("?")));
                            mFx.RIndex = 0;
                            mFx.readCommand(mFx.aru8_ReadBuffer, bootloader_check, ref mFx.RIndex);
                            // 0 here means the device now runs its firmware rather than the
                            // bootloader.
                            if (mFx.readDecimal(mFx.aru8_ReadBuffer, ref mFx.RIndex) == 0)
                            {
                                mSerialValid = true;
                                fxFound = true;
                            }
                        }
                    }
                    catch (MiroNix.modules.controller.serial.SerialDisposedException e)
                    {
                    }

                } while (fxFound == false);

                mMainForm.Invoke(new System.Action(() =>
                {
                    mMsgBox.setStatus(FirmwareUpdateMsgBox.Status.BUSY);
                    mMsgBox.setText("Updating ...");
                }));

                // The READY dialog asks for OK; DONE then waits for that input before giving the
                // link back to polling.
                mMainForm.Invoke(new System.Action(() =>
                {
                    mMsgBox.setStatus(FirmwareUpdateMsgBox.Status.READY);
                    mMsgBox.setProgress(mProgress);
                    mMsgBox.setText("Updating ... " + mProgress.ToString() + "% FINISHED! Click OK to exit Bootloader.");
                    mMsgBox.requestInput();
                }));

                // Removes the long timeout set during programming before normal polling resumes.
                mFx.h_Serial.setReadTimeOut(0);
                mStatus = Status.DONE;
                return true;
            }

            /// <summary>
            /// The finished state needs the same thing as an aborted one: an acknowledgement, then
            /// a return to IDLE.
            /// </summary>
            private bool actionDone()
            {
                return actionAborted();
            }

            /// <summary>
            /// Returns false, holding the link, until the dialog has any input. It then clears
            /// pending input, ignoring a disposed link, restores the main window and returns true
            /// so the loop reaches IDLE in the same call.
            /// </summary>
            private bool actionAborted()
            {
                if (mMsgBox.getInput() != FirmwareUpdateMsgBox.Input.NONE)
                {
                    try
                    {
                        mFx.h_Serial.discardInBuffer();
                    }
                    catch (MiroNix.modules.controller.serial.SerialDisposedException e)
                    {
                    }

                    mMainForm.Invoke(new System.Action(() =>
                    {
                        mMainForm.Enabled = true;
                        mMainForm.Visible = true;
                        mMsgBox.Hide();
                    }));
                    mStatus = Status.IDLE;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Advances progress by one per cycle once the timer has passed 20 ms, then finishes
            /// like a real update with a READY dialog and DONE. mStopWatch must be running on
            /// entry.
            /// </summary>
            private bool actionDemoMode()
            {
                if (mStopWatch.ElapsedMilliseconds > 20)
                {
                    mProgress++;
                }

                if (mProgress >= 100)
                {
                    mProgress = 100;
                    mMainForm.Invoke(new System.Action(() =>
                    {
                        mMsgBox.setStatus(FirmwareUpdateMsgBox.Status.READY);
                        mMsgBox.setProgress(mProgress);
                        mMsgBox.setText("Updating ... " + mProgress.ToString() + "% FINISHED! Click OK to exit Bootloader.");
                        mMsgBox.requestInput();
                    }));
                    mStatus = Status.DONE;
                    return false;
                }
                else
                {
                    mMainForm.BeginInvoke(new System.Action(() =>
                    {
                        mMsgBox.setProgress(mProgress);
                        mMsgBox.setText("Updating ... " + mProgress.ToString() + "%");
                    }));
                    return false;
                }
            }


            /// <summary>
            /// Shows the message with an acknowledge prompt and moves to ABORTED. Callers return
            /// false, so the loop ends and actionAborted waits for the answer on later cycles.
            /// </summary>
            private void abort(string message)
            {
                mMainForm.Invoke(new System.Action(() =>
                {
                    mMsgBox.setStatus(FirmwareUpdateMsgBox.Status.ABORTED);
                    mMsgBox.setText(message);
                    mMsgBox.requestInput();
                }));
                mStatus = Status.ABORTED;
            }

            /// <summary>
            /// Menu entry point; it does nothing without a chosen pack. The next
            /// engrossSerialAction call then starts with UPDATE_INTEND.
            /// </summary>
            public void tryUpdate()
            {
                lock (mLocker)
                {
                    if (this.activeUpdatePack != null)
                    {
                        mStatus = Status.UPDATE_INTEND;
                    }
                }
            }

            /// <summary>
            /// Creates the menu item once and returns the same instance afterwards. Its enabled
            /// state starts from the current pack and is updated by setTypeVersion.
            /// </summary>
            public IMenuItem4Con getMenuItem()
            {
                lock (mLocker)
                {
                    if (mMenuItem == null)
                    {
                        mMenuItem = MenuFactory.newMenuItem("Firmware Update",
                        new EventHandler((ss, ee) =>
                        {
                            tryUpdate();
                        })
                        );
                        mMenuItem.setEnable(this, new MiroNix.globals.Events.EventArgsBool(this.activeUpdatePack != null));
                    }
                }
                return mMenuItem;
            }

        }

        #endregion FIRMWARE UPDATE




        private IMessageContainer h_DataReportContainer;
        #region HardwareStatusReport BITS

        /// <summary>
        /// Bits of the number returned by the EF command; errorMessage turns each set bit into
        /// text.
        /// </summary>
        private const int ERROR_FLAG_LED_TEMP_ERROR = (1 << 0);
        private const int ERROR_FLAG_PCB_TEMP_ERROR = (1 << 1);
        private const int ERROR_FLAG_FAN0_ERROR = (1 << 2);
        private const int ERROR_FLAG_FAN1_ERROR = (1 << 3);
        private const int ERROR_FLAG_FAN2_ERROR = (1 << 4);
        private const int ERROR_FLAG_LED_SENSOR_ERROR = (1 << 5);
        private const int ERROR_FLAG_PCB_SENSOR_ERROR = (1 << 6);
        private const int ERROR_FLAG_HARDWARE = (1 << 7);

        #endregion HardwareStatusReport BITS

        /// <summary>
        /// Lists of type and version pairs per support level, loaded from the file given to the
        /// constructor.
        /// </summary>
        private SupportedDevices h_SupportedDevices;
        private IInOutBool h_StrobeFormsActivator;


        /// <summary>
        /// Set by resetProtocol, cleared by action once the device has been identified; it triggers
        /// the identification and the first-cycle protocol.
        /// </summary>
        private bool b_FirstCycle;
        /// <summary>
        /// Protocol variant chosen from the identification string by getCheckSupportLevels; NONE
        /// means nothing is polled except repeated identification.
        /// </summary>
        private enum SupportLevel
        {
            NONE,
            F3000_F5000,
            F5000MED,
            F5100IND
        }

        /// <summary>
        /// Identification line from V?; null until read and after resetProtocol.
        /// </summary>
        private string h_TypeVersion = null;
        private int i_Brightness = 0;
        /// <summary>
        /// i_Ical is the trim value being edited, and i_IcalRestore is the last value read or
        /// saved, which actionDoIcalCancel writes back.
        /// </summary>
        private int i_Ical = 0;
        private int i_IcalRestore = 0;
        private bool b_LedOnOff = false;
        private bool b_PanelLock = false;
        /// <summary>
        /// Panel lock state saved when trim-min-current mode is entered, so it can be restored on
        /// exit.
        /// </summary>
        private bool b_PanelLockPreIcal = false;
        private bool b_StrobeMode = false;
        private bool b_StrobeRun;
        private int i_StrobeBrightness;
        /// <summary>
        /// Strobe pulse and period are stored in tenths of the device value, so 10 means 1.0.
        /// </summary>
        private int i_StrobePulse;
        private int i_StrobePeriode;
        private SupportLevel e_SupportLevel = SupportLevel.NONE;

        private string h_Portname;

        /// <summary>
        /// Read steps run one per frame position; before each step the protocol methods first send
        /// any pending GUI changes. The F5000MED and F5100IND lists are built lazily on first use.
        /// </summary>
        private System.Action[] h_initActions;
        private System.Action[] h_strobeActionsF3000F5000;
        private System.Action[] h_noStrobeActionsF3000F5000;
        private System.Action[] h_noStrobeActionsF5000Med;
        private System.Action[] h_noStrobeActionsF5100Ind;

        /// <summary>
        /// Last power state seen by the F5000MED protocol; a change from off to on clears the error
        /// flags on the device.
        /// </summary>
        private bool b_LastLedOnOff = false;

        /// <summary>
        /// Shared write position into aru8_ReadBuffer. Each action resets it to 0, and the read
        /// helpers advance it past what they consume.
        /// </summary>
        private int RIndex;
        private ASCIIEncoding ascii;
        private byte[] aru8_CmdInfo;
        private byte[] aru8_CmdError;
        private byte[] aru8_CmdReportStatus;
        private byte[] aru8_CmdBrightness;
        private byte[] aru8_CmdShutter;
        private byte[] aru8_CmdPanelLock;
        private byte[] aru8_CmdIcal;
        private byte[] aru8_CmdIcalSave;
        private byte[] aru8_CmdPwr;
        private byte[] aru8_CmdLg;
        private byte[] aru8_CmdEf;
        private byte[] aru8_CmdStrobeMode;
        private byte[] aru8_CmdStrobeRun;
        private byte[] aru8_CmdStrobeLevel;
        private byte[] aru8_CmdStrobePulse;
        private byte[] aru8_CmdStrobePeriode;
        /// <summary>
        /// Carriage return, ending every command and reply line.
        /// </summary>
        private byte u8_LineEnd;
        /// <summary>
        /// 256-byte buffers shared by all commands and by the firmware data stream; a command plus
        /// its line end must fit.
        /// </summary>
        private byte[] aru8_WriteBuffer;
        private byte[] aru8_ReadBuffer;


        #endregion MEMBERS


        /*
         * CONSTRUCTOR
         */

        #region CONSTRUCTOR

        public FxConnection(IComSelector h_Selector,
            String h_SupportedDevicesPath, Form mainForm)
        {

            // Created first so that getFirmwareUpdate works before any setter or the thread start.
            h_FirmwareUpdate = new FirmwareUpdate(this, mainForm);

            h_ComSelector = h_Selector;
            aru8_WriteBuffer = new byte[256];
            aru8_ReadBuffer = new byte[256];

            ascii = new ASCIIEncoding();
            // Command prefixes; a ? suffix queries a value, and a number suffix sets it.
            aru8_CmdInfo = ascii.GetBytes("V");
            aru8_CmdError = ascii.GetBytes("E");
            aru8_CmdReportStatus = ascii.GetBytes("R");
            aru8_CmdBrightness = ascii.GetBytes("B");
            aru8_CmdShutter = ascii.GetBytes("S");
            aru8_CmdPanelLock = ascii.GetBytes("L");
            aru8_CmdIcal = ascii.GetBytes("ICAL");
            aru8_CmdIcalSave = ascii.GetBytes("ICALSAV");
            aru8_CmdPwr = ascii.GetBytes("PWR");
            aru8_CmdLg = ascii.GetBytes("LG"); /* lightguide status */
            aru8_CmdEf = ascii.GetBytes("EF"); /* errorflag === HardwareStatusReport */
            aru8_CmdStrobeMode = ascii.GetBytes("SM");
            aru8_CmdStrobeRun = ascii.GetBytes("SS");
            aru8_CmdStrobeLevel = ascii.GetBytes("SL");
            aru8_CmdStrobePulse = ascii.GetBytes("SP");
            aru8_CmdStrobePeriode = ascii.GetBytes("SE");

            u8_LineEnd = 13;

            // Full read of the device state for the F3000_F5000 level. It starts by turning
            // automatic reports off, so that only replies to our own commands arrive.
            h_initActions = new System.Action[]{

                () => actionDisableAutoReports(ref RIndex),
                () => actionGetError(ref RIndex),
                () => actionGetLedOnOff(ref RIndex, out b_LedOnOff),
                () => actionGetBrightness(ref RIndex, out i_Brightness),
                () => actionGetPanelLock(ref RIndex, out b_PanelLock),
                () => actionGetStrobeMode(ref RIndex, out b_StrobeMode),
                () => actionGetStrobeRun(ref RIndex, out b_StrobeRun) ,
                () => actionGetStrobeBrightness(ref RIndex, out i_StrobeBrightness),
                () => actionGetStrobePulse(ref RIndex, ref i_StrobePulse) ,
                () => actionGetStrobePeriode(ref RIndex, ref i_StrobePeriode) } ;

            // In strobe mode, brightness and panel lock are not polled, only the strobe values.
            h_strobeActionsF3000F5000 = new System.Action[]{

                () => actionGetError(ref RIndex) ,
                () => actionGetLedOnOff(ref RIndex, out b_LedOnOff) ,
                () => actionGetStrobeMode(ref RIndex, out b_StrobeMode) ,
                () => actionGetStrobeRun(ref RIndex, out b_StrobeRun) ,
                () => actionGetStrobeBrightness(ref RIndex, out i_StrobeBrightness) ,
                () => actionGetStrobePulse(ref RIndex, ref i_StrobePulse) ,
                () => actionGetStrobePeriode(ref RIndex, ref i_StrobePeriode)} ;


            // In continuous mode, only the strobe mode itself is polled among the strobe values,
            // so a switch into strobe mode is noticed.
            h_noStrobeActionsF3000F5000 = new System.Action[]{

                () => actionGetError(ref RIndex) ,
                () => actionGetLedOnOff(ref RIndex, out b_LedOnOff) ,
                () => actionGetBrightness(ref RIndex, out i_Brightness) ,
                () => actionGetPanelLock(ref RIndex, out b_PanelLock) ,
                () => actionGetStrobeMode(ref RIndex, out b_StrobeMode) };

            h_SupportedDevices = new SupportedDevices();

            // If the file cannot be imported, a default SupportedDevices is exported to that path;
            // a failure to write it is ignored, and the defaults stay in use.
            try
            {
                h_SupportedDevices.import(h_SupportedDevicesPath);
            }
            catch (Exception e)
            {
                h_SupportedDevices = new SupportedDevices();
                try
                {
                    h_SupportedDevices.export(h_SupportedDevicesPath, true);
                }
                catch (Exception e2)
                {
                }
            }
        }
        #endregion CONSTRUCTOR

        /*
       *  GETTING MEMBER OR INITIALIZE LINK
       */
        #region GETTING MEMBER OR INIT LINK

        public FirmwareUpdate getFirmwareUpdate()
        {
            return h_FirmwareUpdate;
        }

        /// <summary>
        /// The setters return this for chaining. The background action uses the outputs and pushers
        /// without null checks, so all of them are expected to be set before startThread.
        /// </summary>
        public FxConnection setDeviceOut(IInOutString h_DeviceOut)
        {
            this.h_DeviceOut = h_DeviceOut;
            return this;
        }

        public FxConnection setPortStatusOut(IInOutString h_PortStatusOut)
        {
            this.h_PortStatusOut = h_PortStatusOut;
            return this;
        }
        public FxConnection setEnablePanelLock(IInOutBoolPusher h_Pusher)
        {
            h_EnablePanelLock = h_Pusher;
            return this;
        }

        public FxConnection setEnableStateViewPusher(IInOutBoolPusher h_Pusher)
        {
            h_EnableStateView = h_Pusher;
            return this;
        }

        public FxConnection setEnableShutterPusher(IInOutBoolPusher h_Pusher)
        {
            h_EnableShutter = h_Pusher;
            return this;
        }

        public FxConnection setEnableBrightnessPusher(IInOutBoolPusher h_Pusher)
        {
            h_EnableBrightness = h_Pusher;
            return this;
        }

        public FxConnection setEnableTrimMinCurrentPusher(IInOutBoolPusher h_Pusher)
        {
            h_EnableTrimMinCurrent = h_Pusher;
            return this;
        }

        public FxConnection setEnableOtherPusher(IInOutBoolPusher h_Pusher)
        {
            h_EnableOther = h_Pusher;
            return this;
        }

        public FxConnection setDataReportContainer(IMessageContainer h_DataReportContainer)
        {
            this.h_DataReportContainer = h_DataReportContainer;
            return this;
        }

        public FxConnection setErrorReports(IInOutString h_InOut)
        {
            this.h_ErrorReports = h_InOut;
            return this;
        }

        public FxConnection setLightGuideOk(IInOutBool h_InOut)
        {
            this.h_LightGuideOk = h_InOut;
            return this;
        }

        public FxConnection setTempOk(IInOutBool h_InOut)
        {
            this.h_TempOk = h_InOut;
            return this;
        }

        public FxConnection setTrimMinCurrentPusher(IInOutIntPusher h_Pusher)
        {
            this.h_TrimMinCurrentPusher = h_Pusher;
            // A GUI edit raises valueChangedByGui, which forces a thread cycle so the change is
            // sent without waiting for the polling interval.
            h_TrimMinCurrentPusher.Inout.valueChangedByGui += changedByGui;
            return this;
        }

        public FxConnection setBrightnessOut(IInOutInt h_InOut)
        {
            this.h_BrightnessOut = h_InOut;
            return this;
        }

        public FxConnection setBrightnessPusher(IInOutIntPusher h_Pusher)
        {
            this.h_BrightnessPusher = h_Pusher;
            h_BrightnessPusher.Inout.valueChangedByGui += changedByGui;
            return this;
        }

        public FxConnection setOnOffOut(IInOutBool h_InOut)
        {
            this.h_OnOffOut = h_InOut;
            return this;
        }

        public FxConnection setOnOffPusher(IInOutBoolPusher h_Pusher)
        {
            this.h_OnOffPusher = h_Pusher;
            this.h_OnOffPusher.Inout.valueChangedByGui += changedByGui;
            return this;
        }

        public FxConnection setPanelLockPusher(IInOutBoolPusher h_Pusher)
        {
            this.h_PanelLockPusher = h_Pusher;
            this.h_PanelLockPusher.Inout.valueChangedByGui += changedByGui;
            return this;
        }

        public FxConnection setTrimMinCurrentActivePusher(IInOutBoolPusher h_Pusher)
        {
            this.h_TrimMinCurrentActivePusher = h_Pusher;
            this.h_TrimMinCurrentActivePusher.Inout.valueChangedByGui += changedByGui;
            return this;
        }

        public FxConnection setTrimMinCurrentSavePusher(IInOutBoolPusher h_Pusher)
        {
            this.h_TrimMinCurrentSavePusher = h_Pusher;
            this.h_TrimMinCurrentSavePusher.Inout.valueChangedByGui += changedByGui;
            return this;
        }

        public FxConnection setTrimMinCurrentCancelPusher(IInOutBoolPusher h_Pusher)
        {
            this.h_TrimMinCurrentCancelPusher = h_Pusher;
            this.h_TrimMinCurrentCancelPusher.Inout.valueChangedByGui += changedByGui;
            return this;
        }

        public FxConnection setStrobeEnablePusher(IInOutBoolPusher h_Pusher)
        {
            this.h_StrobeEnablePusher = h_Pusher;
            this.h_StrobeEnablePusher.Inout.valueChangedByGui += changedByGui;
            return this;
        }

        public FxConnection setStrobeRunPusher(IInOutBoolPusher h_Pusher)
        {
            this.h_StrobeRunPusher = h_Pusher;
            this.h_StrobeRunPusher.Inout.valueChangedByGui += changedByGui;
            return this;
        }

        public FxConnection setStrobeBrightnessOut(IInOutInt h_InOut)
        {
            this.h_StrobeBrightnessOut = h_InOut;
            return this;
        }

        public FxConnection setStrobeBrightnessPusher(IInOutIntPusher h_Pusher)
        {
            this.h_StrobeBrightnessPusher = h_Pusher;
            this.h_StrobeBrightnessPusher.Inout.valueChangedByGui += changedByGui;
            return this;
        }

        public FxConnection setStrobePulsePusher(IInOutIntPusher h_Pusher)
        {
            this.h_StrobePulsePusher = h_Pusher;
            this.h_StrobePulsePusher.Inout.valueChangedByGui += changedByGui;
            return this;
        }
        public FxConnection setStrobePeriodePusher(IInOutIntPusher h_Pusher)
        {
            this.h_StrobePeriodePusher = h_Pusher;
            this.h_StrobePeriodePusher.Inout.valueChangedByGui += changedByGui;
            return this;
        }

        public FxConnection setStrobeFormsActivator(IInOutBool h_InOut)
        {
            this.h_StrobeFormsActivator = h_InOut;
            return this;
        }



        /// <summary>
        /// Creates the thread once; later calls return without starting another one.
        /// </summary>
        public FxConnection startThread()
        {
            if (h_ForcedThread == null)
            {
                h_ForcedThread = ThreadManager.newForcedThread(action, 0, 99);
            }
            return this;
        }

        #endregion GETTING MEMBERS AND INIT LINKS

        /*
         *  CALLBACK HANDLERS
         */

        #region BACKGROUND METHODS

        private void changedByGui(object sender, System.EventArgs e)
        {
            // Requires startThread to have run, since h_ForcedThread is dereferenced here.
            h_ForcedThread.forceAction();
        }


        /// <summary>
        /// Returns to an unknown-device state after a port change or reconnect. It forces
        /// identification on the next frame, disables all device views and clears the GUI pushers.
        /// </summary>
        private void resetProtocol()
        {
            b_FirstCycle = true;
            h_TypeVersion = null;
            e_SupportLevel = SupportLevel.NONE;
            i_Brightness = 0;
            b_LedOnOff = false;
            b_PanelLock = false;
            b_StrobeMode = false;
            // Strobe defaults used until the device values are read: run on, level 50, pulse and
            // period 10 tenths, that is 1.0.
            b_StrobeRun = true;
            i_StrobeBrightness = 50;
            i_StrobePulse = 10;
            i_StrobePeriode = 10;
            refreshViewsEnableStatus(SupportLevel.NONE);
            h_PortStatusOut.Value = "Connecting ...";
            h_BrightnessPusher.reset();
            h_OnOffPusher.reset();
            h_PanelLockPusher.reset();
            h_StrobeEnablePusher.reset();
            h_StrobeRunPusher.reset();
            h_StrobeBrightnessPusher.reset();
            h_StrobePulsePusher.reset();
            h_StrobePeriodePusher.reset();
        }

        private bool checkAndOpenComPort()
        {
            bool momentaryFirstCycle = false;

            /*
             *  COM-PORT: Check for change
             */

            if (h_ComSelector.getPortName(out h_Portname))
            {
                // A new selection always drops the old link, ignoring a disposed one. A new link
                // is opened only when the selection is not PortNameNone; the protocol resets in
                // either case.
                if (h_Serial != null)
                {
                    try
                    {
                        h_Serial.Dispose();
                    }
                    catch (MiroNix.modules.controller.serial.SerialDisposedException e)
                    {
                    }
                    h_Serial = null;
                }

                if (h_Portname != h_ComSelector.PortNameNone)
                {
                    h_Serial = SerialFactory.newSerialExEnabled(h_Portname);
                }
                resetProtocol();
                momentaryFirstCycle = true;
            }
            else
            {
                /*
                 *  COM-PORT: Check validity
                 */
                if (h_Portname != h_ComSelector.PortNameNone)
                {
                    // Same port, but no link or an invalid one: open again and reset, which is
                    // also how a disposed link recovers on the next cycle.
                    if (h_Serial == null)
                    {
                        h_Serial = SerialFactory.newSerialExEnabled(h_Portname);
                        resetProtocol();
                        momentaryFirstCycle = true;
                    }
                    else
                    {
                        if (h_Serial.Valid == false)
                        {
                            h_Serial = SerialFactory.newSerialExEnabled(h_Portname);
                            resetProtocol();
                            momentaryFirstCycle = true;
                        }
                    }
                }
            }

            // True when a link was (re)opened or the selection changed during this call.
            return momentaryFirstCycle;
        }


        /// <summary>
        /// Reads the full device state, checking priorities before each read. The set block
        /// afterwards calls pushPull with the values just read, sending only what the GUI has
        /// changed in the meantime.
        /// </summary>
        private void protocolF3000F5000FirstCycle()
        {

            foreach (System.Action a in h_initActions)
            {
                actionPriorities();
                a();
            }

            /* get and set different protocol */

            actionSetBrightness(ref RIndex, ref i_Brightness);
            // Order matters: brightness and LED state are set before the strobe values.
            actionSetLedOnOff(ref RIndex, ref b_LedOnOff);
            actionSetPanelLock(ref RIndex, ref b_PanelLock);
            actionSetStrobeMode(ref RIndex, ref b_StrobeMode);
            actionSetStrobeRun(ref RIndex, ref b_StrobeRun);
            actionSetStrobeBrightness(ref RIndex, ref i_StrobeBrightness);
            actionSetStrobePulse(ref RIndex, ref i_StrobePulse);
            actionSetStrobePeriode(ref RIndex, ref i_StrobePeriode);
        }

        /// <summary>
        /// Runs one frame for the F3000_F5000 level. Before each read step it sends all pending GUI
        /// changes for the active mode. If the strobe mode flips during the frame,
        /// QuitDataFrameException ends it, and the next frame uses the other step list.
        /// </summary>
        private void protocolF3000F5000()
        {

            if (b_StrobeMode)
            {

                foreach (System.Action a in h_strobeActionsF3000F5000)
                {
                    actionPriorities();
                    actionSetLedOnOff(ref RIndex, ref b_LedOnOff);
                    actionSetPanelLock(ref RIndex, ref b_PanelLock);
                    actionSetStrobeMode(ref RIndex, ref b_StrobeMode);
                    // Strobe mode was just turned off, so the remaining strobe steps no longer
                    // apply.
                    if (b_StrobeMode == false)
                        throw new QuitDataFrameException();
                    actionSetStrobeRun(ref RIndex, ref b_StrobeRun);
                    actionSetStrobeBrightness(ref RIndex, ref i_StrobeBrightness);
                    actionSetStrobePulse(ref RIndex, ref i_StrobePulse);
                    actionSetStrobePeriode(ref RIndex, ref i_StrobePeriode);
                    a();
                }
            }
            else
            { // Strobe-Modus nicht aktiv: Dauerlicht, die Helligkeit kann verändert werden.
                foreach (System.Action a in h_noStrobeActionsF3000F5000)
                {
                    actionPriorities();
                    actionSetBrightness(ref RIndex, ref i_Brightness);
                    actionSetLedOnOff(ref RIndex, ref b_LedOnOff);
                    actionSetPanelLock(ref RIndex, ref b_PanelLock);
                    actionSetStrobeMode(ref RIndex, ref b_StrobeMode);
                    // Strobe mode was just turned on: end the frame so the strobe list runs next.
                    if (b_StrobeMode == true)
                        throw new QuitDataFrameException();
                    actionSetStrobeRun(ref RIndex, ref b_StrobeRun);
                    a();
                }
            }
        }

        /// <summary>
        /// Initial reads for the F5000MED level. Power comes from PWR rather than the shutter
        /// command, and the panel lock and trim values are also remembered as restore points.
        /// </summary>
        private void protocolF5000MedFirstCycle()
        {
            // Starting at true means the error flags are cleared only after power is first seen
            // off and then on. Example: power reads off, b_LastLedOnOff becomes false with no
            // clear, and a later on-reading sends EF0.
            b_LastLedOnOff = true;
            actionPriorities(); actionGetBrightness(ref RIndex, out i_Brightness);
            actionPriorities(); actionGetPwr(ref RIndex, out b_LedOnOff);
            actionPriorities(); int ErrorFlags; actionGetEf(ref RIndex, out ErrorFlags);
            actionPriorities(); actionGetPanelLock(ref RIndex, out b_PanelLock);
            b_PanelLockPreIcal = b_PanelLock;
            actionPriorities(); actionGetLg(ref RIndex);
            actionPriorities(); actionGetIcal(ref RIndex, out i_Ical);
            i_IcalRestore = i_Ical;
            actionPriorities();
        }

        /// <summary>
        /// Initial reads for the F5100IND level; it has no power, trim or strobe commands.
        /// </summary>
        private void protocolF5100IndFirstCycle()
        {
            b_LastLedOnOff = true;
            actionPriorities(); actionGetBrightness(ref RIndex, out i_Brightness);
            actionPriorities(); actionGetLedOnOff(ref RIndex, out b_LedOnOff);
            actionPriorities(); int ErrorFlags; actionGetEf(ref RIndex, out ErrorFlags);
            actionPriorities(); actionGetLg(ref RIndex);
            actionPriorities();
            actionPriorities();

        }

        /// <summary>
        /// Runs one frame for the F5000MED level. It handles trim-min-current mode first on every
        /// step, then sends pending changes and runs the next read step.
        /// </summary>
        private void protocolF5000Med()
        {
            if (h_noStrobeActionsF5000Med == null)
            {
                h_noStrobeActionsF5000Med = new System.Action[]{

                    () => actionGetBrightness(ref RIndex, out i_Brightness),
                    () => actionGetPwr(ref RIndex, out b_LedOnOff),
                    () => actionSetPwr(ref RIndex, ref b_LedOnOff),
                    () => {
                        // Sends EF0 only on an off-to-on change of the power state, then records
                        // the new state.
                        if(b_LastLedOnOff != b_LedOnOff)
                        {
                            b_LastLedOnOff = b_LedOnOff;
                            if(b_LedOnOff == true)
                            {
                                actionClearEf(ref RIndex);
                            }
                        }
                    },
                    () => { int ErrorFlags;actionGetEf(ref RIndex, out ErrorFlags );},
                    () => actionGetPanelLock(ref RIndex, out b_PanelLock),
                    () => actionGetLg(ref RIndex),
                    () => actionGetIcal(ref RIndex, out i_Ical)
                };
            }
            /* else use already initialized one */

            bool momentaryTrimMinCurrentActive;
            foreach (System.Action a in h_noStrobeActionsF5000Med)
            {
                actionPriorities();

                // pull also supplies the current mode, which the branch below uses even when pull
                // reports no change.
                if (h_TrimMinCurrentActivePusher.pull(out momentaryTrimMinCurrentActive))
                {
                    if (momentaryTrimMinCurrentActive == true)
                    {
                        // Entering trim mode: save the panel lock, then force lock on, brightness
                        // 1 and power on, pushing each value into its pusher so the GUI shows it.
                        b_PanelLockPreIcal = b_PanelLock;
                        b_PanelLock = true;
                        actionSetPanelLock(ref RIndex, ref b_PanelLock, true);
                        int tmp_Brightness = 1;
                        actionSetBrightness(ref RIndex, ref tmp_Brightness, true);
                        bool tmp_LedOnOff = true;
                        actionSetPwr(ref RIndex, ref tmp_LedOnOff, true);
                    }
                    else
                    {
                        // Leaving trim mode: restore the lock saved on entry.
                        b_PanelLock = b_PanelLockPreIcal;
                        actionSetPanelLock(ref RIndex, ref b_PanelLock, true);
                    }
                }

                // While trimming, only the trim value, save and cancel are sent, so panel lock and
                // brightness edits stay pending.
                if (momentaryTrimMinCurrentActive == true)
                {
                    actionPriorities(); actionSetIcal(ref RIndex, ref i_Ical);
                    actionPriorities(); actionDoIcalSave(ref RIndex);
                    actionPriorities(); actionDoIcalCancel(ref RIndex);
                }
                else
                {
                    actionPriorities(); actionSetPanelLock(ref RIndex, ref b_PanelLock);
                    actionPriorities(); actionSetBrightness(ref RIndex, ref i_Brightness);
                    actionPriorities(); actionSetIcal(ref RIndex, ref i_Ical);
                    actionPriorities(); actionDoIcalSave(ref RIndex);
                    actionPriorities(); actionDoIcalCancel(ref RIndex);
                }
                a();
            }
        }

        /// <summary>
        /// Runs one frame for the F5100IND level. Panel lock, brightness and LED state are sent
        /// only when trim mode is not active.
        /// </summary>
        private void protocolF5100Ind()
        {
            if (h_noStrobeActionsF5100Ind == null)
            {
                h_noStrobeActionsF5100Ind = new System.Action[]{

                    () => actionGetBrightness(ref RIndex, out i_Brightness),
                    () => actionGetLedOnOff(ref RIndex, out b_LedOnOff),
                    () => { int ErrorFlags;actionGetEf(ref RIndex, out ErrorFlags );},
                    () => actionGetPanelLock(ref RIndex, out b_PanelLock),
                    () => actionGetLg(ref RIndex)
                };
            }
            /* else use already initialized one */

            bool momentaryTrimMinCurrentActive;
            foreach (System.Action a in h_noStrobeActionsF5100Ind)
            {
                actionPriorities();

                h_TrimMinCurrentActivePusher.pull(out momentaryTrimMinCurrentActive);

                if (momentaryTrimMinCurrentActive == false)
                {
                    actionPriorities(); actionSetPanelLock(ref RIndex, ref b_PanelLock);
                    actionPriorities(); actionSetBrightness(ref RIndex, ref i_Brightness);
                    actionPriorities(); actionSetLedOnOff(ref RIndex, ref b_LedOnOff);
                }
                a();
            }
        }


        /// <summary>
        /// One thread cycle. Firmware update takes priority; otherwise the port is checked, the
        /// first frame after a reset identifies the device, and one protocol frame runs. Status
        /// outputs are refreshed after the frame in every case, even when it was cut short by an
        /// exception.
        /// </summary>
        private void action()
        {

            // While an update is running, no polling commands may reach the device.
            if (h_FirmwareUpdate.engrossSerialAction(h_Serial))
            {
                return;
            }

            checkAndOpenComPort();

            if (h_Serial != null)
            {
                try
                {


                    // Every frame starts with an empty read buffer.
                    RIndex = 0;

                    /* block once */
                    if (b_FirstCycle == true)
                    {
                        b_FirstCycle = false;

                        // Identification decides the protocol; an unknown string leaves
                        // SupportLevel.NONE, and the switch below then handles it.
                        actionGetInfo(ref RIndex, ref h_TypeVersion);
                        e_SupportLevel = getCheckSupportLevels(h_TypeVersion);

                        switch (e_SupportLevel)
                        {
                            case SupportLevel.F3000_F5000:
                                protocolF3000F5000FirstCycle();
                                break;
                            case SupportLevel.F5000MED:
                                protocolF5000MedFirstCycle();
                                break;
                            case SupportLevel.F5100IND:
                                protocolF5100IndFirstCycle();
                                break;
                            default:
                                break;
                        }
                    }

                    switch (e_SupportLevel)
                    {
                        case SupportLevel.F3000_F5000:
                            protocolF3000F5000();
                            break;
                        case SupportLevel.F5000MED:
                            protocolF5000Med();
                            break;
                        case SupportLevel.F5100IND:
                            protocolF5100Ind();
                            break;
                        default:
                            // Unknown device: resetProtocol sets b_FirstCycle again, so the next
                            // frame retries identification, and the V? read here refreshes the
                            // shown device name.
                            resetProtocol();
                            actionGetInfo(ref RIndex, ref h_TypeVersion);
                            break;
                    }

                    // Runs only when the frame completed without a disposed-link or quit
                    // exception.
                    h_Serial.stopFrame();
                }
                catch (SerialDisposedException e)
                {
                }
                catch (QuitDataFrameException e)
                {
                }
            }

            // The name shown in h_DeviceOut is what FirmwareUpdate matches against its packs.
            refreshPortStatusOut(h_Serial, h_Portname, h_TypeVersion);
            h_FirmwareUpdate.setTypeVersion(h_DeviceOut.Value);
        }

        /// <summary>
        /// Called between commands to end the frame early by throwing QuitDataFrameException, which
        /// action catches, so a port change or pending forced action does not wait for the rest of
        /// the frame.
        /// </summary>
        private void actionPriorities()
        {
            if (h_ComSelector.peekPortNameChanged())
                throw new QuitDataFrameException();

            if (h_ForcedThread.IsLastAction)
                throw new QuitDataFrameException();

        }

        /// <summary>
        /// Matches the identification string against "TYPE vVERSION" prefixes. All three lists are
        /// checked in turn, and a later level overrides an earlier one. Example: a string matching
        /// entries in SUPPORT_LEVEL_1 and SUPPORT_LEVEL_3 yields F5100IND. A null string gives
        /// NONE.
        /// </summary>
        private SupportLevel getCheckSupportLevels(String h_TypeVersion)
        {
            SupportLevel ret = SupportLevel.NONE;
            if (h_TypeVersion != null)
            {
                foreach (SupportedDevices.DeviceItem e in h_SupportedDevices.SUPPORT_LEVEL_1)
                {
                    if (h_TypeVersion.IndexOf(e.TYPE + " v" + e.VERSION) == 0)
                    {
                        ret = SupportLevel.F3000_F5000;
                        break;
                    }
                }

                foreach (SupportedDevices.DeviceItem e in h_SupportedDevices.SUPPORT_LEVEL_2)
                {
                    if (h_TypeVersion.IndexOf(e.TYPE + " v" + e.VERSION) == 0)
                    {
                        ret = SupportLevel.F5000MED;
                        break;
                    }
                }

                foreach (SupportedDevices.DeviceItem e in h_SupportedDevices.SUPPORT_LEVEL_3)
                {
                    if (h_TypeVersion.IndexOf(e.TYPE + " v" + e.VERSION) == 0)
                    {
                        ret = SupportLevel.F5100IND;
                        break;
                    }
                }

            }

            return ret;
        }

        /// <summary>
        /// Sends R0, and the reply must be exactly R0 plus a carriage return; otherwise the link is
        /// disposed.
        /// </summary>
        private void actionDisableAutoReports(ref int RIndex)
        {
            /* AutoReport 0 */
            RIndex = 0;
            byte[] cmd;
            cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdReportStatus, ascii.GetBytes("0"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, cmd, ref RIndex);
            readLineEnd(aru8_ReadBuffer, ref RIndex);
        }

        /// <summary>
        /// The V? reply carries no echo; the whole line is the identification string, or null when
        /// the link became invalid while reading.
        /// </summary>
        private void actionGetInfo(ref int RIndex, ref string h_TypeVersion)
        {
            /* Get identification */
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdInfo, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            h_TypeVersion = readString(aru8_ReadBuffer, ref RIndex);
        }

        /// <summary>
        /// The whole E? reply line is shown as the error text. The light guide and temperature
        /// flags are false only when the reply is exactly "Light Guide" or "Temp.".
        /// </summary>
        private void actionGetError(ref int RIndex)
        {
            /* Errormessage lesen */
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdError, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            string resultstring = readString(aru8_ReadBuffer, ref RIndex);
            h_ErrorReports.Value = resultstring;
            h_LightGuideOk.Value = resultstring != "Light Guide";
            h_TempOk.Value = resultstring != "Temp.";
        }

        /// <summary>
        /// Reply is the ICAL echo followed by the number, for example ICAL120 gives 120.
        /// </summary>
        private void actionGetIcal(ref int RIndex, out int i_IcalRead)

        {
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdIcal, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, aru8_CmdIcal, ref RIndex);
            i_IcalRead = readDecimal(aru8_ReadBuffer, ref RIndex);
        }

        /// <summary>
        /// Values outside 0..100 dispose the link but are still shown in h_BrightnessOut.
        /// </summary>
        private void actionGetBrightness(ref int RIndex, out int i_BrightnessRead)
        {
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdBrightness, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, aru8_CmdBrightness, ref RIndex);
            i_BrightnessRead = readDecimal(aru8_ReadBuffer, ref RIndex);
            if (i_BrightnessRead < 0 || i_BrightnessRead > 100)
            {
                h_Serial.Dispose();
            }
            h_BrightnessOut.Value = i_BrightnessRead;
        }

        /// <summary>
        /// Sends cmd with the channel number appended, for example "X" and 3 give X3; the reply
        /// echoes only cmd before the value.
        /// </summary>
        private void actionGetMeasure(ref int RIndex, string cmd, int channel, IInOutInt inoutInt)
        {
            RIndex = 0;
            writeCommand(aru8_WriteBuffer, ascii.GetBytes(cmd + channel));
            readCommand(aru8_ReadBuffer, ascii.GetBytes(cmd), ref RIndex);
            inoutInt.Value = readDecimal(aru8_ReadBuffer, ref RIndex);
        }

        /// <summary>
        /// Same 0..100 check as actionGetBrightness, for the strobe level.
        /// </summary>
        private void actionGetStrobeBrightness(ref int RIndex, out int i_StrobeBrightness)
        {
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdStrobeLevel, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, aru8_CmdStrobeLevel, ref RIndex);
            i_StrobeBrightness = readDecimal(aru8_ReadBuffer, ref RIndex);
            if (i_StrobeBrightness < 0 || i_StrobeBrightness > 100)
            {
                h_Serial.Dispose();
            }
            h_StrobeBrightnessOut.Value = i_StrobeBrightness;
        }

        /// <summary>
        /// With force, the value is sent unconditionally and also pushed to the GUI. Otherwise it
        /// is sent only when pushPull reports a GUI change, which then replaces i_IcalRead. The
        /// reply must echo the full command and then a carriage return.
        /// </summary>
        private void actionSetIcal(ref int RIndex, ref int i_IcalRead, bool force = false)
        {

            /*
             * b_IcalRunning
             */

            RIndex = 0;
            bool momentaryIcalRunning = false;
            if (force == true)
            {
                momentaryIcalRunning = true;
                h_TrimMinCurrentPusher.reset();
                h_TrimMinCurrentPusher.push(i_IcalRead);
            }
            else
            {
                if (h_TrimMinCurrentPusher.pushPull(i_IcalRead, out i_IcalRead))
                {
                    momentaryIcalRunning = true;
                }
            }

            if (momentaryIcalRunning)
            {
                byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdIcal, ascii.GetBytes(i_IcalRead.ToString()));
                writeCommand(aru8_WriteBuffer, cmd);
                readCommand(aru8_ReadBuffer, cmd, ref RIndex);
                readLineEnd(aru8_ReadBuffer, ref RIndex);
            }
        }

        private void actionDoIcalSave(ref int RIndex)
        {
            bool b_TrimMinCurrentSave = false;

            /*
             *  b_TrimMinCurrentSave
             */
            RIndex = 0;
            bool momentaryTrimMinCurrentSave = false;
            // A true from the save button is acted on once: the pusher is reset and set back to
            // false, so the next frame sees no request.
            if (h_TrimMinCurrentSavePusher.pushPull(b_TrimMinCurrentSave, out b_TrimMinCurrentSave))
            {
                if (b_TrimMinCurrentSave == true)
                {
                    h_TrimMinCurrentSavePusher.reset();
                    h_TrimMinCurrentSavePusher.push(false);
                    momentaryTrimMinCurrentSave = true;
                }
            }

            if (momentaryTrimMinCurrentSave)
            {
                byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdIcalSave, ascii.GetBytes("1"));
                writeCommand(aru8_WriteBuffer, cmd);
                readCommand(aru8_ReadBuffer, cmd, ref RIndex);
                readLineEnd(aru8_ReadBuffer, ref RIndex);
                // The saved value becomes the new restore point for cancel.
                i_IcalRestore = i_Ical;
            }
        }

        /// <summary>
        /// Cancel works like save, once per click, but instead of a device command it force-writes
        /// the last saved or read trim value.
        /// </summary>
        private void actionDoIcalCancel(ref int RIndex)
        {
            bool b_TrimMinCurrentCancel = false;

            /*
             * b_TrimMinCurrentCancel
             */

            RIndex = 0;
            bool momentaryTrimMinCurrentCancel = false;
            if (h_TrimMinCurrentCancelPusher.pushPull(b_TrimMinCurrentCancel, out b_TrimMinCurrentCancel))
            {
                if (b_TrimMinCurrentCancel == true)
                {
                    h_TrimMinCurrentCancelPusher.reset();
                    h_TrimMinCurrentCancelPusher.push(false);
                    momentaryTrimMinCurrentCancel = true;
                }
            }

            if (momentaryTrimMinCurrentCancel)
            {
                actionSetIcal(ref RIndex, ref i_IcalRestore, true);
            }

        }


        /// <summary>
        /// Same forced or pushPull logic as actionSetIcal. On success the sent value is also shown
        /// in h_BrightnessOut, since the device only echoes the command.
        /// </summary>
        private void actionSetBrightness(ref int RIndex, ref int i_BrightnessRead, bool force = false)
        {
            /*
             *  b_BrightnessRead
             */

            RIndex = 0;
            bool momentaryBrightnessRead = false;
            if (force)
            {
                momentaryBrightnessRead = true;
                h_BrightnessPusher.reset();
                h_BrightnessPusher.push(i_BrightnessRead);
            }
            else
            {
                if (h_BrightnessPusher.pushPull(i_BrightnessRead, out i_BrightnessRead))
                {
                    momentaryBrightnessRead = true;
                }
            }


            if (momentaryBrightnessRead)
            {
                byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdBrightness, ascii.GetBytes(i_BrightnessRead.ToString()));
                writeCommand(aru8_WriteBuffer, cmd);
                readCommand(aru8_ReadBuffer, cmd, ref RIndex);
                readLineEnd(aru8_ReadBuffer, ref RIndex);
                h_BrightnessOut.Value = i_BrightnessRead;
            }
        }

        /// <summary>
        /// The device answers with the level it actually uses, which is pushed back to the GUI, so
        /// the shown value can differ from the requested one.
        /// </summary>
        private void actionSetStrobeBrightness(ref int RIndex, ref int i_StrobeBrightness)
        {
            /*
             *  i_StrobeBrightness
             */

            RIndex = 0;
            if (h_StrobeBrightnessPusher.pushPull(i_StrobeBrightness, out i_StrobeBrightness))
            {
                byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdStrobeLevel, ascii.GetBytes(i_StrobeBrightness.ToString()));
                writeCommand(aru8_WriteBuffer, cmd);
                readCommand(aru8_ReadBuffer, aru8_CmdStrobeLevel, ref RIndex);
                i_StrobeBrightness = readDecimal(aru8_ReadBuffer, ref RIndex);
                h_StrobeBrightnessPusher.push(i_StrobeBrightness);
                h_StrobeBrightnessOut.Value = i_StrobeBrightness;
            }
        }

        /// <summary>
        /// PWR reply 0 means off and 1 on; any other value is treated as on and disposes the link.
        /// </summary>
        private void actionGetPwr(ref int RIndex, out bool b_Pwr)
        {
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdPwr, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, aru8_CmdPwr, ref RIndex);
            switch (readDecimal(aru8_ReadBuffer, ref RIndex))
            {
                case 0:
                    b_Pwr = false;
                    break;
                case 1:
                    b_Pwr = true;
                    break;
                default:
                    b_Pwr = true;
                    h_Serial.Dispose();
                    break;
            }
            h_OnOffOut.Value = b_Pwr;
        }

        /// <summary>
        /// Sends PWR1 or PWR0, then takes the state from the reply, not from the request, and
        /// pushes it back so the GUI matches the device.
        /// </summary>
        private void actionSetPwr(ref int RIndex, ref bool b_Pwr, bool force = false)
        {
            /*
             *  b_Pwr
             */

            RIndex = 0;
            bool momentaryPwr = false;
            if (force)
            {
                momentaryPwr = true;
                h_OnOffPusher.reset();
                h_OnOffPusher.push(b_Pwr);
            }
            else
            {
                if (h_OnOffPusher.pushPull(b_Pwr, out b_Pwr))
                {
                    momentaryPwr = true;
                }
            }

            if (momentaryPwr)
            {
                byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdPwr, ascii.GetBytes(b_Pwr ? "1" : "0"));
                writeCommand(aru8_WriteBuffer, cmd);
                readCommand(aru8_ReadBuffer, aru8_CmdPwr, ref RIndex);
                switch (readDecimal(aru8_ReadBuffer, ref RIndex))
                {
                    case 0:
                        b_Pwr = false;
                        break;
                    case 1:
                        b_Pwr = true;
                        break;
                    default:
                        b_Pwr = true;
                        h_Serial.Dispose();
                        break;
                }
                h_OnOffPusher.push(b_Pwr);
                h_OnOffOut.Value = b_Pwr;
            }

        }

        /// <summary>
        /// LG reply 1 means the light guide is fine and 0 not; other values leave the output
        /// unchanged and dispose the link.
        /// </summary>
        private void actionGetLg(ref int RIndex)
        {
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdLg, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, aru8_CmdLg, ref RIndex);
            switch (readDecimal(aru8_ReadBuffer, ref RIndex))
            {
                case 0:
                    h_LightGuideOk.Value = false;
                    break;
                case 1:
                    h_LightGuideOk.Value = true;
                    break;
                default:
                    h_Serial.Dispose();
                    break;
            }
        }

        /// <summary>
        /// EF reply must fit 0..255. Temperature is reported fine only when no bit at all is set,
        /// including fan and hardware bits, and the text comes from errorMessage.
        /// </summary>
        private void actionGetEf(ref int RIndex, out int i_ErrorFlags)
        {
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdEf, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, aru8_CmdEf, ref RIndex);
            i_ErrorFlags = readDecimal(aru8_ReadBuffer, ref RIndex);

            if (i_ErrorFlags < 0 || i_ErrorFlags > 255)
            {
                h_Serial.Dispose();
            }
            h_TempOk.Value = i_ErrorFlags == 0;
            h_ErrorReports.Value = errorMessage(i_ErrorFlags);
        }

        /// <summary>
        /// EF0 clears the flags; the device must answer 0.
        /// </summary>
        private void actionClearEf(ref int RIndex)
        {
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdEf, ascii.GetBytes("0"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, aru8_CmdEf, ref RIndex);
            if (readDecimal(aru8_ReadBuffer, ref RIndex) != 0)
            {
                h_Serial.Dispose();
            }
        }

        /// <summary>
        /// Returns "-" for 0; otherwise "ERROR:" followed by one sentence per set bit in bit order.
        /// Example: 5 has bits 0 and 2, giving "ERROR: LED overtheated. Fan 1 stall.".
        /// </summary>
        private string errorMessage(int i_ErrorFlags)
        {

            StringBuilder h_ErrorReportBuilder = new StringBuilder();

            if (i_ErrorFlags == 0)
            {
                return "-";
            }
            h_ErrorReportBuilder.Append("ERROR:");
            if (0 < (i_ErrorFlags & ERROR_FLAG_LED_TEMP_ERROR))
                h_ErrorReportBuilder.Append(" LED overtheated.");
            if (0 < (i_ErrorFlags & ERROR_FLAG_PCB_TEMP_ERROR))
                h_ErrorReportBuilder.Append(" Circuit board overtheated.");
            if (0 < (i_ErrorFlags & ERROR_FLAG_FAN0_ERROR))
                h_ErrorReportBuilder.Append(" Fan 1 stall.");
            if (0 < (i_ErrorFlags & ERROR_FLAG_FAN1_ERROR))
                h_ErrorReportBuilder.Append(" Fan 2 stall.");
            if (0 < (i_ErrorFlags & ERROR_FLAG_FAN2_ERROR))
                h_ErrorReportBuilder.Append(" Fan 3 stall.");
            if (0 < (i_ErrorFlags & ERROR_FLAG_LED_SENSOR_ERROR))
                h_ErrorReportBuilder.Append(" LED temperature-sensor defect.");
            if (0 < (i_ErrorFlags & ERROR_FLAG_PCB_SENSOR_ERROR))
                h_ErrorReportBuilder.Append(" Circuit board temperature-sensor defect.");
            if (0 < (i_ErrorFlags & ERROR_FLAG_HARDWARE))
                h_ErrorReportBuilder.Append(" Hardware defect or LED not connected.");
            return h_ErrorReportBuilder.ToString();
        }

        /// <summary>
        /// The shutter value is inverted relative to the LED: 0 means the LED is on and 1 means
        /// off. Other values count as off and dispose the link.
        /// </summary>
        private void actionGetLedOnOff(ref int RIndex, out bool b_LedOnOff)
        {
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdShutter, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, aru8_CmdShutter, ref RIndex);
            switch (readDecimal(aru8_ReadBuffer, ref RIndex))
            {
                case 0:
                    b_LedOnOff = true;
                    break;
                case 1:
                    b_LedOnOff = false;
                    break;
                default:
                    b_LedOnOff = false;
                    h_Serial.Dispose();
                    break;
            }
            h_OnOffOut.Value = b_LedOnOff;
        }

        private void actionSetLedOnOff(ref int RIndex, ref bool b_LedOnOff, bool force = false)
        {
            /*
             * b_LedOnOff
             */

            RIndex = 0;
            bool momentaryLedOnOff = false;
            if (force)
            {
                momentaryLedOnOff = true;
                h_OnOffPusher.reset();
                h_OnOffPusher.push(b_LedOnOff);
            }
            else
            {
                if (h_OnOffPusher.pushPull(b_LedOnOff, out b_LedOnOff))
                {
                    momentaryLedOnOff = true;

                }
            }

            if (momentaryLedOnOff)
            {
                // Inverted as in actionGetLedOnOff: turning the LED on sends S0. The confirmed
                // state from the reply is pushed back to the GUI.
                byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdShutter, ascii.GetBytes(b_LedOnOff == true ? "0" : "1"));
                writeCommand(aru8_WriteBuffer, cmd);
                readCommand(aru8_ReadBuffer, aru8_CmdShutter, ref RIndex);
                switch (readDecimal(aru8_ReadBuffer, ref RIndex))
                {
                    case 0:
                        b_LedOnOff = true;
                        break;
                    case 1:
                        b_LedOnOff = false;
                        break;
                    default:
                        b_LedOnOff = false;
                        h_Serial.Dispose();
                        break;
                }
                h_OnOffPusher.push(b_LedOnOff);
                h_OnOffOut.Value = b_LedOnOff;
            }
        }

        /// <summary>
        /// Reads L?; 0 is unlocked and 1 locked, and anything else counts as unlocked and disposes
        /// the link. It does not update any GUI output itself.
        /// </summary>
        private void actionGetPanelLock(ref int RIndex, out bool b_PanelLock)
        {
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdPanelLock, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, aru8_CmdPanelLock, ref RIndex);
            switch (readDecimal(aru8_ReadBuffer, ref RIndex))
            {
                case 0:
                    b_PanelLock = false;
                    break;
                case 1:
                    b_PanelLock = true;
                    break;
                default:
                    b_PanelLock = false;
                    h_Serial.Dispose();
                    break;
            }
        }

        /// <summary>
        /// Same forced or pushPull logic as the other setters; the reply must echo L1 or L0
        /// followed by a carriage return.
        /// </summary>
        private void actionSetPanelLock(ref int RIndex, ref bool b_PanelLock, bool force = false)
        {
            /*
             *  b_PanelLock
             */

            RIndex = 0;
            bool momentaryPanelLock = false;
            if (force)
            {
                momentaryPanelLock = true;
                h_PanelLockPusher.reset();
                h_PanelLockPusher.push(b_PanelLock);
            }
            else
            {
                if (h_PanelLockPusher.pushPull(b_PanelLock, out b_PanelLock))
                {
                    momentaryPanelLock = true;
                }
            }

            if (momentaryPanelLock)
            {
                byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdPanelLock, ascii.GetBytes(b_PanelLock ? "1" : "0"));
                writeCommand(aru8_WriteBuffer, cmd);
                readCommand(aru8_ReadBuffer, cmd, ref RIndex);
                readLineEnd(aru8_ReadBuffer, ref RIndex);
            }
        }

        private void actionGetStrobeMode(ref int RIndex, out bool b_StrobeMode)
        {
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdStrobeMode, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, aru8_CmdStrobeMode, ref RIndex);
            switch (readDecimal(aru8_ReadBuffer, ref RIndex))
            {
                case 0:
                    b_StrobeMode = false;
                    break;
                case 1:
                    b_StrobeMode = true;
                    break;
                default:
                    b_StrobeMode = false;
                    h_Serial.Dispose();
                    break;
            }
        }

        /// <summary>
        /// The strobe forms are switched to match the mode whether or not a change is sent, so they
        /// follow mode values read from the device as well.
        /// </summary>
        private void actionSetStrobeMode(ref int RIndex, ref bool b_StrobeMode)
        {
            /*
             *  b_StrobeMode
             */

            RIndex = 0;
            if (h_StrobeEnablePusher.pushPull(b_StrobeMode, out b_StrobeMode))
            {
                h_StrobeFormsActivator.setIfChanged(b_StrobeMode);
                byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdStrobeMode, ascii.GetBytes(b_StrobeMode ? "1" : "0"));
                writeCommand(aru8_WriteBuffer, cmd);
                readCommand(aru8_ReadBuffer, cmd, ref RIndex);
                readLineEnd(aru8_ReadBuffer, ref RIndex);
            }
            else
            {
                h_StrobeFormsActivator.setIfChanged(b_StrobeMode);
            }
        }

        /// <summary>
        /// SS reply 1 means running and 0 stopped; any other value counts as stopped and disposes
        /// the link.
        /// </summary>
        private void actionGetStrobeRun(ref int RIndex, out bool b_StrobeRun)
        {
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdStrobeRun, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, aru8_CmdStrobeRun, ref RIndex);
            switch (readDecimal(aru8_ReadBuffer, ref RIndex))
            {
                case 0:
                    b_StrobeRun = false;
                    break;
                case 1:
                    b_StrobeRun = true;
                    break;
                default:
                    b_StrobeRun = false;
                    h_Serial.Dispose();
                    break;
            }
        }

        /// <summary>
        /// Sends SS1 or SS0 only on a GUI change and expects an exact echo with the line end.
        /// </summary>
        private void actionSetStrobeRun(ref int RIndex, ref bool b_StrobeRun)
        {
            /*
             *  b_StrobeRun
             */

            RIndex = 0;
            if (h_StrobeRunPusher.pushPull(b_StrobeRun, out b_StrobeRun))
            {
                byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdStrobeRun, ascii.GetBytes(b_StrobeRun ? "1" : "0"));
                writeCommand(aru8_WriteBuffer, cmd);
                readCommand(aru8_ReadBuffer, cmd, ref RIndex);
                readLineEnd(aru8_ReadBuffer, ref RIndex);
            }
        }

        /// <summary>
        /// The reply is a decimal with one place, stored in tenths, so 2.5 gives 25. Values outside
        /// 1..50000, that is 0.1 to 5000.0, dispose the link.
        /// </summary>
        private void actionGetStrobePulse(ref int RIndex, ref int i_StrobePulse)
        {
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdStrobePulse, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, aru8_CmdStrobePulse, ref RIndex);
            try
            {
                i_StrobePulse = (int)(readDecimalDouble(aru8_ReadBuffer, ref RIndex) * 10);
            }
            catch (InvalidCastException e)
            {
                h_Serial.Dispose();
            }

            if (i_StrobePulse < 1 || i_StrobePulse > 50000)
            {
                h_Serial.Dispose();
            }
        }

        /// <summary>
        /// Converts tenths back to one decimal place with the invariant culture, so 25 is sent as
        /// SP2.5 regardless of locale, and expects an exact echo.
        /// </summary>
        private void actionSetStrobePulse(ref int RIndex, ref int i_StrobePulse)
        {
            /*
             *  i_StrobePulse
             */

            RIndex = 0;
            if (h_StrobePulsePusher.pushPull(i_StrobePulse, out i_StrobePulse))
            {
                byte[] cmd =
                    ArrayEx.ConcatArrays<byte>(
                        aru8_CmdStrobePulse,
                        ascii.GetBytes((i_StrobePulse / 10.0).ToString("0.0", CultureInfo.InvariantCulture)));
                writeCommand(aru8_WriteBuffer, cmd);
                readCommand(aru8_ReadBuffer, cmd, ref RIndex);
                readLineEnd(aru8_ReadBuffer, ref RIndex);
            }
        }

        /// <summary>
        /// Same tenths conversion as the pulse, but the lower limit is 2, that is 0.2.
        /// </summary>
        private void actionGetStrobePeriode(ref int RIndex, ref int i_StrobePeriode)
        {
            RIndex = 0;
            byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdStrobePeriode, ascii.GetBytes("?"));
            writeCommand(aru8_WriteBuffer, cmd);
            readCommand(aru8_ReadBuffer, aru8_CmdStrobePeriode, ref RIndex);
            try
            {
                i_StrobePeriode = (int)((readDecimalDouble(aru8_ReadBuffer, ref RIndex) * 10));
            }
            catch (InvalidCastException e)
            {
                h_Serial.Dispose();
            }
            if (i_StrobePeriode < 2 || i_StrobePeriode > 50000)
            {
                h_Serial.Dispose();
            }
        }

        /// <summary>
        /// Example: 125 tenths is sent as SE12.5, and the reply must echo it exactly with the line
        /// end.
        /// </summary>
        private void actionSetStrobePeriode(ref int RIndex, ref int i_StrobePeriode)
        {
            /*
             *  i_StrobePeriode
             */

            RIndex = 0;
            if (h_StrobePeriodePusher.pushPull(i_StrobePeriode, out i_StrobePeriode))
            {
                byte[] cmd = ArrayEx.ConcatArrays<byte>(aru8_CmdStrobePeriode, ascii.GetBytes((i_StrobePeriode / 10.0).ToString("0.0", CultureInfo.InvariantCulture)));
                writeCommand(aru8_WriteBuffer, cmd);
                readCommand(aru8_ReadBuffer, cmd, ref RIndex);
                readLineEnd(aru8_ReadBuffer, ref RIndex);
            }

        }

        /// <summary>
        /// Sets the port text from the selection and link state, and shows the identification only
        /// while the link is valid. Views are enabled for the current SupportLevel only when
        /// connected with no pending port change; otherwise they are all disabled.
        /// </summary>
        private void refreshPortStatusOut(ISerial h_S, string h_Portname, string h_TypeVersion)
        {
            bool refreshEnableStatus = false;
            string deviceName = "-";

            if (h_TypeVersion == null)
                h_TypeVersion = deviceName;

            if (h_Portname == h_ComSelector.PortNameNone)
            {
                h_PortStatusOut.Value = "Please select com-port.";
            }
            else if (h_S != null)
            {
                if (h_S.Valid == true)
                {
                    /*
                    * Show type and version here
                    */
                    deviceName = h_TypeVersion;

                    h_PortStatusOut.Value = "Connected to device.";
                    if (h_ComSelector.peekPortNameChanged() == false)
                    {
                        refreshEnableStatus = true;
                    }
                }
                else
                {
                    h_PortStatusOut.Value = "Communication error!";
                }
            }
            else
            {
                h_PortStatusOut.Value = "Cannot open com-port.";
            }
            h_DeviceOut.Value = deviceName;


            if (refreshEnableStatus)
            {
                refreshViewsEnableStatus(this.e_SupportLevel);
            }
            else
            {
                refreshViewsEnableStatus(SupportLevel.NONE);
            }
        }

        /// <summary>
        /// Applies the enable matrix per level: F3000_F5000 enables all groups except trim,
        /// F5000MED enables all except the strobe and other group, F5100IND enables only the basic
        /// groups, and every other level disables everything.
        /// </summary>
        private void refreshViewsEnableStatus(SupportLevel e_SupportLevel)
        {
            switch (e_SupportLevel)
            {
                case SupportLevel.F3000_F5000:
                    h_EnablePanelLock.reset(); h_EnablePanelLock.push(true);
                    h_EnableStateView.reset(); h_EnableStateView.push(true);
                    h_EnableShutter.reset(); h_EnableShutter.push(true);
                    h_EnableBrightness.reset(); h_EnableBrightness.push(true);
                    h_EnableOther.reset(); h_EnableOther.push(true);
                    h_EnableTrimMinCurrent.reset(); h_EnableTrimMinCurrent.push(false);
                    break;
                case SupportLevel.F5000MED:
                    h_EnablePanelLock.reset(); h_EnablePanelLock.push(true);
                    h_EnableStateView.reset(); h_EnableStateView.push(true);
                    h_EnableShutter.reset(); h_EnableShutter.push(true);
                    h_EnableBrightness.reset(); h_EnableBrightness.push(true);
                    h_EnableOther.reset(); h_EnableOther.push(false);
                    h_EnableTrimMinCurrent.reset(); h_EnableTrimMinCurrent.push(true);
                    break;
                case SupportLevel.F5100IND:
                    h_EnablePanelLock.reset(); h_EnablePanelLock.push(true);
                    h_EnableStateView.reset(); h_EnableStateView.push(true);
                    h_EnableShutter.reset(); h_EnableShutter.push(true);
                    h_EnableBrightness.reset(); h_EnableBrightness.push(true);
                    h_EnableOther.reset(); h_EnableOther.push(false);
                    h_EnableTrimMinCurrent.reset(); h_EnableTrimMinCurrent.push(false);
                    break;
                default:
                    h_EnablePanelLock.reset(); h_EnablePanelLock.push(false);
                    h_EnableStateView.reset(); h_EnableStateView.push(false);
                    h_EnableShutter.reset(); h_EnableShutter.push(false);
                    h_EnableBrightness.reset(); h_EnableBrightness.push(false);
                    h_EnableOther.reset(); h_EnableOther.push(false);
                    h_EnableTrimMinCurrent.reset(); h_EnableTrimMinCurrent.push(false);
                    break;
            }
        }


        /// <summary>
        /// Reads ByteCount bytes into the shared read buffer at StartIndex and returns a copy,
        /// advancing StartIndex. It returns an empty array when the link is no longer valid.
        /// </summary>
        private byte[] readByteArray(byte[] aru8_RBuffer, int ByteCount, ref int StartIndex)
        {
            h_Serial.readBytes(aru8_ReadBuffer, StartIndex, ByteCount);

            if (h_Serial.Valid == false)
            {
                return new byte[0];
            }
            else
            {
                byte[] ret = new byte[ByteCount];
                Array.Copy(aru8_ReadBuffer, StartIndex, ret, 0, ByteCount);
                StartIndex += ByteCount;
                return ret;
            }
        }

        /// <summary>
        /// A reply that is not an integer, including null from readString, disposes the link;
        /// TryParse then leaves ret at 0, which is returned.
        /// </summary>
        private int readDecimal(byte[] aru8_RBuffer, ref int StartIndex)
        {
            int ret;
            if (int.TryParse(readString(aru8_RBuffer, ref StartIndex), out ret) == false)
            {
                h_Serial.Dispose();
            }

            return ret;
        }

        /// <summary>
        /// Parses with the invariant culture, so a point is the decimal separator; a failure
        /// disposes the link and returns 0.
        /// </summary>
        private double readDecimalDouble(byte[] aru8_RBuffer, ref int StartIndex)
        {
            double ret;
            if (double.TryParse(readString(aru8_RBuffer, ref StartIndex), System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out ret) == false)
            {
                h_Serial.Dispose();
            }
            return ret;
        }

        /// <summary>
        /// Reads exactly the command's length from StartIndex, with an optional timeout when
        /// i_TimeOut is not zero, and compares it byte by byte. A mismatch disposes the link, but
        /// the received text is still returned and StartIndex still advances.
        /// </summary>
        private string readCommand(byte[] aru8_RBuffer, byte[] aru8_Command, ref int StartIndex, int i_TimeOut = 0)
        {
            if (i_TimeOut != 0)
            {
                h_Serial.readBytes(aru8_RBuffer, StartIndex, aru8_Command.Length, i_TimeOut);
            }
            else
            {
                h_Serial.readBytes(aru8_RBuffer, StartIndex, aru8_Command.Length);
            }
            bool CommandMatch = true;
            for (int i = 0; i < aru8_Command.Length; i++)
            {
                if (aru8_Command[i] != aru8_RBuffer[StartIndex + i])
                {
                    CommandMatch = false;
                    break;
                }
            }

            if (CommandMatch == false)
            {
                h_Serial.Dispose();
            }

            string ret = ascii.GetString(aru8_RBuffer, StartIndex, aru8_Command.Length);
            StartIndex += aru8_Command.Length;

            return ret;
        }

        /// <summary>
        /// Expects exactly one carriage return at StartIndex; any other byte disposes the link.
        /// </summary>
        private void readLineEnd(byte[] aru8_RBuffer, ref int StartIndex)
        {
            h_Serial.readBytes(aru8_RBuffer, StartIndex, 1);

            if (aru8_RBuffer[StartIndex] != u8_LineEnd)
            {
                h_Serial.Dispose();
            }
            StartIndex += 1;
        }

        /// <summary>
        /// Copies the command to the start of the buffer, appends the carriage return and writes
        /// both. Example: B? is sent as three bytes, B, ? and 13.
        /// </summary>
        private void writeCommand(byte[] aru8_WBuffer, byte[] aru8_Command)
        {
            aru8_Command.CopyTo(aru8_WBuffer, 0);
            aru8_WBuffer[aru8_Command.Length] = u8_LineEnd;
            h_Serial.writeBytes(aru8_WBuffer, aru8_Command.Length + 1);
        }

        /// <summary>
        /// Reads one byte at a time until a carriage return or a 0 byte. Example: after readCommand
        /// consumed B at index 0, the reply 50 plus CR fills indexes 1..3, the CR becomes 0, the
        /// result "50" is returned and StartIndex becomes 5.
        /// </summary>
        private string readString(byte[] aru8_RBuffer, ref int StartIndex)
        {
            int ReadIndex = StartIndex;
            do
            {
                // Stops at the end of the 256-byte buffer so an endless line cannot overrun it.
                if (ReadIndex >= aru8_RBuffer.Length)
                {
                    h_Serial.Dispose();
                    break;
                }
                h_Serial.readBytes(aru8_RBuffer, ReadIndex, 1);

                if (h_Serial.Valid == false)
                {
                    break;
                }

                ReadIndex++;
                // The terminator is replaced with 0, which ends the loop and is trimmed from the
                // result.
                if (aru8_RBuffer[ReadIndex - 1] == u8_LineEnd)
                {
                    aru8_RBuffer[ReadIndex - 1] = 0;
                }
            } while (aru8_RBuffer[ReadIndex - 1] != 0);

            if (h_Serial.Valid == true)
            {
                string ret = ascii.GetString(aru8_RBuffer, StartIndex, ReadIndex - StartIndex);
                // StartIndex skips one slot past the terminator; callers reset RIndex before each
                // command, so the gap has no effect on later reads.
                StartIndex = ReadIndex + 1;
                return ret.TrimEnd('\0');
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Like readLineEnd, but the byte is checked only while the link is still valid, and
        /// StartIndex advances only on a match.
        /// </summary>
        private void readAndCheckLineEnd(byte[] aru8_RBuffer, ref int StartIndex)
        {
            h_Serial.readBytes(aru8_RBuffer, StartIndex, 1);

            if (h_Serial.Valid == true)
            {
                if (u8_LineEnd != aru8_RBuffer[StartIndex])
                {
                    h_Serial.Dispose();
                    return;
                }
                else
                {
                    StartIndex += 1;
                }
            }
        }

        #endregion BACKGROUND METHODS
    }
}
