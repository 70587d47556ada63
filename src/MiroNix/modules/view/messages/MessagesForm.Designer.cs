using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MiroNix.modules.view.messages
{
    partial class MessagesForm : Form
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.TxtMessages = new System.Windows.Forms.TextBox();
            this.ChkFreeze = new System.Windows.Forms.CheckBox();
            this.btnSaveToFile = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TxtMessages
            // 
            this.TxtMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtMessages.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxtMessages.Location = new System.Drawing.Point(12, 12);
            this.TxtMessages.Multiline = true;
            this.TxtMessages.Name = "TxtMessages";
            this.TxtMessages.ReadOnly = true;
            this.TxtMessages.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TxtMessages.Size = new System.Drawing.Size(564, 412);
            this.TxtMessages.TabIndex = 0;
            this.TxtMessages.WordWrap = false;
            this.TxtMessages.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // ChkFreeze
            // 
            this.ChkFreeze.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ChkFreeze.AutoSize = true;
            this.ChkFreeze.Location = new System.Drawing.Point(501, 435);
            this.ChkFreeze.Name = "ChkFreeze";
            this.ChkFreeze.Size = new System.Drawing.Size(75, 17);
            this.ChkFreeze.TabIndex = 1;
            this.ChkFreeze.Text = "freeze text";
            this.ChkFreeze.UseVisualStyleBackColor = true;
            this.ChkFreeze.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // btnSaveToFile
            // 
            this.btnSaveToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveToFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnSaveToFile.Location = new System.Drawing.Point(12, 430);
            this.btnSaveToFile.Name = "btnSaveToFile";
            this.btnSaveToFile.Size = new System.Drawing.Size(100, 25);
            this.btnSaveToFile.TabIndex = 11;
            this.btnSaveToFile.Text = "Save to file";
            this.btnSaveToFile.UseVisualStyleBackColor = true;
            this.btnSaveToFile.Click += new System.EventHandler(this.btn50_Click);
            // 
            // MessagesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(588, 467);
            this.Controls.Add(this.btnSaveToFile);
            this.Controls.Add(this.ChkFreeze);
            this.Controls.Add(this.TxtMessages);
            this.Name = "MessagesForm";
            this.Text = "MessagesForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox TxtMessages;
        private System.Windows.Forms.CheckBox ChkFreeze;
        public System.Windows.Forms.Button btnSaveToFile;
    }
}
