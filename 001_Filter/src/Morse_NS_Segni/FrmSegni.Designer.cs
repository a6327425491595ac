namespace Morse_NS_Segni
{
    partial class FrmSegni
    {
        private System.ComponentModel.IContainer components = null;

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
            this.txtSegni = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtSegni
            // 
            this.txtSegni.BackColor = System.Drawing.SystemColors.Info;
            this.txtSegni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSegni.Font = new System.Drawing.Font("Courier New", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSegni.Location = new System.Drawing.Point(0, 0);
            this.txtSegni.Multiline = true;
            this.txtSegni.Name = "txtSegni";
            this.txtSegni.Size = new System.Drawing.Size(368, 62);
            this.txtSegni.TabIndex = 0;
            // 
            // FrmSegni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 62);
            this.Controls.Add(this.txtSegni);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmSegni";
            this.Text = "FrmSegni";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmSegni_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtSegni;
    }
}
