namespace Oscilloscope
{
    partial class FormMain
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.TabControlMain = new System.Windows.Forms.TabControl();
            this.TabPageOscilloscope = new System.Windows.Forms.TabPage();
            this.PanelOscilloscopeOperation = new System.Windows.Forms.Panel();
            this.GroupBoxTriggerChannel = new System.Windows.Forms.GroupBox();
            this.ComboBoxTriggerChannel = new System.Windows.Forms.ComboBox();
            this.GroupBoxTriggerLevel = new System.Windows.Forms.GroupBox();
            this.NumericUpDownTriggerLevel = new System.Windows.Forms.NumericUpDown();
            this.GroupBoxOffset = new System.Windows.Forms.GroupBox();
            this.NumericUpDownOffset = new System.Windows.Forms.NumericUpDown();
            this.GroupBoxVoltsDiv = new System.Windows.Forms.GroupBox();
            this.DomainUpDownVoltsDiv = new System.Windows.Forms.DomainUpDown();
            this.GroupBoxSecDiv = new System.Windows.Forms.GroupBox();
            this.DomainUpDownSecDiv = new System.Windows.Forms.DomainUpDown();
            this.GroupBoxInput = new System.Windows.Forms.GroupBox();
            this.CheckedListBoxInputChannel = new System.Windows.Forms.CheckedListBox();
            this.PanelOscilloscope = new System.Windows.Forms.Panel();
            this.TabPageSignalGenerator = new System.Windows.Forms.TabPage();
            this.PanelSignalGeneratorOperation = new System.Windows.Forms.Panel();
            this.GroupBoxPhase = new System.Windows.Forms.GroupBox();
            this.NumericUpDownPhase = new System.Windows.Forms.NumericUpDown();
            this.GroupBoxOutputOffset = new System.Windows.Forms.GroupBox();
            this.NumericUpDownOutputOffset = new System.Windows.Forms.NumericUpDown();
            this.GroupBoxDutyCycle = new System.Windows.Forms.GroupBox();
            this.NumericUpDownDutyCycle = new System.Windows.Forms.NumericUpDown();
            this.GroupBoxAmplitude = new System.Windows.Forms.GroupBox();
            this.NumericUpDownAmplitude = new System.Windows.Forms.NumericUpDown();
            this.GroupBoxFrequency = new System.Windows.Forms.GroupBox();
            this.DomainUpDownFreqMult = new System.Windows.Forms.DomainUpDown();
            this.NumericUpDownFrequency = new System.Windows.Forms.NumericUpDown();
            this.GroupBoxType = new System.Windows.Forms.GroupBox();
            this.ComboBoxType = new System.Windows.Forms.ComboBox();
            this.GroupBoxOutput = new System.Windows.Forms.GroupBox();
            this.CheckedListBoxOutputChannel = new System.Windows.Forms.CheckedListBox();
            this.PanelSignalGenerator = new System.Windows.Forms.Panel();
            this.TimerOscilloscope = new System.Windows.Forms.Timer(this.components);
            this.StatusStripMain = new System.Windows.Forms.StatusStrip();
            this.ToolStripStatusLabelAcquisition = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolStripStatusLabelGenerator = new System.Windows.Forms.ToolStripStatusLabel();
            this.MenuStripMain = new System.Windows.Forms.MenuStrip();
            this.ToolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemConnectionConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemConnectionDisconnect = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOperation = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOperationStart = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOperationStop = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSettingsIP = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSettingsPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSettingsTarget = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSettingsTargetV11 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSettingsTargetV20 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemHelpTargetInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripShortcuts = new System.Windows.Forms.ToolStrip();
            this.ToolStripButtonConnect = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonDisconnect = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonIPConfiguration = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripButtonStart = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripLabelTarget = new System.Windows.Forms.ToolStripLabel();
            this.ToolStripComboBoxTarget = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripButtonTargetInfo = new System.Windows.Forms.ToolStripButton();
            this.ToolStripStatus = new System.Windows.Forms.ToolStrip();
            this.ToolStripProgressBarBuffer = new System.Windows.Forms.ToolStripProgressBar();
            this.TabControlMain.SuspendLayout();
            this.TabPageOscilloscope.SuspendLayout();
            this.PanelOscilloscopeOperation.SuspendLayout();
            this.GroupBoxTriggerChannel.SuspendLayout();
            this.GroupBoxTriggerLevel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTriggerLevel)).BeginInit();
            this.GroupBoxOffset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownOffset)).BeginInit();
            this.GroupBoxVoltsDiv.SuspendLayout();
            this.GroupBoxSecDiv.SuspendLayout();
            this.GroupBoxInput.SuspendLayout();
            this.TabPageSignalGenerator.SuspendLayout();
            this.PanelSignalGeneratorOperation.SuspendLayout();
            this.GroupBoxPhase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownPhase)).BeginInit();
            this.GroupBoxOutputOffset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownOutputOffset)).BeginInit();
            this.GroupBoxDutyCycle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownDutyCycle)).BeginInit();
            this.GroupBoxAmplitude.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownAmplitude)).BeginInit();
            this.GroupBoxFrequency.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownFrequency)).BeginInit();
            this.GroupBoxType.SuspendLayout();
            this.GroupBoxOutput.SuspendLayout();
            this.StatusStripMain.SuspendLayout();
            this.MenuStripMain.SuspendLayout();
            this.ToolStripShortcuts.SuspendLayout();
            this.ToolStripStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControlMain
            // 
            resources.ApplyResources(this.TabControlMain, "TabControlMain");
            this.TabControlMain.Controls.Add(this.TabPageOscilloscope);
            this.TabControlMain.Controls.Add(this.TabPageSignalGenerator);
            this.TabControlMain.Name = "TabControlMain";
            this.TabControlMain.SelectedIndex = 0;
            this.TabControlMain.SelectedIndexChanged += new System.EventHandler(this.OnTabControlMainChangeSelected);
            // 
            // TabPageOscilloscope
            // 
            resources.ApplyResources(this.TabPageOscilloscope, "TabPageOscilloscope");
            this.TabPageOscilloscope.Controls.Add(this.PanelOscilloscopeOperation);
            this.TabPageOscilloscope.Controls.Add(this.PanelOscilloscope);
            this.TabPageOscilloscope.Name = "TabPageOscilloscope";
            this.TabPageOscilloscope.UseVisualStyleBackColor = true;
            // 
            // PanelOscilloscopeOperation
            // 
            resources.ApplyResources(this.PanelOscilloscopeOperation, "PanelOscilloscopeOperation");
            this.PanelOscilloscopeOperation.Controls.Add(this.GroupBoxTriggerChannel);
            this.PanelOscilloscopeOperation.Controls.Add(this.GroupBoxTriggerLevel);
            this.PanelOscilloscopeOperation.Controls.Add(this.GroupBoxOffset);
            this.PanelOscilloscopeOperation.Controls.Add(this.GroupBoxVoltsDiv);
            this.PanelOscilloscopeOperation.Controls.Add(this.GroupBoxSecDiv);
            this.PanelOscilloscopeOperation.Controls.Add(this.GroupBoxInput);
            this.PanelOscilloscopeOperation.Name = "PanelOscilloscopeOperation";
            // 
            // GroupBoxTriggerChannel
            // 
            resources.ApplyResources(this.GroupBoxTriggerChannel, "GroupBoxTriggerChannel");
            this.GroupBoxTriggerChannel.Controls.Add(this.ComboBoxTriggerChannel);
            this.GroupBoxTriggerChannel.Name = "GroupBoxTriggerChannel";
            this.GroupBoxTriggerChannel.TabStop = false;
            // 
            // ComboBoxTriggerChannel
            // 
            resources.ApplyResources(this.ComboBoxTriggerChannel, "ComboBoxTriggerChannel");
            this.ComboBoxTriggerChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxTriggerChannel.FormattingEnabled = true;
            this.ComboBoxTriggerChannel.Name = "ComboBoxTriggerChannel";
            this.ComboBoxTriggerChannel.SelectionChangeCommitted += new System.EventHandler(this.OnComboBoxTriggerChannelSelectionChangeCommitted);
            this.ComboBoxTriggerChannel.Click += new System.EventHandler(this.OnTriggerClick);
            // 
            // GroupBoxTriggerLevel
            // 
            resources.ApplyResources(this.GroupBoxTriggerLevel, "GroupBoxTriggerLevel");
            this.GroupBoxTriggerLevel.Controls.Add(this.NumericUpDownTriggerLevel);
            this.GroupBoxTriggerLevel.Name = "GroupBoxTriggerLevel";
            this.GroupBoxTriggerLevel.TabStop = false;
            // 
            // NumericUpDownTriggerLevel
            // 
            resources.ApplyResources(this.NumericUpDownTriggerLevel, "NumericUpDownTriggerLevel");
            this.NumericUpDownTriggerLevel.DecimalPlaces = 3;
            this.NumericUpDownTriggerLevel.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.NumericUpDownTriggerLevel.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
            this.NumericUpDownTriggerLevel.Name = "NumericUpDownTriggerLevel";
            this.NumericUpDownTriggerLevel.ValueChanged += new System.EventHandler(this.OnTriggerLevelChanged);
            this.NumericUpDownTriggerLevel.Click += new System.EventHandler(this.OnTriggerClick);
            // 
            // GroupBoxOffset
            // 
            resources.ApplyResources(this.GroupBoxOffset, "GroupBoxOffset");
            this.GroupBoxOffset.Controls.Add(this.NumericUpDownOffset);
            this.GroupBoxOffset.Name = "GroupBoxOffset";
            this.GroupBoxOffset.TabStop = false;
            // 
            // NumericUpDownOffset
            // 
            resources.ApplyResources(this.NumericUpDownOffset, "NumericUpDownOffset");
            this.NumericUpDownOffset.DecimalPlaces = 3;
            this.NumericUpDownOffset.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.NumericUpDownOffset.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
            this.NumericUpDownOffset.Name = "NumericUpDownOffset";
            this.NumericUpDownOffset.ValueChanged += new System.EventHandler(this.OnOffsetChanged);
            this.NumericUpDownOffset.Click += new System.EventHandler(this.OnOscilloscopeControlsClick);
            // 
            // GroupBoxVoltsDiv
            // 
            resources.ApplyResources(this.GroupBoxVoltsDiv, "GroupBoxVoltsDiv");
            this.GroupBoxVoltsDiv.Controls.Add(this.DomainUpDownVoltsDiv);
            this.GroupBoxVoltsDiv.Name = "GroupBoxVoltsDiv";
            this.GroupBoxVoltsDiv.TabStop = false;
            // 
            // DomainUpDownVoltsDiv
            // 
            resources.ApplyResources(this.DomainUpDownVoltsDiv, "DomainUpDownVoltsDiv");
            this.DomainUpDownVoltsDiv.Name = "DomainUpDownVoltsDiv";
            this.DomainUpDownVoltsDiv.ReadOnly = true;
            this.DomainUpDownVoltsDiv.SelectedItemChanged += new System.EventHandler(this.OnVoltsByDivItemChanged);
            this.DomainUpDownVoltsDiv.Click += new System.EventHandler(this.OnOscilloscopeControlsClick);
            // 
            // GroupBoxSecDiv
            // 
            resources.ApplyResources(this.GroupBoxSecDiv, "GroupBoxSecDiv");
            this.GroupBoxSecDiv.Controls.Add(this.DomainUpDownSecDiv);
            this.GroupBoxSecDiv.Name = "GroupBoxSecDiv";
            this.GroupBoxSecDiv.TabStop = false;
            // 
            // DomainUpDownSecDiv
            // 
            resources.ApplyResources(this.DomainUpDownSecDiv, "DomainUpDownSecDiv");
            this.DomainUpDownSecDiv.Name = "DomainUpDownSecDiv";
            this.DomainUpDownSecDiv.ReadOnly = true;
            this.DomainUpDownSecDiv.SelectedItemChanged += new System.EventHandler(this.OnSecByDivItemChanged);
            this.DomainUpDownSecDiv.Click += new System.EventHandler(this.OnOscilloscopeControlsClick);
            // 
            // GroupBoxInput
            // 
            resources.ApplyResources(this.GroupBoxInput, "GroupBoxInput");
            this.GroupBoxInput.Controls.Add(this.CheckedListBoxInputChannel);
            this.GroupBoxInput.Name = "GroupBoxInput";
            this.GroupBoxInput.TabStop = false;
            // 
            // CheckedListBoxInputChannel
            // 
            resources.ApplyResources(this.CheckedListBoxInputChannel, "CheckedListBoxInputChannel");
            this.CheckedListBoxInputChannel.FormattingEnabled = true;
            this.CheckedListBoxInputChannel.Items.AddRange(new object[] {
            resources.GetString("CheckedListBoxInputChannel.Items"),
            resources.GetString("CheckedListBoxInputChannel.Items1"),
            resources.GetString("CheckedListBoxInputChannel.Items2"),
            resources.GetString("CheckedListBoxInputChannel.Items3")});
            this.CheckedListBoxInputChannel.Name = "CheckedListBoxInputChannel";
            this.CheckedListBoxInputChannel.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnCheckedListBoxInputChannelItemCheck);
            this.CheckedListBoxInputChannel.SelectedIndexChanged += new System.EventHandler(this.OnCheckedListBoxInputChannelSelectedIndexChanged);
            // 
            // PanelOscilloscope
            // 
            resources.ApplyResources(this.PanelOscilloscope, "PanelOscilloscope");
            this.PanelOscilloscope.BackColor = System.Drawing.Color.Black;
            this.PanelOscilloscope.Name = "PanelOscilloscope";
            this.PanelOscilloscope.SizeChanged += new System.EventHandler(this.OnPanelOscilloscopeSizeChanged);
            this.PanelOscilloscope.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelOscilloscopePaint);
            // 
            // TabPageSignalGenerator
            // 
            resources.ApplyResources(this.TabPageSignalGenerator, "TabPageSignalGenerator");
            this.TabPageSignalGenerator.Controls.Add(this.PanelSignalGeneratorOperation);
            this.TabPageSignalGenerator.Controls.Add(this.PanelSignalGenerator);
            this.TabPageSignalGenerator.Name = "TabPageSignalGenerator";
            this.TabPageSignalGenerator.UseVisualStyleBackColor = true;
            // 
            // PanelSignalGeneratorOperation
            // 
            resources.ApplyResources(this.PanelSignalGeneratorOperation, "PanelSignalGeneratorOperation");
            this.PanelSignalGeneratorOperation.Controls.Add(this.GroupBoxPhase);
            this.PanelSignalGeneratorOperation.Controls.Add(this.GroupBoxOutputOffset);
            this.PanelSignalGeneratorOperation.Controls.Add(this.GroupBoxDutyCycle);
            this.PanelSignalGeneratorOperation.Controls.Add(this.GroupBoxAmplitude);
            this.PanelSignalGeneratorOperation.Controls.Add(this.GroupBoxFrequency);
            this.PanelSignalGeneratorOperation.Controls.Add(this.GroupBoxType);
            this.PanelSignalGeneratorOperation.Controls.Add(this.GroupBoxOutput);
            this.PanelSignalGeneratorOperation.Name = "PanelSignalGeneratorOperation";
            // 
            // GroupBoxPhase
            // 
            resources.ApplyResources(this.GroupBoxPhase, "GroupBoxPhase");
            this.GroupBoxPhase.Controls.Add(this.NumericUpDownPhase);
            this.GroupBoxPhase.Name = "GroupBoxPhase";
            this.GroupBoxPhase.TabStop = false;
            // 
            // NumericUpDownPhase
            // 
            resources.ApplyResources(this.NumericUpDownPhase, "NumericUpDownPhase");
            this.NumericUpDownPhase.DecimalPlaces = 2;
            this.NumericUpDownPhase.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.NumericUpDownPhase.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.NumericUpDownPhase.Name = "NumericUpDownPhase";
            this.NumericUpDownPhase.ValueChanged += new System.EventHandler(this.OnNumericUpDownPhaseChanged);
            // 
            // GroupBoxOutputOffset
            // 
            resources.ApplyResources(this.GroupBoxOutputOffset, "GroupBoxOutputOffset");
            this.GroupBoxOutputOffset.Controls.Add(this.NumericUpDownOutputOffset);
            this.GroupBoxOutputOffset.Name = "GroupBoxOutputOffset";
            this.GroupBoxOutputOffset.TabStop = false;
            // 
            // NumericUpDownOutputOffset
            // 
            resources.ApplyResources(this.NumericUpDownOutputOffset, "NumericUpDownOutputOffset");
            this.NumericUpDownOutputOffset.DecimalPlaces = 3;
            this.NumericUpDownOutputOffset.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.NumericUpDownOutputOffset.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
            this.NumericUpDownOutputOffset.Name = "NumericUpDownOutputOffset";
            this.NumericUpDownOutputOffset.ValueChanged += new System.EventHandler(this.OnNumericUpDownOutputOffsetChanged);
            // 
            // GroupBoxDutyCycle
            // 
            resources.ApplyResources(this.GroupBoxDutyCycle, "GroupBoxDutyCycle");
            this.GroupBoxDutyCycle.Controls.Add(this.NumericUpDownDutyCycle);
            this.GroupBoxDutyCycle.Name = "GroupBoxDutyCycle";
            this.GroupBoxDutyCycle.TabStop = false;
            // 
            // NumericUpDownDutyCycle
            // 
            resources.ApplyResources(this.NumericUpDownDutyCycle, "NumericUpDownDutyCycle");
            this.NumericUpDownDutyCycle.DecimalPlaces = 2;
            this.NumericUpDownDutyCycle.Name = "NumericUpDownDutyCycle";
            this.NumericUpDownDutyCycle.ValueChanged += new System.EventHandler(this.OnDutyCycleChanged);
            // 
            // GroupBoxAmplitude
            // 
            resources.ApplyResources(this.GroupBoxAmplitude, "GroupBoxAmplitude");
            this.GroupBoxAmplitude.Controls.Add(this.NumericUpDownAmplitude);
            this.GroupBoxAmplitude.Name = "GroupBoxAmplitude";
            this.GroupBoxAmplitude.TabStop = false;
            // 
            // NumericUpDownAmplitude
            // 
            resources.ApplyResources(this.NumericUpDownAmplitude, "NumericUpDownAmplitude");
            this.NumericUpDownAmplitude.DecimalPlaces = 3;
            this.NumericUpDownAmplitude.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.NumericUpDownAmplitude.Name = "NumericUpDownAmplitude";
            this.NumericUpDownAmplitude.ValueChanged += new System.EventHandler(this.OnAmplitudeChanged);
            // 
            // GroupBoxFrequency
            // 
            resources.ApplyResources(this.GroupBoxFrequency, "GroupBoxFrequency");
            this.GroupBoxFrequency.Controls.Add(this.DomainUpDownFreqMult);
            this.GroupBoxFrequency.Controls.Add(this.NumericUpDownFrequency);
            this.GroupBoxFrequency.Name = "GroupBoxFrequency";
            this.GroupBoxFrequency.TabStop = false;
            // 
            // DomainUpDownFreqMult
            // 
            resources.ApplyResources(this.DomainUpDownFreqMult, "DomainUpDownFreqMult");
            this.DomainUpDownFreqMult.Name = "DomainUpDownFreqMult";
            this.DomainUpDownFreqMult.ReadOnly = true;
            this.DomainUpDownFreqMult.SelectedItemChanged += new System.EventHandler(this.OnFrequencyMultiplierChanged);
            // 
            // NumericUpDownFrequency
            // 
            resources.ApplyResources(this.NumericUpDownFrequency, "NumericUpDownFrequency");
            this.NumericUpDownFrequency.DecimalPlaces = 2;
            this.NumericUpDownFrequency.Maximum = new decimal(new int[] { 3000000, 0, 0, 0 });
            this.NumericUpDownFrequency.Name = "NumericUpDownFrequency";
            this.NumericUpDownFrequency.ValueChanged += new System.EventHandler(this.OnFrequencyChanged);
            // 
            // GroupBoxType
            // 
            resources.ApplyResources(this.GroupBoxType, "GroupBoxType");
            this.GroupBoxType.Controls.Add(this.ComboBoxType);
            this.GroupBoxType.Name = "GroupBoxType";
            this.GroupBoxType.TabStop = false;
            // 
            // ComboBoxType
            // 
            resources.ApplyResources(this.ComboBoxType, "ComboBoxType");
            this.ComboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxType.FormattingEnabled = true;
            this.ComboBoxType.Name = "ComboBoxType";
            this.ComboBoxType.SelectedIndexChanged += new System.EventHandler(this.OnSignalTypeChanged);
            // 
            // GroupBoxOutput
            // 
            resources.ApplyResources(this.GroupBoxOutput, "GroupBoxOutput");
            this.GroupBoxOutput.Controls.Add(this.CheckedListBoxOutputChannel);
            this.GroupBoxOutput.Name = "GroupBoxOutput";
            this.GroupBoxOutput.TabStop = false;
            // 
            // CheckedListBoxOutputChannel
            // 
            resources.ApplyResources(this.CheckedListBoxOutputChannel, "CheckedListBoxOutputChannel");
            this.CheckedListBoxOutputChannel.FormattingEnabled = true;
            this.CheckedListBoxOutputChannel.Items.AddRange(new object[] {
            resources.GetString("CheckedListBoxOutputChannel.Items"),
            resources.GetString("CheckedListBoxOutputChannel.Items1")});
            this.CheckedListBoxOutputChannel.Name = "CheckedListBoxOutputChannel";
            this.CheckedListBoxOutputChannel.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnCheckedListBoxOutputChannelItemCheck);
            this.CheckedListBoxOutputChannel.SelectedIndexChanged += new System.EventHandler(this.OnCheckedListBoxOutputChannelSelectedIndexChanged);
            // 
            // PanelSignalGenerator
            // 
            resources.ApplyResources(this.PanelSignalGenerator, "PanelSignalGenerator");
            this.PanelSignalGenerator.BackColor = System.Drawing.Color.Black;
            this.PanelSignalGenerator.Name = "PanelSignalGenerator";
            this.PanelSignalGenerator.SizeChanged += new System.EventHandler(this.OnPanelSignalGeneratorSizeChanged);
            this.PanelSignalGenerator.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelSignalGeneratorPaint);
            // 
            // TimerOscilloscope
            // 
            this.TimerOscilloscope.Tick += new System.EventHandler(this.OnTickOscilloscope);
            // 
            // StatusStripMain
            // 
            resources.ApplyResources(this.StatusStripMain, "StatusStripMain");
            this.StatusStripMain.GripMargin = new System.Windows.Forms.Padding(0);
            this.StatusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripStatusLabelAcquisition,
            this.ToolStripStatusLabelGenerator});
            this.StatusStripMain.Name = "StatusStripMain";
            this.StatusStripMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // ToolStripStatusLabelAcquisition
            // 
            resources.ApplyResources(this.ToolStripStatusLabelAcquisition, "ToolStripStatusLabelAcquisition");
            this.ToolStripStatusLabelAcquisition.Name = "ToolStripStatusLabelAcquisition";
            // 
            // ToolStripStatusLabelGenerator
            // 
            resources.ApplyResources(this.ToolStripStatusLabelGenerator, "ToolStripStatusLabelGenerator");
            this.ToolStripStatusLabelGenerator.Name = "ToolStripStatusLabelGenerator";
            // 
            // MenuStripMain
            // 
            resources.ApplyResources(this.MenuStripMain, "MenuStripMain");
            this.MenuStripMain.BackColor = System.Drawing.SystemColors.Control;
            this.MenuStripMain.GripMargin = new System.Windows.Forms.Padding(0);
            this.MenuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemFile,
            this.ToolStripMenuItemConnection,
            this.ToolStripMenuItemOperation,
            this.ToolStripMenuItemSettings,
            this.ToolStripMenuItemHelp});
            this.MenuStripMain.Name = "MenuStripMain";
            // 
            // ToolStripMenuItemFile
            // 
            resources.ApplyResources(this.ToolStripMenuItemFile, "ToolStripMenuItemFile");
            this.ToolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemFileExit});
            this.ToolStripMenuItemFile.Name = "ToolStripMenuItemFile";
            // 
            // ToolStripMenuItemFileExit
            // 
            resources.ApplyResources(this.ToolStripMenuItemFileExit, "ToolStripMenuItemFileExit");
            this.ToolStripMenuItemFileExit.Image = ResourceMain.IconNo;
            this.ToolStripMenuItemFileExit.Name = "ToolStripMenuItemFileExit";
            this.ToolStripMenuItemFileExit.Click += new System.EventHandler(this.OnButtonMenuFileExit);
            // 
            // ToolStripMenuItemConnection
            // 
            resources.ApplyResources(this.ToolStripMenuItemConnection, "ToolStripMenuItemConnection");
            this.ToolStripMenuItemConnection.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemConnectionConnect,
            this.ToolStripMenuItemConnectionDisconnect});
            this.ToolStripMenuItemConnection.Name = "ToolStripMenuItemConnection";
            // 
            // ToolStripMenuItemConnectionConnect
            // 
            resources.ApplyResources(this.ToolStripMenuItemConnectionConnect, "ToolStripMenuItemConnectionConnect");
            this.ToolStripMenuItemConnectionConnect.Image = ResourceMain.IconConnect;
            this.ToolStripMenuItemConnectionConnect.Name = "ToolStripMenuItemConnectionConnect";
            this.ToolStripMenuItemConnectionConnect.Click += new System.EventHandler(this.OnButtonConnectDisconnect);
            // 
            // ToolStripMenuItemConnectionDisconnect
            // 
            resources.ApplyResources(this.ToolStripMenuItemConnectionDisconnect, "ToolStripMenuItemConnectionDisconnect");
            this.ToolStripMenuItemConnectionDisconnect.Image = ResourceMain.IconDisconnect;
            this.ToolStripMenuItemConnectionDisconnect.Name = "ToolStripMenuItemConnectionDisconnect";
            this.ToolStripMenuItemConnectionDisconnect.Click += new System.EventHandler(this.OnButtonConnectDisconnect);
            // 
            // ToolStripMenuItemOperation
            // 
            resources.ApplyResources(this.ToolStripMenuItemOperation, "ToolStripMenuItemOperation");
            this.ToolStripMenuItemOperation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemOperationStart,
            this.ToolStripMenuItemOperationStop});
            this.ToolStripMenuItemOperation.Name = "ToolStripMenuItemOperation";
            // 
            // ToolStripMenuItemOperationStart
            // 
            resources.ApplyResources(this.ToolStripMenuItemOperationStart, "ToolStripMenuItemOperationStart");
            this.ToolStripMenuItemOperationStart.Image = ResourceMain.IconPlay;
            this.ToolStripMenuItemOperationStart.Name = "ToolStripMenuItemOperationStart";
            this.ToolStripMenuItemOperationStart.Click += new System.EventHandler(this.OnMenuOperationStartStop);
            // 
            // ToolStripMenuItemOperationStop
            // 
            resources.ApplyResources(this.ToolStripMenuItemOperationStop, "ToolStripMenuItemOperationStop");
            this.ToolStripMenuItemOperationStop.Image = ResourceMain.IconStop;
            this.ToolStripMenuItemOperationStop.Name = "ToolStripMenuItemOperationStop";
            this.ToolStripMenuItemOperationStop.Click += new System.EventHandler(this.OnMenuOperationStartStop);
            // 
            // ToolStripMenuItemSettings
            // 
            resources.ApplyResources(this.ToolStripMenuItemSettings, "ToolStripMenuItemSettings");
            this.ToolStripMenuItemSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemSettingsIP,
            this.ToolStripMenuItemSettingsPreferences,
            this.ToolStripMenuItemSettingsTarget});
            this.ToolStripMenuItemSettings.Name = "ToolStripMenuItemSettings";
            // 
            // ToolStripMenuItemSettingsIP
            // 
            resources.ApplyResources(this.ToolStripMenuItemSettingsIP, "ToolStripMenuItemSettingsIP");
            this.ToolStripMenuItemSettingsIP.Image = ResourceMain.IconConfiguration;
            this.ToolStripMenuItemSettingsIP.Name = "ToolStripMenuItemSettingsIP";
            this.ToolStripMenuItemSettingsIP.Click += new System.EventHandler(this.OnButtonSettingsIP);
            // 
            // ToolStripMenuItemSettingsPreferences
            // 
            resources.ApplyResources(this.ToolStripMenuItemSettingsPreferences, "ToolStripMenuItemSettingsPreferences");
            this.ToolStripMenuItemSettingsPreferences.Name = "ToolStripMenuItemSettingsPreferences";
            this.ToolStripMenuItemSettingsPreferences.Click += new System.EventHandler(this.OnToolStripMenuItemPreferencesClick);
            // 
            // ToolStripMenuItemSettingsTarget
            // 
            resources.ApplyResources(this.ToolStripMenuItemSettingsTarget, "ToolStripMenuItemSettingsTarget");
            this.ToolStripMenuItemSettingsTarget.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemSettingsTargetV11,
            this.ToolStripMenuItemSettingsTargetV20});
            this.ToolStripMenuItemSettingsTarget.Name = "ToolStripMenuItemSettingsTarget";
            // 
            // ToolStripMenuItemSettingsTargetV11
            // 
            resources.ApplyResources(this.ToolStripMenuItemSettingsTargetV11, "ToolStripMenuItemSettingsTargetV11");
            this.ToolStripMenuItemSettingsTargetV11.CheckOnClick = true;
            this.ToolStripMenuItemSettingsTargetV11.Name = "ToolStripMenuItemSettingsTargetV11";
            this.ToolStripMenuItemSettingsTargetV11.Tag = "";
            this.ToolStripMenuItemSettingsTargetV11.Click += new System.EventHandler(this.OnToolStripMenuItemTargetChanged);
            // 
            // ToolStripMenuItemSettingsTargetV20
            // 
            resources.ApplyResources(this.ToolStripMenuItemSettingsTargetV20, "ToolStripMenuItemSettingsTargetV20");
            this.ToolStripMenuItemSettingsTargetV20.CheckOnClick = true;
            this.ToolStripMenuItemSettingsTargetV20.Name = "ToolStripMenuItemSettingsTargetV20";
            this.ToolStripMenuItemSettingsTargetV20.Tag = "";
            this.ToolStripMenuItemSettingsTargetV20.Click += new System.EventHandler(this.OnToolStripMenuItemTargetChanged);
            // 
            // ToolStripMenuItemHelp
            // 
            resources.ApplyResources(this.ToolStripMenuItemHelp, "ToolStripMenuItemHelp");
            this.ToolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemHelpTargetInfo,
            this.ToolStripMenuItemHelpAbout});
            this.ToolStripMenuItemHelp.Name = "ToolStripMenuItemHelp";
            // 
            // ToolStripMenuItemHelpTargetInfo
            // 
            resources.ApplyResources(this.ToolStripMenuItemHelpTargetInfo, "ToolStripMenuItemHelpTargetInfo");
            this.ToolStripMenuItemHelpTargetInfo.Name = "ToolStripMenuItemHelpTargetInfo";
            this.ToolStripMenuItemHelpTargetInfo.Click += new System.EventHandler(this.OnToolStripMenuItemTargetInfo);
            // 
            // ToolStripMenuItemHelpAbout
            // 
            resources.ApplyResources(this.ToolStripMenuItemHelpAbout, "ToolStripMenuItemHelpAbout");
            this.ToolStripMenuItemHelpAbout.Name = "ToolStripMenuItemHelpAbout";
            this.ToolStripMenuItemHelpAbout.Click += new System.EventHandler(this.OnButtonMenuHelpAbout);
            // 
            // ToolStripShortcuts
            // 
            resources.ApplyResources(this.ToolStripShortcuts, "ToolStripShortcuts");
            this.ToolStripShortcuts.BackColor = System.Drawing.SystemColors.Control;
            this.ToolStripShortcuts.GripMargin = new System.Windows.Forms.Padding(0);
            this.ToolStripShortcuts.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStripShortcuts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripButtonConnect,
            this.ToolStripButtonDisconnect,
            this.ToolStripButtonIPConfiguration,
            this.toolStripSeparator1,
            this.ToolStripButtonStart,
            this.ToolStripButtonStop,
            this.toolStripSeparator2,
            this.ToolStripLabelTarget,
            this.ToolStripComboBoxTarget,
            this.toolStripSeparator3,
            this.ToolStripButtonTargetInfo});
            this.ToolStripShortcuts.Name = "ToolStripShortcuts";
            // 
            // ToolStripButtonConnect
            // 
            resources.ApplyResources(this.ToolStripButtonConnect, "ToolStripButtonConnect");
            this.ToolStripButtonConnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonConnect.Image = ResourceMain.IconConnect;
            this.ToolStripButtonConnect.Name = "ToolStripButtonConnect";
            this.ToolStripButtonConnect.Click += new System.EventHandler(this.OnButtonConnectDisconnect);
            // 
            // ToolStripButtonDisconnect
            // 
            resources.ApplyResources(this.ToolStripButtonDisconnect, "ToolStripButtonDisconnect");
            this.ToolStripButtonDisconnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonDisconnect.Image = ResourceMain.IconDisconnect;
            this.ToolStripButtonDisconnect.Name = "ToolStripButtonDisconnect";
            this.ToolStripButtonDisconnect.Click += new System.EventHandler(this.OnButtonConnectDisconnect);
            // 
            // ToolStripButtonIPConfiguration
            // 
            resources.ApplyResources(this.ToolStripButtonIPConfiguration, "ToolStripButtonIPConfiguration");
            this.ToolStripButtonIPConfiguration.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonIPConfiguration.Image = ResourceMain.IconConfiguration;
            this.ToolStripButtonIPConfiguration.Name = "ToolStripButtonIPConfiguration";
            this.ToolStripButtonIPConfiguration.Click += new System.EventHandler(this.OnButtonSettingsIP);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // ToolStripButtonStart
            // 
            resources.ApplyResources(this.ToolStripButtonStart, "ToolStripButtonStart");
            this.ToolStripButtonStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonStart.Image = ResourceMain.IconPlay;
            this.ToolStripButtonStart.Name = "ToolStripButtonStart";
            this.ToolStripButtonStart.Click += new System.EventHandler(this.OnMenuOperationStartStop);
            // 
            // ToolStripButtonStop
            // 
            resources.ApplyResources(this.ToolStripButtonStop, "ToolStripButtonStop");
            this.ToolStripButtonStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonStop.Image = ResourceMain.IconStop;
            this.ToolStripButtonStop.Name = "ToolStripButtonStop";
            this.ToolStripButtonStop.Click += new System.EventHandler(this.OnMenuOperationStartStop);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // ToolStripLabelTarget
            // 
            resources.ApplyResources(this.ToolStripLabelTarget, "ToolStripLabelTarget");
            this.ToolStripLabelTarget.Name = "ToolStripLabelTarget";
            // 
            // ToolStripComboBoxTarget
            // 
            resources.ApplyResources(this.ToolStripComboBoxTarget, "ToolStripComboBoxTarget");
            this.ToolStripComboBoxTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ToolStripComboBoxTarget.DropDownWidth = 50;
            this.ToolStripComboBoxTarget.Items.AddRange(new object[] {
            resources.GetString("ToolStripComboBoxTarget.Items"),
            resources.GetString("ToolStripComboBoxTarget.Items1")});
            this.ToolStripComboBoxTarget.Name = "ToolStripComboBoxTarget";
            this.ToolStripComboBoxTarget.SelectedIndexChanged += new System.EventHandler(this.OnToolStripComboBoxTargetChanged);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // ToolStripButtonTargetInfo
            // 
            resources.ApplyResources(this.ToolStripButtonTargetInfo, "ToolStripButtonTargetInfo");
            this.ToolStripButtonTargetInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonTargetInfo.Image = ResourceMain.IconTarget;
            this.ToolStripButtonTargetInfo.Name = "ToolStripButtonTargetInfo";
            this.ToolStripButtonTargetInfo.Click += new System.EventHandler(this.OnToolStripMenuItemTargetInfo);
            // 
            // ToolStripStatus
            // 
            resources.ApplyResources(this.ToolStripStatus, "ToolStripStatus");
            this.ToolStripStatus.BackColor = System.Drawing.SystemColors.Control;
            this.ToolStripStatus.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStripStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripProgressBarBuffer});
            this.ToolStripStatus.Name = "ToolStripStatus";
            // 
            // ToolStripProgressBarBuffer
            // 
            resources.ApplyResources(this.ToolStripProgressBarBuffer, "ToolStripProgressBarBuffer");
            this.ToolStripProgressBarBuffer.Margin = new System.Windows.Forms.Padding(1, 2, 5, 1);
            this.ToolStripProgressBarBuffer.Maximum = 512;
            this.ToolStripProgressBarBuffer.Name = "ToolStripProgressBarBuffer";
            // 
            // FormMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.ToolStripStatus);
            this.Controls.Add(this.ToolStripShortcuts);
            this.Controls.Add(this.StatusStripMain);
            this.Controls.Add(this.MenuStripMain);
            this.Controls.Add(this.TabControlMain);
            this.MainMenuStrip = this.MenuStripMain;
            this.Name = "FormMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.Shown += new System.EventHandler(this.OnFormShown);
            this.TabControlMain.ResumeLayout(false);
            this.TabPageOscilloscope.ResumeLayout(false);
            this.PanelOscilloscopeOperation.ResumeLayout(false);
            this.GroupBoxTriggerChannel.ResumeLayout(false);
            this.GroupBoxTriggerLevel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTriggerLevel)).EndInit();
            this.GroupBoxOffset.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownOffset)).EndInit();
            this.GroupBoxVoltsDiv.ResumeLayout(false);
            this.GroupBoxSecDiv.ResumeLayout(false);
            this.GroupBoxInput.ResumeLayout(false);
            this.TabPageSignalGenerator.ResumeLayout(false);
            this.PanelSignalGeneratorOperation.ResumeLayout(false);
            this.GroupBoxPhase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownPhase)).EndInit();
            this.GroupBoxOutputOffset.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownOutputOffset)).EndInit();
            this.GroupBoxDutyCycle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownDutyCycle)).EndInit();
            this.GroupBoxAmplitude.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownAmplitude)).EndInit();
            this.GroupBoxFrequency.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownFrequency)).EndInit();
            this.GroupBoxType.ResumeLayout(false);
            this.GroupBoxOutput.ResumeLayout(false);
            this.StatusStripMain.ResumeLayout(false);
            this.StatusStripMain.PerformLayout();
            this.MenuStripMain.ResumeLayout(false);
            this.MenuStripMain.PerformLayout();
            this.ToolStripShortcuts.ResumeLayout(false);
            this.ToolStripShortcuts.PerformLayout();
            this.ToolStripStatus.ResumeLayout(false);
            this.ToolStripStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TabControl TabControlMain;
        private System.Windows.Forms.TabPage TabPageOscilloscope;
        private System.Windows.Forms.TabPage TabPageSignalGenerator;
        private System.Windows.Forms.Panel PanelOscilloscope;
        private System.Windows.Forms.Panel PanelOscilloscopeOperation;
        private System.Windows.Forms.GroupBox GroupBoxInput;
        private System.Windows.Forms.GroupBox GroupBoxSecDiv;
        private System.Windows.Forms.DomainUpDown DomainUpDownSecDiv;
        private System.Windows.Forms.GroupBox GroupBoxTriggerLevel;
        private System.Windows.Forms.NumericUpDown NumericUpDownTriggerLevel;
        private System.Windows.Forms.GroupBox GroupBoxOffset;
        private System.Windows.Forms.NumericUpDown NumericUpDownOffset;
        private System.Windows.Forms.GroupBox GroupBoxVoltsDiv;
        private System.Windows.Forms.DomainUpDown DomainUpDownVoltsDiv;
        private System.Windows.Forms.Panel PanelSignalGeneratorOperation;
        private System.Windows.Forms.Panel PanelSignalGenerator;
        private System.Windows.Forms.GroupBox GroupBoxOutput;
        private System.Windows.Forms.GroupBox GroupBoxType;
        private System.Windows.Forms.ComboBox ComboBoxType;
        private System.Windows.Forms.GroupBox GroupBoxFrequency;
        private System.Windows.Forms.GroupBox GroupBoxDutyCycle;
        private System.Windows.Forms.GroupBox GroupBoxAmplitude;
        private System.Windows.Forms.NumericUpDown NumericUpDownDutyCycle;
        private System.Windows.Forms.NumericUpDown NumericUpDownAmplitude;
        private System.Windows.Forms.NumericUpDown NumericUpDownFrequency;
        private System.Windows.Forms.Timer TimerOscilloscope;
        private System.Windows.Forms.StatusStrip StatusStripMain;
        private System.Windows.Forms.ToolStripStatusLabel ToolStripStatusLabelAcquisition;
        private System.Windows.Forms.DomainUpDown DomainUpDownFreqMult;
        private System.Windows.Forms.ToolStripStatusLabel ToolStripStatusLabelGenerator;
        private System.Windows.Forms.CheckedListBox CheckedListBoxInputChannel;
        private System.Windows.Forms.CheckedListBox CheckedListBoxOutputChannel;
        private System.Windows.Forms.GroupBox GroupBoxTriggerChannel;
        private System.Windows.Forms.ComboBox ComboBoxTriggerChannel;
        private System.Windows.Forms.GroupBox GroupBoxPhase;
        private System.Windows.Forms.NumericUpDown NumericUpDownPhase;
        private System.Windows.Forms.GroupBox GroupBoxOutputOffset;
        private System.Windows.Forms.NumericUpDown NumericUpDownOutputOffset;
        private System.Windows.Forms.MenuStrip MenuStripMain;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFile;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFileExit;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemConnection;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemConnectionConnect;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemConnectionDisconnect;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOperation;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOperationStart;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOperationStop;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSettings;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSettingsIP;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHelp;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHelpTargetInfo;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHelpAbout;
        private System.Windows.Forms.ToolStrip ToolStripShortcuts;
        private System.Windows.Forms.ToolStripButton ToolStripButtonConnect;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSettingsPreferences;
        private System.Windows.Forms.ToolStripButton ToolStripButtonIPConfiguration;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ToolStripButtonStart;
        private System.Windows.Forms.ToolStripButton ToolStripButtonDisconnect;
        private System.Windows.Forms.ToolStripButton ToolStripButtonStop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton ToolStripButtonTargetInfo;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSettingsTarget;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSettingsTargetV11;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSettingsTargetV20;
        private System.Windows.Forms.ToolStripLabel ToolStripLabelTarget;
        private System.Windows.Forms.ToolStripComboBox ToolStripComboBoxTarget;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStrip ToolStripStatus;
        private System.Windows.Forms.ToolStripProgressBar ToolStripProgressBarBuffer;
    }
}
