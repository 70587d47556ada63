namespace MwxCom
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbComport = new System.Windows.Forms.ComboBox();
            this.lblPortStatus = new System.Windows.Forms.Label();
            this.txtDevice = new System.Windows.Forms.TextBox();
            this.grpSettings = new System.Windows.Forms.GroupBox();
            this.chkPanelLock = new System.Windows.Forms.CheckBox();
            this.grpLightSourceState = new System.Windows.Forms.GroupBox();
            this.lblStateBrightness = new System.Windows.Forms.Label();
            this.txtStateBrightness = new System.Windows.Forms.TextBox();
            this.lblStateStrobeBrightness = new System.Windows.Forms.Label();
            this.txtStateStrobeBrightness = new System.Windows.Forms.TextBox();
            this.lblLampEnable = new System.Windows.Forms.Label();
            this.lblLightGuideOk = new System.Windows.Forms.Label();
            this.lblTempOk = new System.Windows.Forms.Label();
            this.txtErrorReports = new System.Windows.Forms.TextBox();
            this.grpLampControl = new System.Windows.Forms.GroupBox();
            this.btnOn = new System.Windows.Forms.Button();
            this.btnOff = new System.Windows.Forms.Button();
            this.grpBrightnessControl = new System.Windows.Forms.GroupBox();
            this.txtBrightness = new System.Windows.Forms.TextBox();
            this.trkBrightness = new System.Windows.Forms.TrackBar();
            this.btn0 = new System.Windows.Forms.Button();
            this.btn30 = new System.Windows.Forms.Button();
            this.btn50 = new System.Windows.Forms.Button();
            this.btn70 = new System.Windows.Forms.Button();
            this.btn100 = new System.Windows.Forms.Button();
            this.grpStrobeControl = new System.Windows.Forms.GroupBox();
            this.chkStrobeEnable = new System.Windows.Forms.CheckBox();
            this.chkStrobeRun = new System.Windows.Forms.CheckBox();
            this.lblPeriode = new System.Windows.Forms.Label();
            this.txtPeriode = new System.Windows.Forms.TextBox();
            this.lblPeriodeUnit = new System.Windows.Forms.Label();
            this.trkPeriode = new System.Windows.Forms.TrackBar();
            this.lblFrequency = new System.Windows.Forms.Label();
            this.txtFrequency = new System.Windows.Forms.TextBox();
            this.lblFrequencyUnit = new System.Windows.Forms.Label();
            this.lblDuty = new System.Windows.Forms.Label();
            this.txtDuty = new System.Windows.Forms.TextBox();
            this.lblDutyUnit = new System.Windows.Forms.Label();
            this.trkDuty = new System.Windows.Forms.TrackBar();
            this.grpStrobeBrightnessControl = new System.Windows.Forms.GroupBox();
            this.txtStrobeBrightness = new System.Windows.Forms.TextBox();
            this.trkStrobeBrightness = new System.Windows.Forms.TrackBar();
            this.btnStrobe30 = new System.Windows.Forms.Button();
            this.btnStrobe50 = new System.Windows.Forms.Button();
            this.btnStrobe70 = new System.Windows.Forms.Button();
            this.btnStrobe100 = new System.Windows.Forms.Button();
            this.grpSettings.SuspendLayout();
            this.grpLightSourceState.SuspendLayout();
            this.grpLampControl.SuspendLayout();
            this.grpBrightnessControl.SuspendLayout();
            this.grpStrobeControl.SuspendLayout();
            this.grpStrobeBrightnessControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkBrightness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkPeriode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDuty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkStrobeBrightness)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbComport
            // 
            this.cmbComport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbComport.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbComport.Location = new System.Drawing.Point(12, 32);
            this.cmbComport.Name = "cmbComport";
            this.cmbComport.Size = new System.Drawing.Size(160, 28);
            this.cmbComport.TabIndex = 1;
            // 
            // lblPortStatus
            // 
            this.lblPortStatus.AutoSize = true;
            this.lblPortStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPortStatus.Location = new System.Drawing.Point(180, 36);
            this.lblPortStatus.Name = "lblPortStatus";
            this.lblPortStatus.Size = new System.Drawing.Size(120, 20);
            this.lblPortStatus.TabIndex = 2;
            this.lblPortStatus.Text = "Please wait ...";
            // 
            // txtDevice
            // 
            this.txtDevice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDevice.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDevice.Location = new System.Drawing.Point(380, 32);
            this.txtDevice.Name = "txtDevice";
            this.txtDevice.ReadOnly = true;
            this.txtDevice.Size = new System.Drawing.Size(170, 26);
            this.txtDevice.TabIndex = 3;
            this.txtDevice.Text = "-";
            this.txtDevice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // grpSettings
            // 
            this.grpSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSettings.Controls.Add(this.chkPanelLock);
            this.grpSettings.Location = new System.Drawing.Point(12, 66);
            this.grpSettings.Name = "grpSettings";
            this.grpSettings.Size = new System.Drawing.Size(538, 54);
            this.grpSettings.TabIndex = 4;
            this.grpSettings.TabStop = false;
            this.grpSettings.Text = "Settings";
            // 
            // chkPanelLock
            // 
            this.chkPanelLock.AutoSize = true;
            this.chkPanelLock.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPanelLock.Location = new System.Drawing.Point(10, 20);
            this.chkPanelLock.Name = "chkPanelLock";
            this.chkPanelLock.Size = new System.Drawing.Size(140, 24);
            this.chkPanelLock.TabIndex = 5;
            this.chkPanelLock.Text = "Panel lock";
            this.chkPanelLock.UseVisualStyleBackColor = true;
            // 
            // grpLightSourceState
            // 
            this.grpLightSourceState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLightSourceState.Controls.Add(this.lblStateBrightness);
            this.grpLightSourceState.Controls.Add(this.txtStateBrightness);
            this.grpLightSourceState.Controls.Add(this.lblStateStrobeBrightness);
            this.grpLightSourceState.Controls.Add(this.txtStateStrobeBrightness);
            this.grpLightSourceState.Controls.Add(this.lblLampEnable);
            this.grpLightSourceState.Controls.Add(this.lblLightGuideOk);
            this.grpLightSourceState.Controls.Add(this.lblTempOk);
            this.grpLightSourceState.Controls.Add(this.txtErrorReports);
            this.grpLightSourceState.Location = new System.Drawing.Point(12, 126);
            this.grpLightSourceState.Name = "grpLightSourceState";
            this.grpLightSourceState.Size = new System.Drawing.Size(538, 130);
            this.grpLightSourceState.TabIndex = 6;
            this.grpLightSourceState.TabStop = false;
            this.grpLightSourceState.Text = "Light source state";
            // 
            // lblStateBrightness
            // 
            this.lblStateBrightness.AutoSize = true;
            this.lblStateBrightness.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStateBrightness.Location = new System.Drawing.Point(6, 28);
            this.lblStateBrightness.Name = "lblStateBrightness";
            this.lblStateBrightness.Size = new System.Drawing.Size(110, 20);
            this.lblStateBrightness.TabIndex = 7;
            this.lblStateBrightness.Text = "Brightness:";
            // 
            // txtStateBrightness
            // 
            this.txtStateBrightness.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStateBrightness.Location = new System.Drawing.Point(160, 25);
            this.txtStateBrightness.Name = "txtStateBrightness";
            this.txtStateBrightness.ReadOnly = true;
            this.txtStateBrightness.Size = new System.Drawing.Size(60, 26);
            this.txtStateBrightness.TabIndex = 8;
            this.txtStateBrightness.Text = "0";
            this.txtStateBrightness.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblStateStrobeBrightness
            // 
            this.lblStateStrobeBrightness.AutoSize = true;
            this.lblStateStrobeBrightness.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStateStrobeBrightness.Location = new System.Drawing.Point(240, 28);
            this.lblStateStrobeBrightness.Name = "lblStateStrobeBrightness";
            this.lblStateStrobeBrightness.Size = new System.Drawing.Size(180, 20);
            this.lblStateStrobeBrightness.TabIndex = 9;
            this.lblStateStrobeBrightness.Text = "Strobe brightness:";
            // 
            // txtStateStrobeBrightness
            // 
            this.txtStateStrobeBrightness.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStateStrobeBrightness.Location = new System.Drawing.Point(420, 25);
            this.txtStateStrobeBrightness.Name = "txtStateStrobeBrightness";
            this.txtStateStrobeBrightness.ReadOnly = true;
            this.txtStateStrobeBrightness.Size = new System.Drawing.Size(60, 26);
            this.txtStateStrobeBrightness.TabIndex = 10;
            this.txtStateStrobeBrightness.Text = "0";
            this.txtStateStrobeBrightness.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblLampEnable
            // 
            this.lblLampEnable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLampEnable.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLampEnable.Location = new System.Drawing.Point(6, 60);
            this.lblLampEnable.Name = "lblLampEnable";
            this.lblLampEnable.Size = new System.Drawing.Size(120, 26);
            this.lblLampEnable.TabIndex = 11;
            this.lblLampEnable.Text = "LED Off";
            this.lblLampEnable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLightGuideOk
            // 
            this.lblLightGuideOk.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLightGuideOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLightGuideOk.Location = new System.Drawing.Point(136, 60);
            this.lblLightGuideOk.Name = "lblLightGuideOk";
            this.lblLightGuideOk.Size = new System.Drawing.Size(160, 26);
            this.lblLightGuideOk.TabIndex = 12;
            this.lblLightGuideOk.Text = "Lightguide Ok";
            this.lblLightGuideOk.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTempOk
            // 
            this.lblTempOk.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTempOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTempOk.Location = new System.Drawing.Point(306, 60);
            this.lblTempOk.Name = "lblTempOk";
            this.lblTempOk.Size = new System.Drawing.Size(120, 26);
            this.lblTempOk.TabIndex = 13;
            this.lblTempOk.Text = "Status Ok";
            this.lblTempOk.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtErrorReports
            // 
            this.txtErrorReports.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtErrorReports.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtErrorReports.Location = new System.Drawing.Point(6, 94);
            this.txtErrorReports.Name = "txtErrorReports";
            this.txtErrorReports.ReadOnly = true;
            this.txtErrorReports.Size = new System.Drawing.Size(526, 26);
            this.txtErrorReports.TabIndex = 14;
            this.txtErrorReports.Text = "-";
            // 
            // grpLampControl
            // 
            this.grpLampControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLampControl.Controls.Add(this.btnOn);
            this.grpLampControl.Controls.Add(this.btnOff);
            this.grpLampControl.Location = new System.Drawing.Point(12, 262);
            this.grpLampControl.Name = "grpLampControl";
            this.grpLampControl.Size = new System.Drawing.Size(538, 70);
            this.grpLampControl.TabIndex = 15;
            this.grpLampControl.TabStop = false;
            this.grpLampControl.Text = "LED";
            // 
            // btnOn
            // 
            this.btnOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOn.Location = new System.Drawing.Point(6, 19);
            this.btnOn.Name = "btnOn";
            this.btnOn.Size = new System.Drawing.Size(138, 43);
            this.btnOn.TabIndex = 16;
            this.btnOn.Text = "On";
            this.btnOn.UseVisualStyleBackColor = true;
            // 
            // btnOff
            // 
            this.btnOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOff.Location = new System.Drawing.Point(150, 19);
            this.btnOff.Name = "btnOff";
            this.btnOff.Size = new System.Drawing.Size(138, 43);
            this.btnOff.TabIndex = 17;
            this.btnOff.Text = "Off";
            this.btnOff.UseVisualStyleBackColor = true;
            // 
            // grpBrightnessControl
            // 
            this.grpBrightnessControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBrightnessControl.Controls.Add(this.txtBrightness);
            this.grpBrightnessControl.Controls.Add(this.trkBrightness);
            this.grpBrightnessControl.Controls.Add(this.btn0);
            this.grpBrightnessControl.Controls.Add(this.btn30);
            this.grpBrightnessControl.Controls.Add(this.btn50);
            this.grpBrightnessControl.Controls.Add(this.btn70);
            this.grpBrightnessControl.Controls.Add(this.btn100);
            this.grpBrightnessControl.Location = new System.Drawing.Point(12, 338);
            this.grpBrightnessControl.Name = "grpBrightnessControl";
            this.grpBrightnessControl.Size = new System.Drawing.Size(538, 116);
            this.grpBrightnessControl.TabIndex = 18;
            this.grpBrightnessControl.TabStop = false;
            this.grpBrightnessControl.Text = "Brightness";
            // 
            // txtBrightness
            // 
            this.txtBrightness.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBrightness.Location = new System.Drawing.Point(6, 27);
            this.txtBrightness.Name = "txtBrightness";
            this.txtBrightness.Size = new System.Drawing.Size(60, 26);
            this.txtBrightness.TabIndex = 19;
            this.txtBrightness.Text = "50";
            this.txtBrightness.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // trkBrightness
            // 
            this.trkBrightness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trkBrightness.LargeChange = 10;
            this.trkBrightness.Location = new System.Drawing.Point(72, 19);
            this.trkBrightness.Name = "trkBrightness";
            this.trkBrightness.Maximum = 100;
            this.trkBrightness.Size = new System.Drawing.Size(460, 45);
            this.trkBrightness.TabIndex = 20;
            this.trkBrightness.TickFrequency = 10;
            this.trkBrightness.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trkBrightness.Value = 50;
            // 
            // btn0
            // 
            this.btn0.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn0.Location = new System.Drawing.Point(6, 66);
            this.btn0.Name = "btn0";
            this.btn0.Size = new System.Drawing.Size(80, 43);
            this.btn0.TabIndex = 21;
            this.btn0.Text = "0";
            this.btn0.UseVisualStyleBackColor = true;
            // 
            // btn30
            // 
            this.btn30.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn30.Location = new System.Drawing.Point(92, 66);
            this.btn30.Name = "btn30";
            this.btn30.Size = new System.Drawing.Size(80, 43);
            this.btn30.TabIndex = 22;
            this.btn30.Text = "30";
            this.btn30.UseVisualStyleBackColor = true;
            // 
            // btn50
            // 
            this.btn50.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn50.Location = new System.Drawing.Point(178, 66);
            this.btn50.Name = "btn50";
            this.btn50.Size = new System.Drawing.Size(80, 43);
            this.btn50.TabIndex = 23;
            this.btn50.Text = "50";
            this.btn50.UseVisualStyleBackColor = true;
            // 
            // btn70
            // 
            this.btn70.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn70.Location = new System.Drawing.Point(264, 66);
            this.btn70.Name = "btn70";
            this.btn70.Size = new System.Drawing.Size(80, 43);
            this.btn70.TabIndex = 24;
            this.btn70.Text = "70";
            this.btn70.UseVisualStyleBackColor = true;
            // 
            // btn100
            // 
            this.btn100.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn100.Location = new System.Drawing.Point(350, 66);
            this.btn100.Name = "btn100";
            this.btn100.Size = new System.Drawing.Size(80, 43);
            this.btn100.TabIndex = 25;
            this.btn100.Text = "100";
            this.btn100.UseVisualStyleBackColor = true;
            // 
            // grpStrobeControl
            // 
            this.grpStrobeControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpStrobeControl.Controls.Add(this.chkStrobeEnable);
            this.grpStrobeControl.Controls.Add(this.chkStrobeRun);
            this.grpStrobeControl.Controls.Add(this.lblPeriode);
            this.grpStrobeControl.Controls.Add(this.txtPeriode);
            this.grpStrobeControl.Controls.Add(this.lblPeriodeUnit);
            this.grpStrobeControl.Controls.Add(this.trkPeriode);
            this.grpStrobeControl.Controls.Add(this.lblFrequency);
            this.grpStrobeControl.Controls.Add(this.txtFrequency);
            this.grpStrobeControl.Controls.Add(this.lblFrequencyUnit);
            this.grpStrobeControl.Controls.Add(this.lblDuty);
            this.grpStrobeControl.Controls.Add(this.txtDuty);
            this.grpStrobeControl.Controls.Add(this.lblDutyUnit);
            this.grpStrobeControl.Controls.Add(this.trkDuty);
            this.grpStrobeControl.Location = new System.Drawing.Point(12, 460);
            this.grpStrobeControl.Name = "grpStrobeControl";
            this.grpStrobeControl.Size = new System.Drawing.Size(538, 196);
            this.grpStrobeControl.TabIndex = 26;
            this.grpStrobeControl.TabStop = false;
            this.grpStrobeControl.Text = "Strobe";
            // 
            // chkStrobeEnable
            // 
            this.chkStrobeEnable.AutoSize = true;
            this.chkStrobeEnable.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkStrobeEnable.Location = new System.Drawing.Point(10, 22);
            this.chkStrobeEnable.Name = "chkStrobeEnable";
            this.chkStrobeEnable.Size = new System.Drawing.Size(152, 24);
            this.chkStrobeEnable.TabIndex = 27;
            this.chkStrobeEnable.Text = "Strobe mode";
            this.chkStrobeEnable.UseVisualStyleBackColor = true;
            // 
            // chkStrobeRun
            // 
            this.chkStrobeRun.AutoSize = true;
            this.chkStrobeRun.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkStrobeRun.Location = new System.Drawing.Point(160, 22);
            this.chkStrobeRun.Name = "chkStrobeRun";
            this.chkStrobeRun.Size = new System.Drawing.Size(140, 24);
            this.chkStrobeRun.TabIndex = 28;
            this.chkStrobeRun.Text = "Strobe run";
            this.chkStrobeRun.UseVisualStyleBackColor = true;
            // 
            // lblPeriode
            // 
            this.lblPeriode.AutoSize = true;
            this.lblPeriode.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPeriode.Location = new System.Drawing.Point(6, 61);
            this.lblPeriode.Name = "lblPeriode";
            this.lblPeriode.Size = new System.Drawing.Size(70, 20);
            this.lblPeriode.TabIndex = 29;
            this.lblPeriode.Text = "Period:";
            // 
            // txtPeriode
            // 
            this.txtPeriode.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPeriode.Location = new System.Drawing.Point(100, 58);
            this.txtPeriode.Name = "txtPeriode";
            this.txtPeriode.Size = new System.Drawing.Size(87, 26);
            this.txtPeriode.TabIndex = 30;
            this.txtPeriode.Text = "0.0";
            this.txtPeriode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblPeriodeUnit
            // 
            this.lblPeriodeUnit.AutoSize = true;
            this.lblPeriodeUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPeriodeUnit.Location = new System.Drawing.Point(190, 61);
            this.lblPeriodeUnit.Name = "lblPeriodeUnit";
            this.lblPeriodeUnit.Size = new System.Drawing.Size(20, 20);
            this.lblPeriodeUnit.TabIndex = 31;
            this.lblPeriodeUnit.Text = "ms";
            // 
            // trkPeriode
            // 
            this.trkPeriode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trkPeriode.LargeChange = 10000;
            this.trkPeriode.Location = new System.Drawing.Point(230, 50);
            this.trkPeriode.Name = "trkPeriode";
            this.trkPeriode.Maximum = 100000;
            this.trkPeriode.Size = new System.Drawing.Size(302, 45);
            this.trkPeriode.TabIndex = 32;
            this.trkPeriode.TickFrequency = 10000;
            this.trkPeriode.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trkPeriode.Value = 0;
            // 
            // lblFrequency
            // 
            this.lblFrequency.AutoSize = true;
            this.lblFrequency.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrequency.Location = new System.Drawing.Point(6, 105);
            this.lblFrequency.Name = "lblFrequency";
            this.lblFrequency.Size = new System.Drawing.Size(100, 20);
            this.lblFrequency.TabIndex = 33;
            this.lblFrequency.Text = "Frequency:";
            // 
            // txtFrequency
            // 
            this.txtFrequency.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFrequency.Location = new System.Drawing.Point(100, 102);
            this.txtFrequency.Name = "txtFrequency";
            this.txtFrequency.Size = new System.Drawing.Size(87, 26);
            this.txtFrequency.TabIndex = 34;
            this.txtFrequency.Text = "0.0";
            this.txtFrequency.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblFrequencyUnit
            // 
            this.lblFrequencyUnit.AutoSize = true;
            this.lblFrequencyUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrequencyUnit.Location = new System.Drawing.Point(190, 105);
            this.lblFrequencyUnit.Name = "lblFrequencyUnit";
            this.lblFrequencyUnit.Size = new System.Drawing.Size(20, 20);
            this.lblFrequencyUnit.TabIndex = 35;
            this.lblFrequencyUnit.Text = "Hz";
            // 
            // lblDuty
            // 
            this.lblDuty.AutoSize = true;
            this.lblDuty.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDuty.Location = new System.Drawing.Point(6, 149);
            this.lblDuty.Name = "lblDuty";
            this.lblDuty.Size = new System.Drawing.Size(60, 20);
            this.lblDuty.TabIndex = 36;
            this.lblDuty.Text = "Pulse:";
            // 
            // txtDuty
            // 
            this.txtDuty.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDuty.Location = new System.Drawing.Point(100, 146);
            this.txtDuty.Name = "txtDuty";
            this.txtDuty.Size = new System.Drawing.Size(87, 26);
            this.txtDuty.TabIndex = 37;
            this.txtDuty.Text = "0.0";
            this.txtDuty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDutyUnit
            // 
            this.lblDutyUnit.AutoSize = true;
            this.lblDutyUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDutyUnit.Location = new System.Drawing.Point(190, 149);
            this.lblDutyUnit.Name = "lblDutyUnit";
            this.lblDutyUnit.Size = new System.Drawing.Size(20, 20);
            this.lblDutyUnit.TabIndex = 38;
            this.lblDutyUnit.Text = "ms";
            // 
            // trkDuty
            // 
            this.trkDuty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trkDuty.LargeChange = 10000;
            this.trkDuty.Location = new System.Drawing.Point(230, 138);
            this.trkDuty.Name = "trkDuty";
            this.trkDuty.Maximum = 100000;
            this.trkDuty.Size = new System.Drawing.Size(302, 45);
            this.trkDuty.TabIndex = 39;
            this.trkDuty.TickFrequency = 10000;
            this.trkDuty.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trkDuty.Value = 0;
            // 
            // grpStrobeBrightnessControl
            // 
            this.grpStrobeBrightnessControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpStrobeBrightnessControl.Controls.Add(this.txtStrobeBrightness);
            this.grpStrobeBrightnessControl.Controls.Add(this.trkStrobeBrightness);
            this.grpStrobeBrightnessControl.Controls.Add(this.btnStrobe30);
            this.grpStrobeBrightnessControl.Controls.Add(this.btnStrobe50);
            this.grpStrobeBrightnessControl.Controls.Add(this.btnStrobe70);
            this.grpStrobeBrightnessControl.Controls.Add(this.btnStrobe100);
            this.grpStrobeBrightnessControl.Location = new System.Drawing.Point(12, 659);
            this.grpStrobeBrightnessControl.Name = "grpStrobeBrightnessControl";
            this.grpStrobeBrightnessControl.Size = new System.Drawing.Size(538, 116);
            this.grpStrobeBrightnessControl.TabIndex = 40;
            this.grpStrobeBrightnessControl.TabStop = false;
            this.grpStrobeBrightnessControl.Text = "Strobe brightness";
            // 
            // txtStrobeBrightness
            // 
            this.txtStrobeBrightness.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStrobeBrightness.Location = new System.Drawing.Point(6, 27);
            this.txtStrobeBrightness.Name = "txtStrobeBrightness";
            this.txtStrobeBrightness.Size = new System.Drawing.Size(60, 26);
            this.txtStrobeBrightness.TabIndex = 41;
            this.txtStrobeBrightness.Text = "50";
            this.txtStrobeBrightness.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // trkStrobeBrightness
            // 
            this.trkStrobeBrightness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trkStrobeBrightness.LargeChange = 10;
            this.trkStrobeBrightness.Location = new System.Drawing.Point(72, 19);
            this.trkStrobeBrightness.Name = "trkStrobeBrightness";
            this.trkStrobeBrightness.Maximum = 100;
            this.trkStrobeBrightness.Size = new System.Drawing.Size(460, 45);
            this.trkStrobeBrightness.TabIndex = 42;
            this.trkStrobeBrightness.TickFrequency = 10;
            this.trkStrobeBrightness.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trkStrobeBrightness.Value = 50;
            // 
            // btnStrobe30
            // 
            this.btnStrobe30.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStrobe30.Location = new System.Drawing.Point(6, 66);
            this.btnStrobe30.Name = "btnStrobe30";
            this.btnStrobe30.Size = new System.Drawing.Size(80, 43);
            this.btnStrobe30.TabIndex = 43;
            this.btnStrobe30.Text = "30";
            this.btnStrobe30.UseVisualStyleBackColor = true;
            // 
            // btnStrobe50
            // 
            this.btnStrobe50.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStrobe50.Location = new System.Drawing.Point(92, 66);
            this.btnStrobe50.Name = "btnStrobe50";
            this.btnStrobe50.Size = new System.Drawing.Size(80, 43);
            this.btnStrobe50.TabIndex = 44;
            this.btnStrobe50.Text = "50";
            this.btnStrobe50.UseVisualStyleBackColor = true;
            // 
            // btnStrobe70
            // 
            this.btnStrobe70.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStrobe70.Location = new System.Drawing.Point(178, 66);
            this.btnStrobe70.Name = "btnStrobe70";
            this.btnStrobe70.Size = new System.Drawing.Size(80, 43);
            this.btnStrobe70.TabIndex = 45;
            this.btnStrobe70.Text = "70";
            this.btnStrobe70.UseVisualStyleBackColor = true;
            // 
            // btnStrobe100
            // 
            this.btnStrobe100.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStrobe100.Location = new System.Drawing.Point(264, 66);
            this.btnStrobe100.Name = "btnStrobe100";
            this.btnStrobe100.Size = new System.Drawing.Size(80, 43);
            this.btnStrobe100.TabIndex = 46;
            this.btnStrobe100.Text = "100";
            this.btnStrobe100.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 787);
            this.Controls.Add(this.grpStrobeBrightnessControl);
            this.Controls.Add(this.grpStrobeControl);
            this.Controls.Add(this.grpBrightnessControl);
            this.Controls.Add(this.grpLampControl);
            this.Controls.Add(this.grpLightSourceState);
            this.Controls.Add(this.grpSettings);
            this.Controls.Add(this.txtDevice);
            this.Controls.Add(this.lblPortStatus);
            this.Controls.Add(this.cmbComport);
            this.MaximumSize = new System.Drawing.Size(30000, 30000);
            this.MinimumSize = new System.Drawing.Size(578, 0);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FxCom";
            this.grpSettings.ResumeLayout(false);
            this.grpSettings.PerformLayout();
            this.grpLightSourceState.ResumeLayout(false);
            this.grpLightSourceState.PerformLayout();
            this.grpLampControl.ResumeLayout(false);
            this.grpLampControl.PerformLayout();
            this.grpBrightnessControl.ResumeLayout(false);
            this.grpBrightnessControl.PerformLayout();
            this.grpStrobeControl.ResumeLayout(false);
            this.grpStrobeControl.PerformLayout();
            this.grpStrobeBrightnessControl.ResumeLayout(false);
            this.grpStrobeBrightnessControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkBrightness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkPeriode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDuty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkStrobeBrightness)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.ComboBox cmbComport;
        public System.Windows.Forms.Label lblPortStatus;
        public System.Windows.Forms.TextBox txtDevice;
        public System.Windows.Forms.GroupBox grpSettings;
        public System.Windows.Forms.CheckBox chkPanelLock;
        public System.Windows.Forms.GroupBox grpLightSourceState;
        public System.Windows.Forms.Label lblStateBrightness;
        public System.Windows.Forms.TextBox txtStateBrightness;
        public System.Windows.Forms.Label lblStateStrobeBrightness;
        public System.Windows.Forms.TextBox txtStateStrobeBrightness;
        public System.Windows.Forms.Label lblLampEnable;
        public System.Windows.Forms.Label lblLightGuideOk;
        public System.Windows.Forms.Label lblTempOk;
        public System.Windows.Forms.TextBox txtErrorReports;
        public System.Windows.Forms.GroupBox grpLampControl;
        public System.Windows.Forms.Button btnOn;
        public System.Windows.Forms.Button btnOff;
        public System.Windows.Forms.GroupBox grpBrightnessControl;
        public System.Windows.Forms.TextBox txtBrightness;
        public System.Windows.Forms.TrackBar trkBrightness;
        public System.Windows.Forms.Button btn0;
        public System.Windows.Forms.Button btn30;
        public System.Windows.Forms.Button btn50;
        public System.Windows.Forms.Button btn70;
        public System.Windows.Forms.Button btn100;
        public System.Windows.Forms.GroupBox grpStrobeControl;
        public System.Windows.Forms.CheckBox chkStrobeEnable;
        public System.Windows.Forms.CheckBox chkStrobeRun;
        public System.Windows.Forms.Label lblPeriode;
        public System.Windows.Forms.TextBox txtPeriode;
        public System.Windows.Forms.Label lblPeriodeUnit;
        public System.Windows.Forms.TrackBar trkPeriode;
        public System.Windows.Forms.Label lblFrequency;
        public System.Windows.Forms.TextBox txtFrequency;
        public System.Windows.Forms.Label lblFrequencyUnit;
        public System.Windows.Forms.Label lblDuty;
        public System.Windows.Forms.TextBox txtDuty;
        public System.Windows.Forms.Label lblDutyUnit;
        public System.Windows.Forms.TrackBar trkDuty;
        public System.Windows.Forms.GroupBox grpStrobeBrightnessControl;
        public System.Windows.Forms.TextBox txtStrobeBrightness;
        public System.Windows.Forms.TrackBar trkStrobeBrightness;
        public System.Windows.Forms.Button btnStrobe30;
        public System.Windows.Forms.Button btnStrobe50;
        public System.Windows.Forms.Button btnStrobe70;
        public System.Windows.Forms.Button btnStrobe100;
    }
}
