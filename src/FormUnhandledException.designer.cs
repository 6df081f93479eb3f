using System.ComponentModel;
using System.Windows.Forms;

namespace Oscilloscope
{
    partial class FormUnhandledException : Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUnhandledException));
            this.PictureBoxErrorIcon = new System.Windows.Forms.PictureBox();
            this.LabelInitialText = new System.Windows.Forms.Label();
            this.LabelErrorMessage = new System.Windows.Forms.Label();
            this.TextBoxErrorMessage = new System.Windows.Forms.TextBox();
            this.LabelSoftwareVersion = new System.Windows.Forms.Label();
            this.TextBoxSoftwareVersion = new System.Windows.Forms.TextBox();
            this.LabelErrorLocation = new System.Windows.Forms.Label();
            this.TextBoxErrorLocation = new System.Windows.Forms.TextBox();
            this.LabelFinalText = new System.Windows.Forms.Label();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.LabelExecutionInform = new System.Windows.Forms.Label();
            this.ButtonSave = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxErrorIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // PictureBoxErrorIcon
            // 
            resources.ApplyResources(this.PictureBoxErrorIcon, "PictureBoxErrorIcon");
            this.PictureBoxErrorIcon.Name = "PictureBoxErrorIcon";
            this.PictureBoxErrorIcon.TabStop = false;
            // 
            // LabelInitialText
            // 
            resources.ApplyResources(this.LabelInitialText, "LabelInitialText");
            this.LabelInitialText.Name = "LabelInitialText";
            // 
            // LabelErrorMessage
            // 
            resources.ApplyResources(this.LabelErrorMessage, "LabelErrorMessage");
            this.LabelErrorMessage.Name = "LabelErrorMessage";
            // 
            // TextBoxErrorMessage
            // 
            resources.ApplyResources(this.TextBoxErrorMessage, "TextBoxErrorMessage");
            this.TextBoxErrorMessage.Name = "TextBoxErrorMessage";
            this.TextBoxErrorMessage.ReadOnly = true;
            // 
            // LabelSoftwareVersion
            // 
            resources.ApplyResources(this.LabelSoftwareVersion, "LabelSoftwareVersion");
            this.LabelSoftwareVersion.Name = "LabelSoftwareVersion";
            // 
            // TextBoxSoftwareVersion
            // 
            resources.ApplyResources(this.TextBoxSoftwareVersion, "TextBoxSoftwareVersion");
            this.TextBoxSoftwareVersion.Name = "TextBoxSoftwareVersion";
            this.TextBoxSoftwareVersion.ReadOnly = true;
            // 
            // LabelErrorLocation
            // 
            resources.ApplyResources(this.LabelErrorLocation, "LabelErrorLocation");
            this.LabelErrorLocation.Name = "LabelErrorLocation";
            // 
            // TextBoxErrorLocation
            // 
            resources.ApplyResources(this.TextBoxErrorLocation, "TextBoxErrorLocation");
            this.TextBoxErrorLocation.Name = "TextBoxErrorLocation";
            this.TextBoxErrorLocation.ReadOnly = true;
            // 
            // LabelFinalText
            // 
            resources.ApplyResources(this.LabelFinalText, "LabelFinalText");
            this.LabelFinalText.Name = "LabelFinalText";
            // 
            // ButtonClose
            // 
            resources.ApplyResources(this.ButtonClose, "ButtonClose");
            this.ButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.UseVisualStyleBackColor = true;
            // 
            // LabelExecutionInform
            // 
            resources.ApplyResources(this.LabelExecutionInform, "LabelExecutionInform");
            this.LabelExecutionInform.Name = "LabelExecutionInform";
            // 
            // ButtonSave
            // 
            resources.ApplyResources(this.ButtonSave, "ButtonSave");
            this.ButtonSave.Name = "ButtonSave";
            this.ButtonSave.UseVisualStyleBackColor = true;
            this.ButtonSave.Click += new System.EventHandler(this.OnButtonSave);
            // 
            // FormUnhandledException
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonClose;
            this.Controls.Add(this.ButtonSave);
            this.Controls.Add(this.LabelExecutionInform);
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.LabelFinalText);
            this.Controls.Add(this.TextBoxErrorLocation);
            this.Controls.Add(this.LabelErrorLocation);
            this.Controls.Add(this.TextBoxSoftwareVersion);
            this.Controls.Add(this.LabelSoftwareVersion);
            this.Controls.Add(this.TextBoxErrorMessage);
            this.Controls.Add(this.LabelInitialText);
            this.Controls.Add(this.LabelErrorMessage);
            this.Controls.Add(this.PictureBoxErrorIcon);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUnhandledException";
            this.ShowIcon = false;
            this.Shown += new System.EventHandler(this.OnShown);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxErrorIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PictureBox PictureBoxErrorIcon;
        private Label LabelInitialText;
        private Label LabelErrorMessage;
        private TextBox TextBoxErrorMessage;
        private Label LabelSoftwareVersion;
        private TextBox TextBoxSoftwareVersion;
        private Label LabelErrorLocation;
        private TextBox TextBoxErrorLocation;
        private Label LabelFinalText;
        private Button ButtonClose;
        private Label LabelExecutionInform;
        private Button ButtonSave;
    }
}
