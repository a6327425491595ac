namespace FENREREN
{
    public partial class FrmHelpSu : System.Windows.Forms.Form
    {
        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">
        /// true se è necessario eliminare le risorse gestite, false in caso contrario.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto di questo metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmHelpSu));
            picBoxGt = new System.Windows.Forms.PictureBox();
            tBoxAutore = new System.Windows.Forms.TextBox();
            tBoxCommento = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)picBoxGt).BeginInit();
            SuspendLayout();
            //
            //picBoxGt
            //
            picBoxGt.Image = (System.Drawing.Image)resources.GetObject("picBoxGt.Image");
            picBoxGt.InitialImage = null;
            picBoxGt.Location = new System.Drawing.Point(0, 0);
            picBoxGt.Name = "picBoxGt";
            picBoxGt.Size = new System.Drawing.Size(290, 228);
            picBoxGt.TabIndex = 0;
            picBoxGt.TabStop = false;
            //
            //tBoxAutore
            //
            tBoxAutore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            tBoxAutore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            tBoxAutore.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tBoxAutore.Location = new System.Drawing.Point(0, 224);
            tBoxAutore.Multiline = true;
            tBoxAutore.Name = "tBoxAutore";
            tBoxAutore.ReadOnly = true;
            tBoxAutore.Size = new System.Drawing.Size(290, 229);
            tBoxAutore.TabIndex = 1;
            //
            //tBoxCommento
            //
            tBoxCommento.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            tBoxCommento.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            tBoxCommento.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tBoxCommento.Location = new System.Drawing.Point(287, 0);
            tBoxCommento.Multiline = true;
            tBoxCommento.Name = "tBoxCommento";
            tBoxCommento.ReadOnly = true;
            tBoxCommento.Size = new System.Drawing.Size(518, 453);
            tBoxCommento.TabIndex = 2;
            //
            //FrmHelpSu
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Controls.Add(tBoxCommento);
            Controls.Add(tBoxAutore);
            Controls.Add(picBoxGt);
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmHelpSu";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "FrmHelpSu";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(FrmHelpSu_FormClosing);
            Load += new System.EventHandler(FrmHelpSu_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(FrmHelpSu_KeyDown);
            ((System.ComponentModel.ISupportInitialize)picBoxGt).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox picBoxGt;
        private System.Windows.Forms.TextBox tBoxAutore;
        private System.Windows.Forms.TextBox tBoxCommento;
        #endregion

    }
}
