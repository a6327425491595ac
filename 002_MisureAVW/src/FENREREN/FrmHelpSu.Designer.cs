namespace FENREREN
{
  partial class FrmHelpSu
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmHelpSu));
      this.picBoxGt = new System.Windows.Forms.PictureBox();
      this.tBoxAutore = new System.Windows.Forms.TextBox();
      this.tBoxCommento = new System.Windows.Forms.TextBox();
      ((System.ComponentModel.ISupportInitialize)(this.picBoxGt)).BeginInit();
      this.SuspendLayout();
      // 
      // picBoxGt
      // 
      this.picBoxGt.Image = ((System.Drawing.Image)(resources.GetObject("picBoxGt.Image")));
      this.picBoxGt.InitialImage = null;
      this.picBoxGt.Location = new System.Drawing.Point(0, 0);
      this.picBoxGt.Name = "picBoxGt";
      this.picBoxGt.Size = new System.Drawing.Size(290, 228);
      this.picBoxGt.TabIndex = 0;
      this.picBoxGt.TabStop = false;
      // 
      // tBoxAutore
      // 
      this.tBoxAutore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
      this.tBoxAutore.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
      this.tBoxAutore.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tBoxAutore.Location = new System.Drawing.Point(0, 224);
      this.tBoxAutore.Multiline = true;
      this.tBoxAutore.Name = "tBoxAutore";
      this.tBoxAutore.ReadOnly = true;
      this.tBoxAutore.Size = new System.Drawing.Size(290, 229);
      this.tBoxAutore.TabIndex = 1;
      // 
      // tBoxCommento
      // 
      this.tBoxCommento.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
      this.tBoxCommento.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
      this.tBoxCommento.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tBoxCommento.Location = new System.Drawing.Point(287, 0);
      this.tBoxCommento.Multiline = true;
      this.tBoxCommento.Name = "tBoxCommento";
      this.tBoxCommento.ReadOnly = true;
      this.tBoxCommento.Size = new System.Drawing.Size(518, 453);
      this.tBoxCommento.TabIndex = 2;
      // 
      // FrmHelpSu
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(800, 450);
      this.Controls.Add(this.tBoxCommento);
      this.Controls.Add(this.tBoxAutore);
      this.Controls.Add(this.picBoxGt);
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrmHelpSu";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "FrmHelpSu";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmHelpSu_FormClosing);
      this.Load += new System.EventHandler(this.FrmHelpSu_Load);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmHelpSu_KeyDown);
      ((System.ComponentModel.ISupportInitialize)(this.picBoxGt)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.PictureBox picBoxGt;
    private System.Windows.Forms.TextBox tBoxAutore;
    private System.Windows.Forms.TextBox tBoxCommento;
  }
}
