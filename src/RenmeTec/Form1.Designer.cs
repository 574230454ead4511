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
            this.labelMidiIn = new System.Windows.Forms.Label();
            this.labelMidiOut = new System.Windows.Forms.Label();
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
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 461);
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
    }
}
