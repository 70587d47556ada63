/*
 * Builds a fixed-height, always-on-top trim dialog whose public controls (a text box, a 1 to 400
 * track bar, and Save and Cancel buttons) get no handlers here, so other code must wire and read
 * them.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace MwxCom
{
    public class FormTrimMinCurrent : Form
    {
        private IContainer components;
        public GroupBox grpMinCurrent;
        public System.Windows.Forms.Label lblMinCurrentUnit;
        public System.Windows.Forms.Label lblMinCurrent;
        public System.Windows.Forms.TrackBar trkMinCurrent;
        public System.Windows.Forms.TextBox txtMinCurrent;
        public System.Windows.Forms.Button btnMinCurrentSave;
        public System.Windows.Forms.Button btnMinCurrentCancel;


        public FormTrimMinCurrent()
        {
            InitializeComponent();
            // Every close request is cancelled, so the dialog survives its close box and only Hide
            // or Dispose removes it.
            Closing += delegate(object s, CancelEventArgs e)
            {
                e.Cancel = true;
            };
           
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
          
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTrimMinCurrent));
            this.btnMinCurrentSave = new System.Windows.Forms.Button();
            this.btnMinCurrentCancel = new System.Windows.Forms.Button();
            this.grpMinCurrent = new System.Windows.Forms.GroupBox();
            this.lblMinCurrentUnit = new System.Windows.Forms.Label();
            this.lblMinCurrent = new System.Windows.Forms.Label();
            this.trkMinCurrent = new System.Windows.Forms.TrackBar();
            this.txtMinCurrent = new System.Windows.Forms.TextBox();
            this.grpMinCurrent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkMinCurrent)).BeginInit();
            this.SuspendLayout();
          
            // 
            // btnMinCurrentSave
            // 
            this.btnMinCurrentSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMinCurrentSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMinCurrentSave.Location = new System.Drawing.Point(412, 108);
            this.btnMinCurrentSave.Name = "btnMinCurrentSave";
            this.btnMinCurrentSave.Size = new System.Drawing.Size(138, 43);
            this.btnMinCurrentSave.TabIndex = 6;
            this.btnMinCurrentSave.Text = "Save";
            this.btnMinCurrentSave.UseVisualStyleBackColor = true;
            // 
            // btnMinCurrentCancel
            // 
            this.btnMinCurrentCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMinCurrentCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));         
            this.btnMinCurrentCancel.Location = new System.Drawing.Point(252, 108);
            this.btnMinCurrentCancel.Name = "btnMinCurrentCancel";
            this.btnMinCurrentCancel.Size = new System.Drawing.Size(138, 43);
            this.btnMinCurrentCancel.TabIndex = 5;
            this.btnMinCurrentCancel.Text = "Cancel";
            this.btnMinCurrentCancel.UseVisualStyleBackColor = true;
            // 
            // grpMinCurrent
            // 
            this.grpMinCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpMinCurrent.Controls.Add(this.lblMinCurrentUnit);
            this.grpMinCurrent.Controls.Add(this.lblMinCurrent);
            this.grpMinCurrent.Controls.Add(this.trkMinCurrent);
            this.grpMinCurrent.Controls.Add(this.txtMinCurrent);
            this.grpMinCurrent.Location = new System.Drawing.Point(12, 12);
            this.grpMinCurrent.Name = "grpMinCurrent";
            this.grpMinCurrent.Size = new System.Drawing.Size(539, 74);
            this.grpMinCurrent.TabIndex = 501;
            this.grpMinCurrent.TabStop = false;
            this.grpMinCurrent.Text = "LED-Current";
           
            // 
            // lblMinCurrentUnit
            // 
            this.lblMinCurrentUnit.AutoSize = true;
            this.lblMinCurrentUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMinCurrentUnit.Location = new System.Drawing.Point(159, 28);
            this.lblMinCurrentUnit.Name = "lblMinCurrentUnit";
            this.lblMinCurrentUnit.Size = new System.Drawing.Size(20, 20);
            this.lblMinCurrentUnit.TabIndex = 22;
            this.lblMinCurrentUnit.Text = "A";
            // 
            // lblMinCurrent
            // 
            this.lblMinCurrent.AutoSize = true;
            this.lblMinCurrent.Location = new System.Drawing.Point(6, 33);
            this.lblMinCurrent.Name = "lblMinCurrent";
            this.lblMinCurrent.Size = new System.Drawing.Size(44, 13);
            this.lblMinCurrent.TabIndex = 13;
            this.lblMinCurrent.Text = "Current:";
            // 
            // trkMinCurrent
            // 
            this.trkMinCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trkMinCurrent.LargeChange = 1;
            this.trkMinCurrent.Location = new System.Drawing.Point(191, 19);
            this.trkMinCurrent.Maximum = 400;
            this.trkMinCurrent.Minimum = 1;
            this.trkMinCurrent.Name = "trkMinCurrent";
            this.trkMinCurrent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.trkMinCurrent.Size = new System.Drawing.Size(342, 45);
            this.trkMinCurrent.TabIndex = 26;
            this.trkMinCurrent.TickFrequency = 10;
            this.trkMinCurrent.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trkMinCurrent.Value = 200;
            // 
            // txtMinCurrent
            // 
            this.txtMinCurrent.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMinCurrent.Location = new System.Drawing.Point(69, 27);
            this.txtMinCurrent.Name = "txtMinCurrent";
            this.txtMinCurrent.Size = new System.Drawing.Size(87, 26);
            this.txtMinCurrent.TabIndex = 24;
            this.txtMinCurrent.Text = "0.123";
            this.txtMinCurrent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
          
            // 
            // FormTrimMinCurrent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 163);
            this.Controls.Add(this.grpMinCurrent);
            this.Controls.Add(this.btnMinCurrentSave);
            this.Controls.Add(this.btnMinCurrentCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(30000, 201);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(578, 201);
            this.Name = "FormTrimMinCurrent";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Trim minimal brightness";
            this.TopMost = true;
            this.grpMinCurrent.ResumeLayout(false);
            this.grpMinCurrent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkMinCurrent)).EndInit();
            this.ResumeLayout(false);

        }
    }

}
