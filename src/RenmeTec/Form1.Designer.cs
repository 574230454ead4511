namespace RenmeTec
{
    partial class Form1
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelMidiIn = new System.Windows.Forms.Label();
            this.labelMidiOut = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.buttonPaste = new System.Windows.Forms.Button();
            this.buttonPasteCh = new System.Windows.Forms.Button();
            this.buttonPasteCard = new System.Windows.Forms.Button();
            this.panelParams = new System.Windows.Forms.Panel();
            this.listBoxPresets = new System.Windows.Forms.ListBox();
            this.buttonSend = new System.Windows.Forms.Button();
            this.timerRec = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelMidiIn
            // 
            this.labelMidiIn.AutoSize = true;
            this.labelMidiIn.Location = new System.Drawing.Point(12, 9);
            this.labelMidiIn.Name = "labelMidiIn";
            this.labelMidiIn.Size = new System.Drawing.Size(46, 13);
            this.labelMidiIn.TabIndex = 0;
            this.labelMidiIn.Text = "MIDI In:";
            // 
            // labelMidiOut
            // 
            this.labelMidiOut.AutoSize = true;
            this.labelMidiOut.Location = new System.Drawing.Point(12, 29);
            this.labelMidiOut.Name = "labelMidiOut";
            this.labelMidiOut.Size = new System.Drawing.Size(54, 13);
            this.labelMidiOut.TabIndex = 1;
            this.labelMidiOut.Text = "MIDI Out:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(12, 52);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(120, 20);
            this.textBoxName.TabIndex = 2;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // buttonCopy
            // 
            this.buttonCopy.Location = new System.Drawing.Point(138, 50);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(50, 23);
            this.buttonCopy.TabIndex = 3;
            this.buttonCopy.Text = "Copy";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            // 
            // buttonPaste
            // 
            this.buttonPaste.Location = new System.Drawing.Point(194, 50);
            this.buttonPaste.Name = "buttonPaste";
            this.buttonPaste.Size = new System.Drawing.Size(50, 23);
            this.buttonPaste.TabIndex = 4;
            this.buttonPaste.Text = "Paste";
            this.buttonPaste.UseVisualStyleBackColor = true;
            this.buttonPaste.Click += new System.EventHandler(this.buttonPaste_Click);
            // 
            // buttonPasteCh
            // 
            this.buttonPasteCh.Location = new System.Drawing.Point(250, 50);
            this.buttonPasteCh.Name = "buttonPasteCh";
            this.buttonPasteCh.Size = new System.Drawing.Size(60, 23);
            this.buttonPasteCh.TabIndex = 5;
            this.buttonPasteCh.Text = "Paste Ch";
            this.buttonPasteCh.UseVisualStyleBackColor = true;
            this.buttonPasteCh.Click += new System.EventHandler(this.buttonPasteCh_Click);
            // 
            // buttonPasteCard
            // 
            this.buttonPasteCard.Location = new System.Drawing.Point(316, 50);
            this.buttonPasteCard.Name = "buttonPasteCard";
            this.buttonPasteCard.Size = new System.Drawing.Size(70, 23);
            this.buttonPasteCard.TabIndex = 6;
            this.buttonPasteCard.Text = "Paste Card";
            this.buttonPasteCard.UseVisualStyleBackColor = true;
            this.buttonPasteCard.Click += new System.EventHandler(this.buttonPasteCard_Click);
            // 
            // panelParams
            // 
            this.panelParams.AutoScroll = true;
            this.panelParams.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelParams.Location = new System.Drawing.Point(12, 82);
            this.panelParams.Name = "panelParams";
            this.panelParams.Size = new System.Drawing.Size(374, 367);
            this.panelParams.TabIndex = 7;
            // 
            // listBoxPresets
            // 
            this.listBoxPresets.FormattingEnabled = true;
            this.listBoxPresets.Location = new System.Drawing.Point(398, 82);
            this.listBoxPresets.Name = "listBoxPresets";
            this.listBoxPresets.Size = new System.Drawing.Size(174, 329);
            this.listBoxPresets.TabIndex = 8;
            // 
            // buttonSend
            // 
            this.buttonSend.Location = new System.Drawing.Point(398, 426);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(75, 23);
            this.buttonSend.TabIndex = 9;
            this.buttonSend.Text = "Send";
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // timerRec
            // 
            this.timerRec.Enabled = true;
            this.timerRec.Tick += new System.EventHandler(this.timerRec_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 461);
            this.Controls.Add(this.buttonSend);
            this.Controls.Add(this.listBoxPresets);
            this.Controls.Add(this.panelParams);
            this.Controls.Add(this.buttonPasteCard);
            this.Controls.Add(this.buttonPasteCh);
            this.Controls.Add(this.buttonPaste);
            this.Controls.Add(this.buttonCopy);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelMidiOut);
            this.Controls.Add(this.labelMidiIn);
            this.Name = "Form1";
            this.Text = "RenmeTec";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelMidiIn;
        private System.Windows.Forms.Label labelMidiOut;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Button buttonCopy;
        private System.Windows.Forms.Button buttonPaste;
        private System.Windows.Forms.Button buttonPasteCh;
        private System.Windows.Forms.Button buttonPasteCard;
        private System.Windows.Forms.Panel panelParams;
        private System.Windows.Forms.ListBox listBoxPresets;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Timer timerRec;
    }
}
