/*
 * Connects a main window and a trim dialog to an FxConnection device link through shared IInOut
 * values, each bound to one or more on-screen views. The constructor installs global exception
 * handlers, creates both forms and hooks their events, and runApp then starts the message loop.
 * When the main form loads, every value is created and passed to the connection through fluent
 * setters: pushers carry user-set values, and Out values show device state. The menu is built
 * last. Shown starts the connection thread and FormClosing stops the threads. The trim dialog
 * appears only while two flags and the main form's visibility all agree.
 */
namespace MwxCom.controller
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Threading;
    using System.Diagnostics;
    using System.IO.Ports;
    using System.IO;
    using System.Drawing;

    using MiroNix.modules.controller.inout;
    using MiroNix.globals.Events;
    using MiroNix.modules.view.inout;
    using MiroNix.modules.controller.messages;
    using MiroNix.modules.view.messages;
    using MiroNix.modules.controller.menu;
    using MiroNix.modules.view.menu;
    using MiroNix.modules.controller.serial;
    using MiroNix.modules.controller.threadmanager;

    using FxCom.modules.controller.Composition;
    using FxCom.modules.controller.ProtocolFx;
    using FxCom.modules.view.inout;
    using FxCom.modules.view.ProtocolFx;

    /// <summary>
    /// Construction only creates the forms and hooks events; the values, the connection and the
    /// menu exist only after the main form's Load fires inside runApp, so those fields stay null
    /// until then.
    /// </summary>
    internal class Controller
    {
        /// <summary>
        /// The three constants set the range and start value of the trim value and its track bar;
        /// the default 3993 lies inside 3816..4012, 19 below the maximum.
        /// </summary>
        private const int PRECISE_CURRENT_THRESHOLD_MIN = 3816;
        private const int PRECISE_CURRENT_PERCENT1_MAX = 4012;
        private const int PRECISE_CURRENT_PERCENT1_DEFAULT = 3993;

        private Form1 h_FormMain;
        private FormTrimMinCurrent h_FormTrimMinCurrent;

        /// <summary>
        /// Main form height after the strobe brightness group's space is removed; it is used as
        /// both the minimum and the maximum height, so the user can resize the form only in width.
        /// </summary>
        private int i_MaxHeight;

        /// <summary>
        /// Each value below is created in formMainLoad with a start value, and the numeric ones
        /// also get a min and max; views added with addIView show it or change it.
        /// </summary>
        private IInOutInt h_Periode;
        private IInOutInt h_PeriodeLog;
        private IInOutInt h_Duty;
        private IInOutInt h_DutyLog;
        private IInOutInt h_Brightness;
        private IInOutInt h_TrimMinCurrent;
        private IInOutBool h_LedOnOff;
        /// <summary>
        /// Active, Save and Cancel have no views: the controller sets them and the connection
        /// receives them as pushers, so they act as signals from the trim dialog.
        /// </summary>
        private IInOutBool h_TrimMinCurrentActive;
        private IInOutBool h_TrimMinCurrentSave;
        private IInOutBool h_TrimMinCurrentCancel;
        private IInOutBool h_StrobeEnable;
        private IInOutBool h_PanelLock;
        private IInOutDouble h_Frequency;
        private IInOutInt h_StrobeBrightness;
        
        /// <summary>
        /// Static, so the trim dialog is moved to the main form's location only on its first Load,
        /// and the flag is shared by all Controller instances.
        /// </summary>
        private static bool mFormTrimMinCurrentLoadFirstDone = false;
        /// <summary>
        /// User request to show the trim dialog; it is shown only when this,
        /// mEnableFormTrimMinCurrent and the main form's visibility are all true.
        /// </summary>
        private bool mVisibleFormTrimMinCurrent;
        /// <summary>
        /// Set from the connection's enable callback; false hides the dialog and disables its menu
        /// item.
        /// </summary>
        private bool mEnableFormTrimMinCurrent;
      

        /// <summary>
        /// Created in formMainLoad and started in mainFormShown; WinForms raises Load before Shown,
        /// so it exists by then.
        /// </summary>
        private FxConnection h_FxConnection;

        /// <summary>
        /// Created here rather than in formMainLoad, so the enable and disable methods can switch
        /// it, and formMainLoad can add it to the Tools menu.
        /// </summary>
        private IMenuItem4Con h_MenuItemTrimMinCurrent;
       
        public Controller()
        {
            //call exceptionhandlers
            Application.ThreadException += new ThreadExceptionEventHandler(unhandledUIThreadException);
            // CatchException sends UI-thread exceptions to the ThreadException handler above
            // instead of ending the app; it must be set before the first window is created, which
            // is why it comes before new Form1().
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            // Exceptions on other threads reach unhandlednonUIException, which only shows their
            // text.
            AppDomain.CurrentDomain.UnhandledException
                += new UnhandledExceptionEventHandler(unhandlednonUIException);

            //Create Form
            this.h_FormMain = new Form1();
            // Load does all the wiring, Shown starts the connection, and FormClosing stops the
            // threads; this order depends on WinForms raising the events in that sequence.
            this.h_FormMain.Load += formMainLoad;
            this.h_FormMain.Shown += mainFormShown;
            this.h_FormMain.FormClosing += formMainClosing;

            h_FormTrimMinCurrent = new FormTrimMinCurrent();
            // Runs on each Load of the trim dialog, but the handler acts only the first time.
            h_FormTrimMinCurrent.Load += formTrimMinCurrentLoad;
            // Opening the dialog from this menu item works only when the connection has enabled
            // it; formMainLoad ends by disabling it.
            h_MenuItemTrimMinCurrent = MenuFactory.newMenuItem(
                "Trim minimal brightness",
                delegate(object oo, EventArgs ee)
                {
                    showFormTrimMinCurrent();
                }
                );
            // Cancel is set to true before hide clears Active, so the connection sees the cancel
            // signal while the dialog is still marked active.
            h_FormTrimMinCurrent.btnMinCurrentCancel.Click += delegate(object oo, EventArgs ee)
            {
                h_TrimMinCurrentCancel.Value = true;
                hideFormTrimMinCurrent();
            };
            // Same order as Cancel: Save is set first, then Active is cleared by
            // hideFormTrimMinCurrent.
            h_FormTrimMinCurrent.btnMinCurrentSave.Click += delegate(object oo, EventArgs ee)
            {
                h_TrimMinCurrentSave.Value = true;
                hideFormTrimMinCurrent();
            };
        }
        /// <summary>
        /// Blocks until the main form closes; the Load and Shown handlers run inside this call.
        /// </summary>
        public void runApp()
        {
            //run app 
            Application.Run(this.h_FormMain);
        }
        private void exitApp()
        {
            // Called from FormClosing, so the worker threads are asked to stop while the form is
            // still closing.
            ThreadManager.exitThreads();
        }

        //event handlers
        private void mainFormShown(Object sender, System.EventArgs e)
        {
            // The device thread starts only after the window is on screen, so its first updates
            // reach controls that already exist.
            h_FxConnection.startThread();
        }

        private void formTrimMinCurrentLoad(Object sender, System.EventArgs e)
        {
            if (!mFormTrimMinCurrentLoadFirstDone)
            {
                mFormTrimMinCurrentLoadFirstDone = true;
                // Copies the main form's position once, so the dialog first opens over the main
                // window; later opens keep wherever the user moved it.
                h_FormTrimMinCurrent.Location = h_FormMain.Location;
            }
        }

        private void formMainLoad(Object sender, System.EventArgs e)
        {
            // The version string is read once here and captured by the Info menu delegate below.
            string V = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            //Resize form
            h_FormMain.Height -= (h_FormMain.grpStrobeBrightnessControl.Height + 3);
            // The height already has the strobe brightness group's height plus 3 pixels removed;
            // for example, a 400-pixel form with a 120-pixel group becomes 277.
            i_MaxHeight = h_FormMain.Height;
            Msg.Container.enable(false);
            h_FormMain.MaximumSize = new Size(h_FormMain.MaximumSize.Width, i_MaxHeight);
            h_FormMain.MinimumSize = new Size(h_FormMain.MinimumSize.Width, i_MaxHeight);


            // The strobe brightness group and its state label and text box are placed over the
            // normal brightness ones; the strobe forms activator later shows one set and hides the
            // other, so they share the same spot.
            h_FormMain.grpStrobeBrightnessControl.Location = h_FormMain.grpBrightnessControl.Location;
            h_FormMain.lblStateStrobeBrightness.Location = h_FormMain.lblStateBrightness.Location;
            h_FormMain.txtStateStrobeBrightness.Location = h_FormMain.txtStateBrightness.Location;

            // Each merge object has a primary and a secondary view, and these are attached to two
            // different values below, so a change on one side reaches the other: period and
            // frequency, then period and its log track bar, then duty and its log track bar.
            MergePeriodeFrequency h_PeriodeFrequencyMerge = new MergePeriodeFrequency(false, true);
            MergePeriodeLog h_PeriodLogMerge = new MergePeriodeLog();
            MergePeriodeLog h_DutyLogMerge = new MergePeriodeLog();

            //Add Inout Views

            h_Frequency = InOutFactory.newIInOutDouble(5.0, 0.2, 5000.0)
                .addIView(new ViewTextBoxDouble(h_FormMain.txtFrequency))
                .addIView(h_PeriodeFrequencyMerge.h_IViewSec);

            // Value behind the period track bar, in LogMin..LogMax; it reaches h_Periode only
            // through h_PeriodLogMerge.
            h_PeriodeLog = InOutFactory.newIInOutInt(2000, MergePeriodeLog.LogMin, MergePeriodeLog.LogMax)
                .addIView(new ViewTrackBarInt(h_FormMain.trkPeriode, MergePeriodeLog.LogMin, MergePeriodeLog.LogMax, false))
                .addIView(h_PeriodLogMerge.h_IViewSec);


            // Period 2000 within 2..50000, shown in its text box and linked to both the frequency
            // merge and the log merge, so editing either frequency or the track bar updates it.
            h_Periode = InOutFactory.newIInOutInt(2000, 2, 50000)
                .addIView(new ViewTextBoxInt(h_FormMain.txtPeriode, 1))
                .addIView(h_PeriodeFrequencyMerge.h_IViewPrim)
                .addIView(h_PeriodLogMerge.h_IViewPrim);

            // Duty uses its own MergePeriodeLog instance, so moving the duty track bar never
            // affects the period.
            h_DutyLog = InOutFactory.newIInOutInt(200, MergePeriodeLog.LogMin, MergePeriodeLog.LogMax)
                .addIView(new ViewTrackBarInt(h_FormMain.trkDuty, MergePeriodeLog.LogMin, MergePeriodeLog.LogMax, false))
                .addIView(h_DutyLogMerge.h_IViewSec);

            // Duty is bounded by MergePeriodeMin..PeriodeMax rather than by explicit numbers.
            h_Duty = InOutFactory.newIInOutInt(200, MergePeriodeLog.PeriodeMin, MergePeriodeLog.PeriodeMax)
                .addIView(new ViewTextBoxInt(h_FormMain.txtDuty, 1))
                .addIView(h_DutyLogMerge.h_IViewPrim);

            h_StrobeEnable = InOutFactory.newIInOutBool(false)
                .addIView(new ViewCheckBoxBool(h_FormMain.chkStrobeEnable));

            


            // The trim value and both its views use the constant range; unlike the other views
            // here, both receive the main form through setInvoker.
            h_TrimMinCurrent = InOutFactory.newIInOutInt(PRECISE_CURRENT_PERCENT1_DEFAULT, PRECISE_CURRENT_THRESHOLD_MIN, PRECISE_CURRENT_PERCENT1_MAX)
                .addIView(new ViewTextBoxIntCurrent(h_FormTrimMinCurrent.txtMinCurrent).setInvoker(h_FormMain))
                .addIView(new ViewTrackBarInt(h_FormTrimMinCurrent.trkMinCurrent, PRECISE_CURRENT_THRESHOLD_MIN, PRECISE_CURRENT_PERCENT1_MAX, true).setInvoker(h_FormMain));


            // Brightness 50 within 0..100; each of the five buttons is bound to the fixed value
            // written beside it.
            h_Brightness = InOutFactory.newIInOutInt(50, 0, 100)
                .addIView(new ViewTextBoxInt(h_FormMain.txtBrightness, 0))
                .addIView(new ViewTrackBarInt(h_FormMain.trkBrightness, 0, 100, false))
                .addIView(new ViewButtonInt(0, h_FormMain.btn0))
                .addIView(new ViewButtonInt(30, h_FormMain.btn30))
                .addIView(new ViewButtonInt(50, h_FormMain.btn50))
                .addIView(new ViewButtonInt(70, h_FormMain.btn70))
                .addIView(new ViewButtonInt(100, h_FormMain.btn100));


            // Two buttons on one bool: btnOff is bound to false and btnOn to true.
            h_LedOnOff = InOutFactory.newIInOutBool(true)
                .addIView(new ViewButtonBool(false, h_FormMain.btnOff, true))
                .addIView(new ViewButtonBool(true, h_FormMain.btnOn, true));


            // Created without views, since only the dialog button handlers and show/hide change
            // them.
            h_TrimMinCurrentActive = InOutFactory.newIInOutBool(false);
            h_TrimMinCurrentSave = InOutFactory.newIInOutBool(false);
            h_TrimMinCurrentCancel = InOutFactory.newIInOutBool(false);

            h_PanelLock = InOutFactory.newIInOutBool(false)
                .addIView(new ViewCheckBoxBool(h_FormMain.chkPanelLock));

            // Same layout as h_Brightness, but without a 0 button.
            h_StrobeBrightness = InOutFactory.newIInOutInt(50, 0, 100)
                .addIView(new ViewTextBoxInt(h_FormMain.txtStrobeBrightness, 0))
                .addIView(new ViewTrackBarInt(h_FormMain.trkStrobeBrightness, 0, 100, false))
                .addIView(new ViewButtonInt(30, h_FormMain.btnStrobe30))
                .addIView(new ViewButtonInt(50, h_FormMain.btnStrobe50))
                .addIView(new ViewButtonInt(70, h_FormMain.btnStrobe70))
                .addIView(new ViewButtonInt(100, h_FormMain.btnStrobe100));

            //default icon
            h_FormMain.Icon = global::FxCom.Properties.Resources.Photonic128;

            //set message view (errortextbox in mainform)
            Msg.setIMessagesView(new MessagesView("Errors", global::FxCom.Properties.Resources.Photonic128, true));

            //create comselector
            IComSelector h_ComSelector = SerialFactory.newComselector(
                InOutFactory.newIInOutDict(null, null)
                .addIView(new ViewComboDict(h_FormMain.cmbComport)),
                Application.CommonAppDataPath + @"\SerialConfig.xml");

            //create fxconnection
            this.h_FxConnection = new FxConnection(
                h_ComSelector,
                Application.CommonAppDataPath + @"\SupportedDevices.xml",
                this.h_FormMain)

                .setDeviceOut(
                    InOutFactory.newIInOutString("")
                        .addIView(new ViewTextBoxString(this.h_FormMain.txtDevice)))

                .setPortStatusOut(
                    InOutFactory.newIInOutString("Please wait ...")
                        .addIView(new ViewLabelString(this.h_FormMain.lblPortStatus)))

                .setEnablePanelLock(
                    InOutFactory.newIInOutBoolPusher(
                        InOutFactory.newIInOutBool(false)
                            .addIView(new ViewControlEnable(this.h_FormMain.grpSettings))))

                .setEnableBrightnessPusher(
                    InOutFactory.newIInOutBoolPusher(
                        InOutFactory.newIInOutBool(false)
                            .addIView(new ViewControlEnable(this.h_FormMain.grpBrightnessControl))))

                .setEnableStateViewPusher(
                    InOutFactory.newIInOutBoolPusher(
                        InOutFactory.newIInOutBool(false)
                            .addIView(new ViewControlEnable(this.h_FormMain.grpLightSourceState))))

                .setEnableShutterPusher(
                    InOutFactory.newIInOutBoolPusher(
                        InOutFactory.newIInOutBool(false)
                            .addIView(new ViewControlEnable(this.h_FormMain.grpLampControl))))

                .setEnableOtherPusher(
                    InOutFactory.newIInOutBoolPusher(
                        InOutFactory.newIInOutBool(false)
                            .addIView(new ViewControlEnable(this.h_FormMain.grpStrobeControl))
                            .addIView(new ViewControlEnable(this.h_FormMain.grpStrobeBrightnessControl))))

                .setEnableTrimMinCurrentPusher(
                    InOutFactory.newIInOutBoolPusher(
                        InOutFactory.newIInOutBool(false)
                            .addIView(new EventWrapperBool(
                                delegate(object s, EventArgsBool ev)
                                {
                                    // The connection drives this view; true enables the trim menu
                                    // item and may show the dialog, and false disables it and
                                    // hides the dialog. Both methods go through Invoke, so the
                                    // call works from the connection's thread.
                                    if (ev.Value)
                                    {
                                        enableFormTrimMinCurrent();
                                    }
                                    else
                                    {
                                        disableFormTrimMinCurrent();
                                    }
                                }))))

                .setDataReportContainer(
                    Msg.newMessageContainer()
                        .setMessagesView(new MessagesView("Serial data", global::FxCom.Properties.Resources.Photonic128, false))
                        .setClearOnClose(false))


                .setErrorReports(
                    InOutFactory.newIInOutString("")
                        .addIView(new ViewTextBoxString(this.h_FormMain.txtErrorReports)))

                .setLightGuideOk(
                    InOutFactory.newIInOutBool(true)
                        .addIView(new ViewLabelBool(this.h_FormMain.lblLightGuideOk, "Insert Lightguide", "Lightguide Ok")))

                .setTempOk(
                    InOutFactory.newIInOutBool(true)
                        .addIView(new ViewLabelBool(this.h_FormMain.lblTempOk, "Error", "Status Ok")))

                .setTrimMinCurrentPusher(
                    InOutFactory.newIInOutIntPusher(h_TrimMinCurrent))

                .setBrightnessOut(
                InOutFactory.newIInOutInt(0, 0, 100)
                .addIView(new ViewTextBoxInt(this.h_FormMain.txtStateBrightness, 0)))

                .setBrightnessPusher(
                    InOutFactory.newIInOutIntPusher(this.h_Brightness))

                .setOnOffPusher(
                    InOutFactory.newIInOutBoolPusher(this.h_LedOnOff))

                .setOnOffOut(
                    InOutFactory.newIInOutBool(true)
                        .addIView(new ViewLabelBool(this.h_FormMain.lblLampEnable, "LED Off", "LED On")))

                .setPanelLockPusher(
                    InOutFactory.newIInOutBoolPusher(this.h_PanelLock))

                .setTrimMinCurrentActivePusher(
                    InOutFactory.newIInOutBoolPusher(h_TrimMinCurrentActive))

                .setTrimMinCurrentSavePusher(
                    InOutFactory.newIInOutBoolPusher(h_TrimMinCurrentSave))

                 .setTrimMinCurrentCancelPusher(
                    InOutFactory.newIInOutBoolPusher(h_TrimMinCurrentCancel))

                .setStrobeEnablePusher(
                    InOutFactory.newIInOutBoolPusher(this.h_StrobeEnable))

                .setStrobeRunPusher(
                    InOutFactory.newIInOutBoolPusher(
                        InOutFactory.newIInOutBool(true)
                            .addIView(new ViewCheckBoxBool(this.h_FormMain.chkStrobeRun))))

                .setStrobeBrightnessPusher(
                    InOutFactory.newIInOutIntPusher(this.h_StrobeBrightness))

                .setStrobePulsePusher(
                    InOutFactory.newIInOutIntPusher(this.h_Duty))

                .setStrobePeriodePusher(
                    InOutFactory.newIInOutIntPusher(this.h_Periode))

                .setStrobeFormsActivator(
                    InOutFactory.newIInOutBool(false)
                        .addIView(new ViewControlEnable(this.h_FormMain.chkStrobeRun))
                        .addIView(new ViewControlEnable(this.h_FormMain.lblPeriode))
                        .addIView(new ViewControlEnable(this.h_FormMain.lblFrequency))
                        .addIView(new ViewControlEnable(this.h_FormMain.lblDuty))
                        .addIView(new ViewControlEnable(this.h_FormMain.lblPeriodeUnit))
                        .addIView(new ViewControlEnable(this.h_FormMain.lblFrequencyUnit))
                        .addIView(new ViewControlEnable(this.h_FormMain.lblDutyUnit))
                        .addIView(new ViewControlEnable(this.h_FormMain.txtPeriode))
                        .addIView(new ViewControlEnable(this.h_FormMain.txtFrequency))
                        .addIView(new ViewControlEnable(this.h_FormMain.txtDuty))
                        .addIView(new ViewControlEnable(this.h_FormMain.trkPeriode))
                        .addIView(new ViewControlEnable(this.h_FormMain.trkDuty))
                        .addIView(new ViewControlVisible(this.h_FormMain.grpBrightnessControl, true))
                        .addIView(new ViewControlVisible(this.h_FormMain.grpStrobeBrightnessControl, false))
                        .addIView(new ViewControlVisible(this.h_FormMain.lblStateBrightness, true))
                        .addIView(new ViewControlVisible(this.h_FormMain.lblStateStrobeBrightness, false))
                        .addIView(new ViewControlVisible(this.h_FormMain.txtStateBrightness, true))
                        .addIView(new ViewControlVisible(this.h_FormMain.txtStateStrobeBrightness, false)))

                .setStrobeBrightnessOut(
                InOutFactory.newIInOutInt(0, 0, 100)
                .addIView(new ViewTextBoxInt(this.h_FormMain.txtStateStrobeBrightness, 0)));

            //create menu
            IMenuItem4Con h_MenuStrip = MenuFactory.newMenuItem(null, null)
                .addConMenuItem(MenuFactory.newMenuItem("File", null)
                    .addConMenuItem(MenuFactory.newMenuItem("View appdata", viewAppdata))
                    .addConMenuItem(MenuFactory.newMenuItem("Exit", menuFileExit)))
                .addConMenuItem(MenuFactory.newMenuItem("Tools", null)
                    .addConMenuItem(h_FxConnection.getFirmwareUpdate().getMenuItem())
                    .addConMenuItem(h_MenuItemTrimMinCurrent))
                .addConMenuItem(MenuFactory.newMenuItem("Help", null)
                    .addConMenuItem(MenuFactory.newMenuItem("Info",
                        delegate(object s2, EventArgs e2)
                        {
                            // Shows the version captured at Load together with the firmware update
                            // descriptions.
                            MessageBox.Show("FxCom Version: " + V + "\r\n\r\nIncluded firmware-updates:\r\n" + FxConnection.FirmwareUpdate.UpdatePacksDescription + "\r\nwww.vendor.example", "FXCom");
                        }

                        ))
                    )
                ;

            // Turns the menu model into a WinForms MenuStrip bound to the main form.
            MenuStrip h_ViewMenu = MenuViewFactory.newMenuStrip(
                MenuFactory.getViewMenuItem(h_MenuStrip).ViewMenuItems,
                h_FormMain);

            // The strip is docked, registered as the form's main menu and added to its controls,
            // so it becomes visible and owns the menu shortcuts.
            h_ViewMenu.Dock = DockStyle.Top;
            h_FormMain.MainMenuStrip = h_ViewMenu;
            h_FormMain.Controls.Add(h_ViewMenu);
            // Puts keyboard focus on the COM port box at start.
            h_FormMain.cmbComport.Select();
            // Runs on the UI thread during Load, where Invoke runs the delegate directly; it
            // leaves both flags false and the menu item disabled.
            disableFormTrimMinCurrent();//Trimm current is enabled later
        }

        private void showFormTrimMinCurrent()
        {
            // Active is set before the dialog is shown. refreshFormVisible may block in ShowDialog
            // until the dialog is hidden again.
            this.h_TrimMinCurrentActive.Value = true;
            this.mVisibleFormTrimMinCurrent = true;
            this.refreshFormVisible();
        }

        private void hideFormTrimMinCurrent()
        {
            // Clearing the visibility request makes refreshFormVisible hide the dialog, which ends
            // its modal loop.
            this.h_TrimMinCurrentActive.Value = false;
            this.mVisibleFormTrimMinCurrent = false;
            this.refreshFormVisible();
        }

        private void enableFormTrimMinCurrent()
        {
            try
            {
                // Invoke marshals the work onto the main form's thread and waits for it; any
                // exception from the Invoke or the delegate is caught and ignored.
                this.h_FormMain.Invoke(new Action(() =>
                {
                    h_MenuItemTrimMinCurrent.setEnable(this, new EventArgsBool(true));
                    this.mEnableFormTrimMinCurrent = true;
                    this.refreshFormVisible();
                }));
            }
            catch (Exception)
            {
            }
        }

        private void disableFormTrimMinCurrent()
        {
            try
            {
                this.h_FormMain.Invoke(new Action(() =>
                {
                    // Disabling also clears the user's visibility request and Active, so enabling
                    // again later does not reopen the dialog by itself.
                    this.h_TrimMinCurrentActive.Value = false;
                    this.mVisibleFormTrimMinCurrent = false;
                    h_MenuItemTrimMinCurrent.setEnable(this, new EventArgsBool(false));
                    this.mEnableFormTrimMinCurrent = false;
                    this.refreshFormVisible();
                }));
            }
            catch (Exception)
            {
            }
        }

        private void refreshFormVisible()
        {
            // All three must hold to show the dialog; for example, if the user opened it (visible
            // true) and the device then disables it (enable false), the else branch hides it.
            if (
                this.mVisibleFormTrimMinCurrent
                && this.mEnableFormTrimMinCurrent
                && this.h_FormMain.Visible)
            {
                if (!this.h_FormTrimMinCurrent.Visible)
                {
                    // ShowDialog blocks here until the dialog is hidden by Save, Cancel or the
                    // disable path, and a hidden modal dialog keeps its instance for reuse.
                    this.h_FormTrimMinCurrent.ShowDialog();
                    // Mono leaves the owner disabled when a modal dialog is hidden, not closed.
                    this.h_FormMain.Enabled = true;
                }
            }
            else
            {
                // Hide only when shown, so repeated refreshes do nothing.
                if (this.h_FormTrimMinCurrent.Visible)
                {
                    this.h_FormTrimMinCurrent.Hide();
                }
            }
        }

        private void formMainVisibleChanged(Object sender, System.EventArgs e)
        {
            this.refreshFormVisible();
        }

        /// <summary>
        /// Does nothing when the folder does not exist.
        /// </summary>
        private static void OpenExplorer(string path)
        {
            if (Directory.Exists(path))
            {
                Process.Start("explorer.exe", path);
            }
        }



        private void formMainClosing(Object sender, FormClosingEventArgs e)
        {
            // The close is not cancelled; the threads are told to exit as the form goes away.
            this.exitApp();
        }
        private void menuFileExit(Object sender, System.EventArgs e)
        {
            // Close raises FormClosing, so this exit also passes through formMainClosing and
            // exitApp.
            this.h_FormMain.Close();
        }

        private void viewAppdata(Object sender, System.EventArgs e)
        {
            // This folder holds SerialConfig.xml and SupportedDevices.xml, which formMainLoad
            // passes to the COM port selector and the connection.
            OpenExplorer(Application.CommonAppDataPath);
        }


        //unhandle exceptions
        private void unhandledUIThreadException(object s, ThreadExceptionEventArgs e)
        {
            // Shows the full exception text, including the stack trace, and the app keeps running
            // because of the CatchException mode.
            MessageBox.Show("unhandledUIThreadException: " + e.Exception.ToString());
        }

        private void unhandlednonUIException(object s, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is an object, so its ToString is shown whatever type it has.
            MessageBox.Show("unhandlednonUIException: " + e.ExceptionObject.ToString());
        }
    }
}
