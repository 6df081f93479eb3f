using System.ComponentModel;
using System.Windows.Forms;

namespace Oscilloscope
{
    partial class FormTargetInfo : Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTargetInfo));
            this.ButtonOK = new System.Windows.Forms.Button();
            this.LabelValueBoard = new System.Windows.Forms.Label();
            this.LabelTitleBoard = new System.Windows.Forms.Label();
            this.LabelTitleAnalogInputs = new System.Windows.Forms.Label();
            this.LabelTitleAnalogOutputs = new System.Windows.Forms.Label();
            this.LabelTitleFirmwareVersion = new System.Windows.Forms.Label();
            this.LabelTitleRTLVersion = new System.Windows.Forms.Label();
            this.LabelValueAnalogInputs = new System.Windows.Forms.Label();
            this.LabelValueAnalogOutputs = new System.Windows.Forms.Label();
            this.LabelValueFirmwareVersion = new System.Windows.Forms.Label();
            this.LabelValueRTLVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ButtonOK
            // 
            resources.ApplyResources(this.ButtonOK, "ButtonOK");
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            // 
            // LabelValueBoard
            // 
            resources.ApplyResources(this.LabelValueBoard, "LabelValueBoard");
            this.LabelValueBoard.Name = "LabelValueBoard";
            // 
            // LabelTitleBoard
            // 
            resources.ApplyResources(this.LabelTitleBoard, "LabelTitleBoard");
            this.LabelTitleBoard.Name = "LabelTitleBoard";
            // 
            // LabelTitleAnalogInputs
            // 
            resources.ApplyResources(this.LabelTitleAnalogInputs, "LabelTitleAnalogInputs");
            this.LabelTitleAnalogInputs.Name = "LabelTitleAnalogInputs";
            // 
            // LabelTitleAnalogOutputs
            // 
            resources.ApplyResources(this.LabelTitleAnalogOutputs, "LabelTitleAnalogOutputs");
            this.LabelTitleAnalogOutputs.Name = "LabelTitleAnalogOutputs";
            // 
            // LabelTitleFirmwareVersion
            // 
            resources.ApplyResources(this.LabelTitleFirmwareVersion, "LabelTitleFirmwareVersion");
            this.LabelTitleFirmwareVersion.Name = "LabelTitleFirmwareVersion";
            // 
            // LabelTitleRTLVersion
            // 
            resources.ApplyResources(this.LabelTitleRTLVersion, "LabelTitleRTLVersion");
            this.LabelTitleRTLVersion.Name = "LabelTitleRTLVersion";
            // 
            // LabelValueAnalogInputs
            // 
            resources.ApplyResources(this.LabelValueAnalogInputs, "LabelValueAnalogInputs");
            this.LabelValueAnalogInputs.Name = "LabelValueAnalogInputs";
            // 
            // LabelValueAnalogOutputs
            // 
            resources.ApplyResources(this.LabelValueAnalogOutputs, "LabelValueAnalogOutputs");
            this.LabelValueAnalogOutputs.Name = "LabelValueAnalogOutputs";
            // 
            // LabelValueFirmwareVersion
            // 
            resources.ApplyResources(this.LabelValueFirmwareVersion, "LabelValueFirmwareVersion");
            this.LabelValueFirmwareVersion.Name = "LabelValueFirmwareVersion";
            // 
            // LabelValueRTLVersion
            // 
            resources.ApplyResources(this.LabelValueRTLVersion, "LabelValueRTLVersion");
            this.LabelValueRTLVersion.Name = "LabelValueRTLVersion";
            // 
            // FormTargetInfo
            // 
            this.AcceptButton = this.ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelTitleRTLVersion);
            this.Controls.Add(this.LabelTitleFirmwareVersion);
            this.Controls.Add(this.LabelTitleAnalogOutputs);
            this.Controls.Add(this.LabelTitleAnalogInputs);
            this.Controls.Add(this.LabelTitleBoard);
            this.Controls.Add(this.LabelValueRTLVersion);
            this.Controls.Add(this.LabelValueFirmwareVersion);
            this.Controls.Add(this.LabelValueAnalogOutputs);
            this.Controls.Add(this.LabelValueAnalogInputs);
            this.Controls.Add(this.LabelValueBoard);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTargetInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

        #endregion

        private Button ButtonOK;
        private Label LabelValueBoard;

        private Label LabelTitleBoard;
        private Label LabelTitleAnalogInputs;
        private Label LabelTitleAnalogOutputs;
        private Label LabelTitleFirmwareVersion;
        private Label LabelTitleRTLVersion;

        private Label LabelValueAnalogInputs;
        private Label LabelValueAnalogOutputs;
        private Label LabelValueFirmwareVersion;
        private Label LabelValueRTLVersion;
    }
}
