using System;
using System.Drawing;
using System.Windows.Forms;

namespace Oscilloscope
{
    public class FormPreferences : Form
    {
        private System.ComponentModel.IContainer components = null;

        public ColorDialog ColorDialog { get; private set; }
        public TargetVersion TargetVersion;
        public Color[] OscilloscopeColorList = new Color[5];
        public Color[] SignalGeneratorColorList = new Color[2];
        public Color[] CustomColorList = new Color[NumCustomColors];

        public const int NumCustomColors = 16;

        /*
         * Public functions
         */
        public FormPreferences()
        {
            InitializeComponent();
            ColorDialog = new ColorDialog();
        }

        /*
         * Events
         */
        void OnFormShown(object sender, EventArgs e)
        {
            PanelColorOscilloscopeCh0.BackColor = OscilloscopeColorList[0];
            PanelColorOscilloscopeCh1.BackColor = OscilloscopeColorList[1];
            PanelColorOscilloscopeCh2.BackColor = OscilloscopeColorList[2];
            PanelColorOscilloscopeCh3.BackColor = OscilloscopeColorList[3];
            PanelColorOscilloscopeTrigger.BackColor = OscilloscopeColorList[4];
            PanelColorSignalGeneratorCh0.BackColor = SignalGeneratorColorList[0];
            PanelColorSignalGeneratorCh1.BackColor = SignalGeneratorColorList[1];

            int[] CustomColors = new int[NumCustomColors];
            for (int i = 0; i < NumCustomColors; ++i)
            {
                CustomColors[i] = ColorTranslator.ToOle(CustomColorList[i]);
            }
            ColorDialog.CustomColors = CustomColors;

            LabelColorsOscilloscopeCh0.Text = ResourceMain.Channel + " " + HardwareDefines.GetOscilloscopeChannelLabels(TargetVersion.BoardMajor, TargetVersion.BoardMinor)[0];
            LabelColorsOscilloscopeCh1.Text = ResourceMain.Channel + " " + HardwareDefines.GetOscilloscopeChannelLabels(TargetVersion.BoardMajor, TargetVersion.BoardMinor)[1];
            LabelColorsOscilloscopeCh2.Text = ResourceMain.Channel + " " + HardwareDefines.GetOscilloscopeChannelLabels(TargetVersion.BoardMajor, TargetVersion.BoardMinor)[2];
            LabelColorsOscilloscopeCh3.Text = ResourceMain.Channel + " " + HardwareDefines.GetOscilloscopeChannelLabels(TargetVersion.BoardMajor, TargetVersion.BoardMinor)[3];
            LabelColorsSignalGeneratorCh0.Text = ResourceMain.Channel + " " + HardwareDefines.GetSignalGeneratorChannelLabels(TargetVersion.BoardMajor, TargetVersion.BoardMinor)[0];
            LabelColorsSignalGeneratorCh1.Text = ResourceMain.Channel + " " + HardwareDefines.GetSignalGeneratorChannelLabels(TargetVersion.BoardMajor, TargetVersion.BoardMinor)[1];

            if (TargetVersion.BoardMajor == 1)
            {
                //
                // Target v1.0 -> Two oscilloscope channels only
                //
                LabelColorsOscilloscopeCh2.Enabled = false;
                LabelColorsOscilloscopeCh3.Enabled = false;
                LabelColorsOscilloscopeCh2.Visible = false;
                LabelColorsOscilloscopeCh3.Visible = false;
                PanelColorOscilloscopeCh2.Enabled = false;
                PanelColorOscilloscopeCh3.Enabled = false;
                PanelColorOscilloscopeCh2.Visible = false;
                PanelColorOscilloscopeCh3.Visible = false;

                // Shrink the group box for the hidden channels
                GroupBoxOscilloscopeColors.Size = new System.Drawing.Size(GroupBoxOscilloscopeColors.Size.Width, GroupBoxOscilloscopeColors.Size.Height - 40);
            }
        }

        void OnDoubleClickOscilloscopeColorSelection(object sender, EventArgs e)
        {
            Panel panel = (Panel)sender;
            int panelIndex = Convert.ToInt32(panel.Tag);

            switch (panelIndex)
            {
                case 0:
                    ColorDialog.Color = PanelColorOscilloscopeCh0.BackColor;
                    ColorDialog.ShowDialog();
                    PanelColorOscilloscopeCh0.BackColor = ColorDialog.Color;
                    break;

                case 1:
                    ColorDialog.Color = PanelColorOscilloscopeCh1.BackColor;
                    ColorDialog.ShowDialog();
                    PanelColorOscilloscopeCh1.BackColor = ColorDialog.Color;
                    break;

                case 2:
                    ColorDialog.Color = PanelColorOscilloscopeCh2.BackColor;
                    ColorDialog.ShowDialog();
                    PanelColorOscilloscopeCh2.BackColor = ColorDialog.Color;
                    break;

                case 3:
                    ColorDialog.Color = PanelColorOscilloscopeCh3.BackColor;
                    ColorDialog.ShowDialog();
                    PanelColorOscilloscopeCh3.BackColor = ColorDialog.Color;
                    break;

                case 4:
                    ColorDialog.Color = PanelColorOscilloscopeTrigger.BackColor;
                    ColorDialog.ShowDialog();
                    PanelColorOscilloscopeTrigger.BackColor = ColorDialog.Color;
                    break;

                default:
                    throw new Exception(ResourceMain.InternalError + this.GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": switch (panel.Tag)");
            }

            OscilloscopeColorList[panelIndex] = ColorDialog.Color;
        }

        void OnDoubleClickSignalGeneratorColorSelection(object sender, EventArgs e)
        {
            Panel panel = (Panel)sender;
            int panelIndex = Convert.ToInt32(panel.Tag);

            switch (panelIndex)
            {
                case 0:
                    ColorDialog.Color = PanelColorSignalGeneratorCh0.BackColor;
                    ColorDialog.ShowDialog();
                    PanelColorSignalGeneratorCh0.BackColor = ColorDialog.Color;
                    break;

                case 1:
                    ColorDialog.Color = PanelColorSignalGeneratorCh1.BackColor;
                    ColorDialog.ShowDialog();
                    PanelColorSignalGeneratorCh1.BackColor = ColorDialog.Color;
                    break;

                default:
                    throw new Exception(ResourceMain.InternalError + this.GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": switch (panel.Tag)");
            }

            SignalGeneratorColorList[panelIndex] = ColorDialog.Color;
        }

        /*
         * Save custom colors
         */
        void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            for (int i = 0; i < NumCustomColors; ++i)
            {
                CustomColorList[i] = ColorTranslator.FromOle(ColorDialog.CustomColors[i]);
            }
        }

        /*
         * Dispose of the objects, don't change this manually
         */
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPreferences));
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.GroupBoxOscilloscopeColors = new System.Windows.Forms.GroupBox();
            this.LabelColorsOscilloscopeTrigger = new System.Windows.Forms.Label();
            this.LabelColorsOscilloscopeCh3 = new System.Windows.Forms.Label();
            this.LabelColorsOscilloscopeCh2 = new System.Windows.Forms.Label();
            this.LabelColorsOscilloscopeCh1 = new System.Windows.Forms.Label();
            this.PanelColorOscilloscopeTrigger = new System.Windows.Forms.Panel();
            this.PanelColorOscilloscopeCh3 = new System.Windows.Forms.Panel();
            this.PanelColorOscilloscopeCh2 = new System.Windows.Forms.Panel();
            this.PanelColorOscilloscopeCh1 = new System.Windows.Forms.Panel();
            this.PanelColorOscilloscopeCh0 = new System.Windows.Forms.Panel();
            this.LabelColorsOscilloscopeCh0 = new System.Windows.Forms.Label();
            this.GroupBoxSignalGeneratorColors = new System.Windows.Forms.GroupBox();
            this.LabelColorsSignalGeneratorCh1 = new System.Windows.Forms.Label();
            this.PanelColorSignalGeneratorCh1 = new System.Windows.Forms.Panel();
            this.PanelColorSignalGeneratorCh0 = new System.Windows.Forms.Panel();
            this.LabelColorsSignalGeneratorCh0 = new System.Windows.Forms.Label();
            this.GroupBoxOscilloscopeColors.SuspendLayout();
            this.GroupBoxSignalGeneratorColors.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonCancel
            // 
            resources.ApplyResources(this.ButtonCancel, "ButtonCancel");
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            resources.ApplyResources(this.ButtonOK, "ButtonOK");
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            // 
            // GroupBoxOscilloscopeColors
            // 
            resources.ApplyResources(this.GroupBoxOscilloscopeColors, "GroupBoxOscilloscopeColors");
            this.GroupBoxOscilloscopeColors.Controls.Add(this.LabelColorsOscilloscopeTrigger);
            this.GroupBoxOscilloscopeColors.Controls.Add(this.LabelColorsOscilloscopeCh3);
            this.GroupBoxOscilloscopeColors.Controls.Add(this.LabelColorsOscilloscopeCh2);
            this.GroupBoxOscilloscopeColors.Controls.Add(this.LabelColorsOscilloscopeCh1);
            this.GroupBoxOscilloscopeColors.Controls.Add(this.PanelColorOscilloscopeTrigger);
            this.GroupBoxOscilloscopeColors.Controls.Add(this.PanelColorOscilloscopeCh3);
            this.GroupBoxOscilloscopeColors.Controls.Add(this.PanelColorOscilloscopeCh2);
            this.GroupBoxOscilloscopeColors.Controls.Add(this.PanelColorOscilloscopeCh1);
            this.GroupBoxOscilloscopeColors.Controls.Add(this.PanelColorOscilloscopeCh0);
            this.GroupBoxOscilloscopeColors.Controls.Add(this.LabelColorsOscilloscopeCh0);
            this.GroupBoxOscilloscopeColors.Name = "GroupBoxOscilloscopeColors";
            this.GroupBoxOscilloscopeColors.TabStop = false;
            // 
            // LabelColorsOscilloscopeTrigger
            // 
            resources.ApplyResources(this.LabelColorsOscilloscopeTrigger, "LabelColorsOscilloscopeTrigger");
            this.LabelColorsOscilloscopeTrigger.Name = "LabelColorsOscilloscopeTrigger";
            // 
            // LabelColorsOscilloscopeCh3
            // 
            resources.ApplyResources(this.LabelColorsOscilloscopeCh3, "LabelColorsOscilloscopeCh3");
            this.LabelColorsOscilloscopeCh3.Name = "LabelColorsOscilloscopeCh3";
            // 
            // LabelColorsOscilloscopeCh2
            // 
            resources.ApplyResources(this.LabelColorsOscilloscopeCh2, "LabelColorsOscilloscopeCh2");
            this.LabelColorsOscilloscopeCh2.Name = "LabelColorsOscilloscopeCh2";
            // 
            // LabelColorsOscilloscopeCh1
            // 
            resources.ApplyResources(this.LabelColorsOscilloscopeCh1, "LabelColorsOscilloscopeCh1");
            this.LabelColorsOscilloscopeCh1.Name = "LabelColorsOscilloscopeCh1";
            // 
            // PanelColorOscilloscopeTrigger
            // 
            resources.ApplyResources(this.PanelColorOscilloscopeTrigger, "PanelColorOscilloscopeTrigger");
            this.PanelColorOscilloscopeTrigger.BackColor = System.Drawing.Color.White;
            this.PanelColorOscilloscopeTrigger.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelColorOscilloscopeTrigger.Name = "PanelColorOscilloscopeTrigger";
            this.PanelColorOscilloscopeTrigger.Tag = "4";
            this.PanelColorOscilloscopeTrigger.DoubleClick += new System.EventHandler(this.OnDoubleClickOscilloscopeColorSelection);
            // 
            // PanelColorOscilloscopeCh3
            // 
            resources.ApplyResources(this.PanelColorOscilloscopeCh3, "PanelColorOscilloscopeCh3");
            this.PanelColorOscilloscopeCh3.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.PanelColorOscilloscopeCh3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelColorOscilloscopeCh3.Name = "PanelColorOscilloscopeCh3";
            this.PanelColorOscilloscopeCh3.Tag = "3";
            this.PanelColorOscilloscopeCh3.DoubleClick += new System.EventHandler(this.OnDoubleClickOscilloscopeColorSelection);
            // 
            // PanelColorOscilloscopeCh2
            // 
            resources.ApplyResources(this.PanelColorOscilloscopeCh2, "PanelColorOscilloscopeCh2");
            this.PanelColorOscilloscopeCh2.BackColor = System.Drawing.Color.YellowGreen;
            this.PanelColorOscilloscopeCh2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelColorOscilloscopeCh2.Name = "PanelColorOscilloscopeCh2";
            this.PanelColorOscilloscopeCh2.Tag = "2";
            this.PanelColorOscilloscopeCh2.DoubleClick += new System.EventHandler(this.OnDoubleClickOscilloscopeColorSelection);
            // 
            // PanelColorOscilloscopeCh1
            // 
            resources.ApplyResources(this.PanelColorOscilloscopeCh1, "PanelColorOscilloscopeCh1");
            this.PanelColorOscilloscopeCh1.BackColor = System.Drawing.Color.Gold;
            this.PanelColorOscilloscopeCh1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelColorOscilloscopeCh1.Name = "PanelColorOscilloscopeCh1";
            this.PanelColorOscilloscopeCh1.Tag = "1";
            this.PanelColorOscilloscopeCh1.DoubleClick += new System.EventHandler(this.OnDoubleClickOscilloscopeColorSelection);
            // 
            // PanelColorOscilloscopeCh0
            // 
            resources.ApplyResources(this.PanelColorOscilloscopeCh0, "PanelColorOscilloscopeCh0");
            this.PanelColorOscilloscopeCh0.BackColor = System.Drawing.Color.Red;
            this.PanelColorOscilloscopeCh0.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelColorOscilloscopeCh0.Name = "PanelColorOscilloscopeCh0";
            this.PanelColorOscilloscopeCh0.Tag = "0";
            this.PanelColorOscilloscopeCh0.DoubleClick += new System.EventHandler(this.OnDoubleClickOscilloscopeColorSelection);
            // 
            // LabelColorsOscilloscopeCh0
            // 
            resources.ApplyResources(this.LabelColorsOscilloscopeCh0, "LabelColorsOscilloscopeCh0");
            this.LabelColorsOscilloscopeCh0.Name = "LabelColorsOscilloscopeCh0";
            // 
            // GroupBoxSignalGeneratorColors
            // 
            resources.ApplyResources(this.GroupBoxSignalGeneratorColors, "GroupBoxSignalGeneratorColors");
            this.GroupBoxSignalGeneratorColors.Controls.Add(this.LabelColorsSignalGeneratorCh1);
            this.GroupBoxSignalGeneratorColors.Controls.Add(this.PanelColorSignalGeneratorCh1);
            this.GroupBoxSignalGeneratorColors.Controls.Add(this.PanelColorSignalGeneratorCh0);
            this.GroupBoxSignalGeneratorColors.Controls.Add(this.LabelColorsSignalGeneratorCh0);
            this.GroupBoxSignalGeneratorColors.Name = "GroupBoxSignalGeneratorColors";
            this.GroupBoxSignalGeneratorColors.TabStop = false;
            // 
            // LabelColorsSignalGeneratorCh1
            // 
            resources.ApplyResources(this.LabelColorsSignalGeneratorCh1, "LabelColorsSignalGeneratorCh1");
            this.LabelColorsSignalGeneratorCh1.Name = "LabelColorsSignalGeneratorCh1";
            // 
            // PanelColorSignalGeneratorCh1
            // 
            resources.ApplyResources(this.PanelColorSignalGeneratorCh1, "PanelColorSignalGeneratorCh1");
            this.PanelColorSignalGeneratorCh1.BackColor = System.Drawing.Color.Gold;
            this.PanelColorSignalGeneratorCh1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelColorSignalGeneratorCh1.Name = "PanelColorSignalGeneratorCh1";
            this.PanelColorSignalGeneratorCh1.Tag = "1";
            this.PanelColorSignalGeneratorCh1.DoubleClick += new System.EventHandler(this.OnDoubleClickSignalGeneratorColorSelection);
            // 
            // PanelColorSignalGeneratorCh0
            // 
            resources.ApplyResources(this.PanelColorSignalGeneratorCh0, "PanelColorSignalGeneratorCh0");
            this.PanelColorSignalGeneratorCh0.BackColor = System.Drawing.Color.Red;
            this.PanelColorSignalGeneratorCh0.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelColorSignalGeneratorCh0.Name = "PanelColorSignalGeneratorCh0";
            this.PanelColorSignalGeneratorCh0.Tag = "0";
            this.PanelColorSignalGeneratorCh0.DoubleClick += new System.EventHandler(this.OnDoubleClickSignalGeneratorColorSelection);
            // 
            // LabelColorsSignalGeneratorCh0
            // 
            resources.ApplyResources(this.LabelColorsSignalGeneratorCh0, "LabelColorsSignalGeneratorCh0");
            this.LabelColorsSignalGeneratorCh0.Name = "LabelColorsSignalGeneratorCh0";
            // 
            // FormPreferences
            // 
            this.AcceptButton = this.ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.Controls.Add(this.GroupBoxSignalGeneratorColors);
            this.Controls.Add(this.GroupBoxOscilloscopeColors);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPreferences";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Shown += new System.EventHandler(this.OnFormShown);
            this.GroupBoxOscilloscopeColors.ResumeLayout(false);
            this.GroupBoxOscilloscopeColors.PerformLayout();
            this.GroupBoxSignalGeneratorColors.ResumeLayout(false);
            this.GroupBoxSignalGeneratorColors.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.Button ButtonOK;
        private GroupBox GroupBoxOscilloscopeColors;
        private Label LabelColorsOscilloscopeCh0;
        private Panel PanelColorOscilloscopeCh0;
        private Panel PanelColorOscilloscopeTrigger;
        private Panel PanelColorOscilloscopeCh3;
        private Panel PanelColorOscilloscopeCh2;
        private Panel PanelColorOscilloscopeCh1;
        private Label LabelColorsOscilloscopeTrigger;
        private Label LabelColorsOscilloscopeCh3;
        private Label LabelColorsOscilloscopeCh2;
        private Label LabelColorsOscilloscopeCh1;
        private GroupBox GroupBoxSignalGeneratorColors;
        private Label LabelColorsSignalGeneratorCh1;
        private Panel PanelColorSignalGeneratorCh1;
        private Panel PanelColorSignalGeneratorCh0;
        private Label LabelColorsSignalGeneratorCh0;

        #endregion
    }
}
