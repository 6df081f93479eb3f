namespace Oscilloscope
{
    partial class FormAbout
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAbout));
            this.PictureBoxAboutImage = new System.Windows.Forms.PictureBox();
            this.LabelVersion = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxAboutImage)).BeginInit();
            this.SuspendLayout();
            // 
            // PictureBoxAboutImage
            // 
            resources.ApplyResources(this.PictureBoxAboutImage, "PictureBoxAboutImage");
            this.PictureBoxAboutImage.Name = "PictureBoxAboutImage";
            this.PictureBoxAboutImage.TabStop = false;
            // 
            // LabelVersion
            // 
            resources.ApplyResources(this.LabelVersion, "LabelVersion");
            this.LabelVersion.BackColor = System.Drawing.SystemColors.Control;
            this.LabelVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LabelVersion.Name = "LabelVersion";
            // 
            // FormAbout
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PictureBoxAboutImage);
            this.Controls.Add(this.LabelVersion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.OnFormShown);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxAboutImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox PictureBoxAboutImage;
        private System.Windows.Forms.Label LabelVersion;
    }
}
