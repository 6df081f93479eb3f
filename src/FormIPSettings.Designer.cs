using System.ComponentModel;
using System.Windows.Forms;

namespace Oscilloscope
{
    partial class FormIPSettings : Form
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIPSettings));
            this.LabelKitAddress = new System.Windows.Forms.Label();
            this.TextBoxAddress = new System.Windows.Forms.TextBox();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonChangeKitSettings = new System.Windows.Forms.Button();
            this.GroupBoxIpAddress = new System.Windows.Forms.GroupBox();
            this.GroupBoxKitSettings = new System.Windows.Forms.GroupBox();
            this.LabelKitSettings = new System.Windows.Forms.Label();
            this.GroupBoxIpAddress.SuspendLayout();
            this.GroupBoxKitSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelKitAddress
            // 
            resources.ApplyResources(this.LabelKitAddress, "LabelKitAddress");
            this.LabelKitAddress.Name = "LabelKitAddress";
            // 
            // TextBoxAddress
            // 
            resources.ApplyResources(this.TextBoxAddress, "TextBoxAddress");
            this.TextBoxAddress.Name = "TextBoxAddress";
            // 
            // ButtonOK
            // 
            resources.ApplyResources(this.ButtonOK, "ButtonOK");
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.OnButtonOK);
            // 
            // ButtonCancel
            // 
            resources.ApplyResources(this.ButtonCancel, "ButtonCancel");
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonChangeKitSettings
            // 
            resources.ApplyResources(this.ButtonChangeKitSettings, "ButtonChangeKitSettings");
            this.ButtonChangeKitSettings.Name = "ButtonChangeKitSettings";
            this.ButtonChangeKitSettings.UseVisualStyleBackColor = true;
            this.ButtonChangeKitSettings.Click += new System.EventHandler(this.OnChangeBoardIP);
            // 
            // GroupBoxIpAddress
            // 
            resources.ApplyResources(this.GroupBoxIpAddress, "GroupBoxIpAddress");
            this.GroupBoxIpAddress.Controls.Add(this.LabelKitAddress);
            this.GroupBoxIpAddress.Controls.Add(this.TextBoxAddress);
            this.GroupBoxIpAddress.Name = "GroupBoxIpAddress";
            this.GroupBoxIpAddress.TabStop = false;
            // 
            // GroupBoxKitSettings
            // 
            resources.ApplyResources(this.GroupBoxKitSettings, "GroupBoxKitSettings");
            this.GroupBoxKitSettings.Controls.Add(this.LabelKitSettings);
            this.GroupBoxKitSettings.Controls.Add(this.ButtonChangeKitSettings);
            this.GroupBoxKitSettings.Name = "GroupBoxKitSettings";
            this.GroupBoxKitSettings.TabStop = false;
            // 
            // LabelKitSettings
            // 
            resources.ApplyResources(this.LabelKitSettings, "LabelKitSettings");
            this.LabelKitSettings.Name = "LabelKitSettings";
            // 
            // FormIPSettings
            // 
            this.AcceptButton = this.ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.Controls.Add(this.GroupBoxKitSettings);
            this.Controls.Add(this.GroupBoxIpAddress);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormIPSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.GroupBoxIpAddress.ResumeLayout(false);
            this.GroupBoxIpAddress.PerformLayout();
            this.GroupBoxKitSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Label LabelKitAddress;
        private TextBox TextBoxAddress;
        private Button ButtonOK;
        private Button ButtonCancel;
        private Button ButtonChangeKitSettings;
        private GroupBox GroupBoxIpAddress;
        private GroupBox GroupBoxKitSettings;
        private Label LabelKitSettings;
    }
}
