namespace Oscilloscope
{
    partial class FormChangeIP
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormChangeIP));
            this.LabelNewIpAddress = new System.Windows.Forms.Label();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.TextBoxNewIP = new System.Windows.Forms.MaskedTextBox();
            this.GroupBoxIPAddress = new System.Windows.Forms.GroupBox();
            this.TextBoxCurrentIP = new System.Windows.Forms.TextBox();
            this.LabelChangingIPAddress = new System.Windows.Forms.Label();
            this.LabelCurrentIpAddress = new System.Windows.Forms.Label();
            this.LabelSettingsAppliedToKit = new System.Windows.Forms.Label();
            this.GroupBoxIPAddress.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelNewIpAddress
            // 
            resources.ApplyResources(this.LabelNewIpAddress, "LabelNewIpAddress");
            this.LabelNewIpAddress.Name = "LabelNewIpAddress";
            // 
            // ButtonOK
            // 
            resources.ApplyResources(this.ButtonOK, "ButtonOK");
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.OnButtonChangeIP);
            // 
            // ButtonCancel
            // 
            resources.ApplyResources(this.ButtonCancel, "ButtonCancel");
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // TextBoxNewIP
            // 
            resources.ApplyResources(this.TextBoxNewIP, "TextBoxNewIP");
            this.TextBoxNewIP.Name = "TextBoxNewIP";
            // 
            // GroupBoxIPAddress
            // 
            resources.ApplyResources(this.GroupBoxIPAddress, "GroupBoxIPAddress");
            this.GroupBoxIPAddress.Controls.Add(this.TextBoxCurrentIP);
            this.GroupBoxIPAddress.Controls.Add(this.LabelChangingIPAddress);
            this.GroupBoxIPAddress.Controls.Add(this.LabelCurrentIpAddress);
            this.GroupBoxIPAddress.Controls.Add(this.LabelNewIpAddress);
            this.GroupBoxIPAddress.Controls.Add(this.TextBoxNewIP);
            this.GroupBoxIPAddress.Name = "GroupBoxIPAddress";
            this.GroupBoxIPAddress.TabStop = false;
            // 
            // TextBoxCurrentIP
            // 
            resources.ApplyResources(this.TextBoxCurrentIP, "TextBoxCurrentIP");
            this.TextBoxCurrentIP.Name = "TextBoxCurrentIP";
            this.TextBoxCurrentIP.ReadOnly = true;
            // 
            // LabelChangingIPAddress
            // 
            resources.ApplyResources(this.LabelChangingIPAddress, "LabelChangingIPAddress");
            this.LabelChangingIPAddress.Name = "LabelChangingIPAddress";
            // 
            // LabelCurrentIpAddress
            // 
            resources.ApplyResources(this.LabelCurrentIpAddress, "LabelCurrentIpAddress");
            this.LabelCurrentIpAddress.Name = "LabelCurrentIpAddress";
            // 
            // LabelSettingsAppliedToKit
            // 
            resources.ApplyResources(this.LabelSettingsAppliedToKit, "LabelSettingsAppliedToKit");
            this.LabelSettingsAppliedToKit.Name = "LabelSettingsAppliedToKit";
            // 
            // FormChangeIP
            // 
            this.AcceptButton = this.ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.Controls.Add(this.GroupBoxIPAddress);
            this.Controls.Add(this.LabelSettingsAppliedToKit);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormChangeIP";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.GroupBoxIPAddress.ResumeLayout(false);
            this.GroupBoxIPAddress.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label LabelNewIpAddress;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.MaskedTextBox TextBoxNewIP;
        private System.Windows.Forms.GroupBox GroupBoxIPAddress;
        private System.Windows.Forms.Label LabelCurrentIpAddress;
        private System.Windows.Forms.Label LabelChangingIPAddress;
        private System.Windows.Forms.TextBox TextBoxCurrentIP;
        private System.Windows.Forms.Label LabelSettingsAppliedToKit;
    }
}
