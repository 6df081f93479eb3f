/*
 * Runs the main window of a two-tab instrument front end: one tab drives an Oscilloscope that
 * draws captured channels, the other a SignalGenerator whose output channels are previewed on a
 * panel. Every user setting is held in ShadowMemory, which serves as the single source of truth;
 * the change handlers write it, persist it to the current user's registry key at once, and then
 * push it into the Oscilloscope or SignalGenerator through UpdateOscilloscopeProperties or
 * UpdateSignalGenerator. Connection state and the two running flags gate the toolbar and menu
 * through UpdateControlsStatus and UpdateStatusBar. OnFormLoad must create both engines before
 * LoadRegistryData, because setting control values there fires the handlers that use them. A
 * running engine picks up a changed setting by being stopped and started again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Oscilloscope
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Board generations selectable in the target combo box and menu; each value equals the
        /// combo box index and is stored in the matching menu item's Tag, so index 0 means board
        /// 1.1 and index 1 means board 2.0.
        /// </summary>
        private enum MercurioVersion
        {
           V11  = 0,
           V20  = 1,
        }
        
        /// <summary>
        /// Set after the first connection-lost alert and cleared on each successful connect, so a
        /// single connection shows at most one alert.
        /// </summary>
        private bool ErrorOnThisConnection;
        /// <summary>
        /// One Connection instance is shared by both engines and by the IP settings dialog, so
        /// connecting or disconnecting here affects them all.
        /// </summary>
        private Connection Connection = new Connection();
        private Oscilloscope Oscilloscope;
        private SignalGenerator SignalGenerator;
        /// <summary>
        /// Running flags are set only after a successful start and cleared on stop or disconnect;
        /// UpdateControlsStatus and UpdateStatusBar read them to choose button states and messages.
        /// </summary>
        private bool OscilloscopeRunning;
        private bool SignalGeneratorRunning;
        private bool Connected;
        /// <summary>
        /// Target address handed to Connection before each connect; it is loaded from and saved to
        /// the registry value ClientAddress.
        /// </summary>
        private string Address;
        /// <summary>
        /// Cleared while the IP settings dialog is open so that OnDisconnect stays silent during a
        /// deliberate reconnect.
        /// </summary>
        private bool EnableConnectionAlert = true;
        /// <summary>
        /// Each map's string keys are the items shown in its control, the values stored in
        /// ShadowMemory and the registry, and the lookup into the numeric value, so a key that is
        /// not in the map cannot be used.
        /// </summary>
        private Dictionary<string, double> SecByDivMap = new Dictionary<string, double>();
        private Dictionary<string, double> VoltsByDivMap = new Dictionary<string, double>(); 
        /// <summary>
        /// Filled so that the ComboBoxType item index matches the SignalType value; code elsewhere
        /// casts that index straight to SignalType or to a byte.
        /// </summary>
        private Dictionary<SignalType, string> SignalTypeMap = new Dictionary<SignalType, string>();
        private Dictionary<string, double> FreqMultMap = new Dictionary<string, double>();
        private ShadowMemory ShadowMemory = new ShadowMemory();
        /// <summary>
        /// Cached registry handle, created on first use by GetUserDHWKey and never reassigned
        /// afterwards.
        /// </summary>
        private RegistryKey UserDHWKey;

        #region Constructor -----

        public FormMain()
        {
            InitializeComponent();
        }

        #endregion


        #region Form Events -----

        /// <summary>
        /// The order matters here: the engines and the callbacks are set up before
        /// LoadRegistryData, whose control assignments fire handlers that call into Oscilloscope,
        /// and the engines' Target is replaced later by UpdateOscilloscopeProperties.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            ToolStripStatusLabelAcquisition.Text = ResourceMain.Oscilloscope + ": " + ResourceMain.Ready;
            // Builds the channel lists from the default target, because the stored target has not
            // yet been read; UpdateControlsStatus rebuilds them if the stored board has a
            // different channel count.
            PopulateChannelControls();
                      
            Oscilloscope = new Oscilloscope(PanelOscilloscope.Width,
                                            PanelOscilloscope.Height, Connection, 
                                            ShadowMemory.Target);
            // Records the initial division counts so that OnPanelOscilloscopeSizeChanged redraws
            // only when a resize changes them.
            ShadowMemory.OscilloscopeNumTimeDivisions = Oscilloscope.NumTimeDivisions;
            ShadowMemory.OscilloscopeNumVoltsDivisions = Oscilloscope.NumVoltsDivisions;

            SignalGenerator = new SignalGenerator(PanelSignalGenerator.Width,
                                                  PanelSignalGenerator.Height, Connection);

            Connection.CallbackForm = this;
            Oscilloscope.CallbackForm = this;
            // Both the link and the oscilloscope report a lost connection through the same
            // OnDisconnect handler.
            Connection.OnDisconnect = new Connection.DelegateDisconnect(OnDisconnect);
            Oscilloscope.OnDisconnect = new Oscilloscope.DelegateDisconnect(OnDisconnect);

            LoadControlsData();
            LoadRegistryData();
            UpdateControlsStatus();                  
            UpdateStatusBar();
            
            if (CheckedListBoxOutputChannel.SelectedIndex == -1)
            {
                EnableDisableOscilloscopeControls(false);
            }
            if (CheckedListBoxInputChannel.SelectedIndex == -1)
            {
                EnableDisableSignalGeneratorControls(false);
            }
        }

        /// <summary>
        /// Pushes the loaded settings into the oscilloscope before Init, then paints its first
        /// frame straight onto the panel once the form is visible, and finally renders the
        /// generator preview.
        /// </summary>
        private void OnFormShown(object sender, EventArgs e)
        {
            UpdateOscilloscopeProperties();
            Oscilloscope.Init();

            Graphics graphics = PanelOscilloscope.CreateGraphics();
            graphics.DrawImage(Oscilloscope.DisplayBuffer, 0, 0,
                               PanelOscilloscope.Width, PanelOscilloscope.Height);
            graphics.Dispose();

            UpdateSignalGenerator();
        }

        /// <summary>
        /// Applies the change to ShadowMemory before validating, because
        /// OscilloscopeUserConfigurationCheck reads InputChannelList to decide whether the trigger
        /// channel is still enabled.
        /// </summary>
        private void OnCheckedListBoxInputChannelItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }
            ShadowMemory.InputChannelList[e.Index] = e.NewValue == CheckState.Checked;
            // While running, an uncheck that leaves the trigger on a disabled channel is undone by
            // forcing NewValue back to Checked, and the registry write and the restart are
            // skipped.
            if (OscilloscopeRunning && !OscilloscopeUserConfigurationCheck())
            {
                ShadowMemory.InputChannelList[e.Index] = true;
                e.NewValue = CheckState.Checked;
                return;
            }

            RegistryKey baseKey = GetUserDHWKey();
            // Stored as an integer 1 or 0; LoadRegistryData treats any non-zero value as checked.
            baseKey.SetValue("InputChannel" + e.Index, (ShadowMemory.InputChannelList[e.Index]) ? 1 : 0);
            
            UpdateOscilloscopeProperties();
            OnOscilloscopeControlsClick(null, null);
            // Calling the toggle twice stops and then restarts the acquisition, so the
            // oscilloscope starts again with the new channel set; the same pattern is used
            // throughout this form.
            if (OscilloscopeRunning)
            {
                OnOscilloscopeStartStop(null, null);
                OnOscilloscopeStartStop(null, null);
            }
        }

        /// <summary>
        /// Loads the selected channel's volts-per-division and offset into the shared controls.
        /// Their change handlers then fire and write the same values back to ShadowMemory and the
        /// registry, so this selection must be made before those controls are edited.
        /// </summary>
        private void OnCheckedListBoxInputChannelSelectedIndexChanged(object sender,
                                                                      EventArgs e)
        {
            int selected = CheckedListBoxInputChannel.SelectedIndex;
            // With no channel selected the per-channel controls are disabled, because they have no
            // channel to write to.
            if (selected == -1)
            {
                EnableDisableOscilloscopeControls(false);
                return;
            }
            EnableDisableOscilloscopeControls(true);

            DomainUpDownVoltsDiv.SelectedItem = ShadowMemory.InputVoltsByDivKeyList[selected];
            NumericUpDownOffset.Value = (decimal) ShadowMemory.InputOffsetList[selected];
            OnOscilloscopeControlsClick(null, null);
        }

        /// <summary>
        /// Seconds-per-division is a single setting for all channels, so unlike volts per division
        /// it needs no selected channel.
        /// </summary>
        private void OnSecByDivItemChanged(object sender, EventArgs e)
        {
            ShadowMemory.InputSecByDivKey = Convert.ToString(DomainUpDownSecDiv.SelectedItem);

            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("SecondsByDivision", Convert.ToString(DomainUpDownSecDiv.SelectedItem));

            OnOscilloscopeControlsClick(null, null);
            if (OscilloscopeRunning)
            {
                OnOscilloscopeStartStop(null, null);
                OnOscilloscopeStartStop(null, null);
            }
        }

        /// <summary>
        /// Raises the selected input channel's trace and redraws right away through the tick
        /// handler, without waiting for the timer.
        /// </summary>
        private void OnOscilloscopeControlsClick(object sender, EventArgs e)
        {
            Oscilloscope.PushChannelToTop(CheckedListBoxInputChannel.SelectedIndex);
            OnTickOscilloscope(null, null);
        }

        /// <summary>
        /// Pushes the fixed index 4 to the top instead of an input channel, then redraws in the
        /// same way.
        /// </summary>
        private void OnTriggerClick(object sender, EventArgs e)
        {
            Oscilloscope.PushChannelToTop(4);
            OnTickOscilloscope(null, null);
        }

        /// <summary>
        /// Volts per division is stored per channel under the key of the channel selected in the
        /// input list.
        /// </summary>
        private void OnVoltsByDivItemChanged(object sender, EventArgs e)
        {
            int selected = CheckedListBoxInputChannel.SelectedIndex;
            if (selected == -1)
            {
                return;
            }

            string key = Convert.ToString(DomainUpDownVoltsDiv.SelectedItem);
            ShadowMemory.InputVoltsByDivKeyList[selected] = key;

            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("VoltsByDivision" + selected, key);

            // The offset step is a tenth of a division: for "500 mV" the map gives 0.5, so each
            // spinner click moves the offset by 0.05 V.
            NumericUpDownOffset.Increment = 
                                    Convert.ToDecimal(VoltsByDivMap[key] / 10);
            // The trigger level step follows this channel's scale only when the channel is also
            // the trigger source.
            if (selected == ShadowMemory.InputTriggerChannel)
            {
                NumericUpDownTriggerLevel.Increment = 
                                            Convert.ToDecimal(VoltsByDivMap[key] / 10);
            }
            UpdateOscilloscopeProperties();
            OnOscilloscopeControlsClick(null, null);
        }

        /// <summary>
        /// The offset is read directly into the oscilloscope settings without a restart;
        /// DrawOscilloscope forces the next update to redraw.
        /// </summary>
        private void OnOffsetChanged(object sender, EventArgs e)
        {
            int selected = CheckedListBoxInputChannel.SelectedIndex;
            if (selected == -1)
            {
                return;
            }
            ShadowMemory.InputOffsetList[selected] = (double) NumericUpDownOffset.Value;

            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("Offset" + selected, Convert.ToDouble(NumericUpDownOffset.Value));

            Oscilloscope.DrawOscilloscope = true;
            UpdateOscilloscopeProperties();
            OnOscilloscopeControlsClick(null, null);  
        }

        /// <summary>
        /// Applies to the single trigger; a running acquisition is restarted so that the new level
        /// takes effect.
        /// </summary>
        private void OnTriggerLevelChanged(object sender, EventArgs e)
        {
            ShadowMemory.InputTriggerLevel = (double) NumericUpDownTriggerLevel.Value;
            
            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("TriggerLevel", Convert.ToDouble(NumericUpDownTriggerLevel.Value));

            Oscilloscope.DrawOscilloscope = true;
            UpdateOscilloscopeProperties();
            OnTriggerClick(null, null);
            if (OscilloscopeRunning)
            {
                OnOscilloscopeStartStop(null, null);
                OnOscilloscopeStartStop(null, null);
            }
        }

        /// <summary>
        /// SelectionChangeCommitted fires only for user choices, so the programmatic SelectedIndex
        /// assignments in this form do not trigger this handler.
        /// </summary>
        private void OnComboBoxTriggerChannelSelectionChangeCommitted(object sender,
                                                                      EventArgs e)
        {
            // While running, a choice of a trigger channel whose input is off is refused and the
            // combo box is set back to the stored channel.
            if (OscilloscopeRunning && !OscilloscopeUserConfigurationCheck())
            {
                ComboBoxTriggerChannel.SelectedIndex = ShadowMemory.InputTriggerChannel;
                return;
            }
            ShadowMemory.InputTriggerChannel = ComboBoxTriggerChannel.SelectedIndex;

            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("TriggerChannel", ComboBoxTriggerChannel.SelectedIndex);

            Oscilloscope.DrawOscilloscope = true;
            UpdateOscilloscopeProperties();
            OnTriggerClick(null, null);
            if (OscilloscopeRunning)
            {
                OnOscilloscopeStartStop(null, null);
                OnOscilloscopeStartStop(null, null);
            }
        }

        /// <summary>
        /// Loads every per-channel generator setting into the shared controls; each assignment
        /// fires its change handler, which writes back the same value.
        /// </summary>
        private void OnCheckedListBoxOutputChannelSelectedIndexChanged(object sender,
                                                                       EventArgs e)
        {
            int selected = CheckedListBoxOutputChannel.SelectedIndex;
            if (selected == -1)
            {
                EnableDisableSignalGeneratorControls(false);
                return;
            }
            EnableDisableSignalGeneratorControls(true);

            // ComboBoxType's index equals the stored signal type number, matching the order in
            // which LoadControlsData filled the combo box.
            ComboBoxType.SelectedIndex = ShadowMemory.OutputSignalTypeList[selected];
            NumericUpDownFrequency.Value = Convert.ToDecimal(
                                                     ShadowMemory.OutputFrequencyList[selected]);
            DomainUpDownFreqMult.SelectedItem = 
                                   ShadowMemory.OutputFrequencyMultiplierKeyList[selected];
            NumericUpDownAmplitude.Value = Convert.ToDecimal(
                                                    ShadowMemory.OutputAmplitudeList[selected]);
            NumericUpDownOutputOffset.Value = Convert.ToDecimal(
                                                     ShadowMemory.OutputOffsetList[selected]);
            NumericUpDownPhase.Value = Convert.ToDecimal(
                                                   ShadowMemory.OutputPhaseList[selected]);
            NumericUpDownDutyCycle.Value = Convert.ToDecimal(
                                                 ShadowMemory.OutputDutyCycleList[selected]);
            EnableDisableDutyCycleControl(selected);
        }

        /// <summary>
        /// Unlike the input list there is no validation; the new state is stored, persisted, and
        /// applied by a restart when running or by a preview redraw otherwise.
        /// </summary>
        private void OnCheckedListBoxOutputChannelItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }
            ShadowMemory.OutputChannelList[e.Index] = e.NewValue == CheckState.Checked;

            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("OutputChannel" + e.Index, (ShadowMemory.OutputChannelList[e.Index]) ? 1 : 0);

            if (SignalGeneratorRunning)
            {
                OnSignalGeneratorStartStop(null, null);
                OnSignalGeneratorStartStop(null, null);
                return;
            }              
            UpdateSignalGenerator();
        }

        /// <summary>
        /// The stored integer is the combo box index, which EnableDisableDutyCycleControl and
        /// UpdateSignalGenerator treat as a SignalType value.
        /// </summary>
        private void OnSignalTypeChanged(object sender, EventArgs e)
        {
            int selected = CheckedListBoxOutputChannel.SelectedIndex;
            if (selected == -1)
            {
                return;
            }
            ShadowMemory.OutputSignalTypeList[selected] = ComboBoxType.SelectedIndex;

            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("SignalType" + selected, ComboBoxType.SelectedIndex);

            // Duty cycle applies only to square and triangular waves, so the control's enabled
            // state is refreshed before the signal is redrawn.
            EnableDisableDutyCycleControl(selected);
            if (SignalGeneratorRunning)
            {
                OnSignalGeneratorStartStop(null, null);
                OnSignalGeneratorStartStop(null, null);
                return;
            }               
            UpdateSignalGenerator();
        }

        /// <summary>
        /// Holds the mantissa only; UpdateSignalGenerator multiplies it by the unit selected in
        /// DomainUpDownFreqMult.
        /// </summary>
        private void OnFrequencyChanged(object sender, EventArgs e)
        {
            int selected = CheckedListBoxOutputChannel.SelectedIndex;
            if (selected == -1)
            {
                return;
            }
            ShadowMemory.OutputFrequencyList[selected] = (double) NumericUpDownFrequency.Value;

            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("Frequency" + selected, NumericUpDownFrequency.Value);

            if (SignalGeneratorRunning)
            {
                OnSignalGeneratorStartStop(null, null);
                OnSignalGeneratorStartStop(null, null);
                return;
            }
            UpdateSignalGenerator();

        }

        /// <summary>
        /// Stores the unit key for the selected channel; the key must exist in FreqMultMap because
        /// UpdateSignalGenerator looks it up without checking.
        /// </summary>
        private void OnFrequencyMultiplierChanged(object sender, EventArgs e)
        {
            int selected = CheckedListBoxOutputChannel.SelectedIndex;
            if (selected == -1)
            {
                return;
            }
            string key = (string) (DomainUpDownFreqMult.SelectedItem);
            // Since we now use the Enable/Disable... method, this is necessary.
            if (string.IsNullOrEmpty(key))
            {
                key = "Hz";
            }
            ShadowMemory.OutputFrequencyMultiplierKeyList[selected] = key;

            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("FrequencyMultiplier" + selected, key);

            if (SignalGeneratorRunning)
            {
                OnSignalGeneratorStartStop(null, null);
                OnSignalGeneratorStartStop(null, null);
                return;
            }
            UpdateSignalGenerator();
        }

        /// <summary>
        /// Amplitude is limited by its spinner to 0 through 10 and is passed through to the
        /// generator unchanged.
        /// </summary>
        private void OnAmplitudeChanged(object sender, EventArgs e)
        {
            int selected = CheckedListBoxOutputChannel.SelectedIndex;
            if (selected == -1)
            {
                return;
            }
            ShadowMemory.OutputAmplitudeList[selected] = (double) NumericUpDownAmplitude.Value;
            
            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("Amplitude" + selected, NumericUpDownAmplitude.Value);

            if (SignalGeneratorRunning)
            {
                OnSignalGeneratorStartStop(null, null);
                OnSignalGeneratorStartStop(null, null);
                return;
            }
            UpdateSignalGenerator();
        }

        /// <summary>
        /// Output offset is stored per channel and reaches SignalGenerator.OffsetList unchanged on
        /// the next update.
        /// </summary>
        private void OnNumericUpDownOutputOffsetChanged(object sender, EventArgs e)
        {
            int selected = CheckedListBoxOutputChannel.SelectedIndex;
            if (selected == -1)
            {
                return;
            }
            ShadowMemory.OutputOffsetList[selected] = (double) NumericUpDownOutputOffset.Value;
            
            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("OutputOffset" + selected, NumericUpDownOutputOffset.Value);

            if (SignalGeneratorRunning)
            {
                OnSignalGeneratorStartStop(null, null);
                OnSignalGeneratorStartStop(null, null);
                return;
            }
            UpdateSignalGenerator();
        }

        /// <summary>
        /// Phase is limited by its spinner to -360 through 360 and is passed through unchanged.
        /// </summary>
        private void OnNumericUpDownPhaseChanged(object sender, EventArgs e)
        {
            int selected = CheckedListBoxOutputChannel.SelectedIndex;
            if (selected == -1)
            {
                return;
            }
            ShadowMemory.OutputPhaseList[selected] = (double) NumericUpDownPhase.Value;
            
            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("Phase" + selected, NumericUpDownPhase.Value);

            if (SignalGeneratorRunning)
            {
                OnSignalGeneratorStartStop(null, null);
                OnSignalGeneratorStartStop(null, null);
                return;
            }
            UpdateSignalGenerator();
        }

        /// <summary>
        /// Kept as a percentage in ShadowMemory and the registry; UpdateSignalGenerator divides it
        /// by 100.
        /// </summary>
        private void OnDutyCycleChanged(object sender, EventArgs e)
        {
            int selected = CheckedListBoxOutputChannel.SelectedIndex;
            if (selected == -1)
            {
                return;
            }
            ShadowMemory.OutputDutyCycleList[selected] = (double) NumericUpDownDutyCycle.Value;
            
            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("DutyCycle" + selected, NumericUpDownDutyCycle.Value);

            if (SignalGeneratorRunning)
            {
                OnSignalGeneratorStartStop(null, null);
                OnSignalGeneratorStartStop(null, null);
                return;
            }
            UpdateSignalGenerator();
        }

        /// <summary>
        /// Toggles acquisition. Starting requires a valid trigger configuration, pushes the current
        /// settings, starts the engine and the refresh timer, and sizes the buffer bar to the
        /// engine's buffer; stopping halts both.
        /// </summary>
        private void OnOscilloscopeStartStop(object sender, EventArgs e)
        {
            if (!OscilloscopeRunning)
            {
                if (!OscilloscopeUserConfigurationCheck())
                {
                    return;
                }
                UpdateOscilloscopeProperties();
                Oscilloscope.Start();
                
                TimerOscilloscope.Enabled = true;
                // The progress bar maximum is taken from the engine when it starts, replacing the
                // value set in the designer.
                ToolStripProgressBarBuffer.Maximum = Oscilloscope.GetBufferSize();  
                ToolStripProgressBarBuffer.Minimum = 0;
                OscilloscopeRunning = true;
            }
            else
            {
                Oscilloscope.Stop();

                TimerOscilloscope.Enabled = false;
                OscilloscopeRunning = false;
            }
            UpdateControlsStatus();
            UpdateStatusBar();
        }

        private void OnSignalGeneratorStartStop(object sender, EventArgs e)
        {
            // At least one output channel must be enabled to start. Stopping is always allowed.
            if (!SignalGeneratorRunning && ShadowMemory.OutputChannelList.Where(x => x).Count() == 0)
            {
                MessageBox.Show(ResourceMain.MissingChannel,
                                    ResourceMain.MissingChannelCaption, MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
                return;
            }
            // Runs before both start and stop, so the generator always holds the current
            // ShadowMemory settings.
            UpdateSignalGenerator();
            if (!SignalGeneratorRunning)
            {
                // If Start fails, the running flag and the toolbar are left unchanged, so the user
                // can simply try again.
                if(!SignalGenerator.Start())
                {
                    return;
                }                
                SignalGeneratorRunning = true;
            }
            else
            {
                SignalGenerator.Stop();              
                SignalGeneratorRunning = false;
            }
            UpdateControlsStatus();
            UpdateStatusBar();
        }

        /// <summary>
        /// Repaints from the engine's off-screen buffer, scaled to the panel size; the tick handler
        /// draws the same buffer directly between paints.
        /// </summary>
        private void OnPanelOscilloscopePaint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(Oscilloscope.DisplayBuffer, 0, 0,
                               PanelOscilloscope.Width, PanelOscilloscope.Height);
        }

        private void OnPanelSignalGeneratorPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(SignalGenerator.DisplayBuffer, 0, 0,
                               PanelSignalGenerator.Width, PanelSignalGenerator.Height);

        }

        /// <summary>
        /// Called by the timer and also directly with null arguments after any setting change, so
        /// every control edit gives an immediate redraw.
        /// </summary>
        private void OnTickOscilloscope(object sender, EventArgs e)
        {
            Oscilloscope.Update();

            // A usage of -1 hides the buffer bar; any other value is written only when it differs
            // from the bar's current value.
            int usage = Oscilloscope.GetBufferUsage();
            if ((usage != -1) && (usage != ToolStripProgressBarBuffer.Value))
            {
                ToolStripProgressBarBuffer.Value = usage;
            }
            ToolStripProgressBarBuffer.Visible = usage != -1;
            
            Graphics graphics = PanelOscilloscope.CreateGraphics();
            graphics.DrawImage(Oscilloscope.DisplayBuffer, 0, 0, 
                               PanelOscilloscope.Width, PanelOscilloscope.Height);
            graphics.Dispose();
        }

        /// <summary>
        /// Opens the IP dialog with alerts suppressed. If the board's address changed, the form
        /// disconnects and waits until the dialog's stopwatch reaches 5000 ms. On OK it saves a new
        /// address and, if the form had been connected, reconnects to that address.
        /// </summary>
        private void OnButtonSettingsIP(object sender, EventArgs e)
        {
            bool wasConnected = Connected;

            FormIPSettings formIP = new FormIPSettings();
            formIP.Address = Address;
            formIP.Connection = Connection;
            formIP.Connected = Connected;
            Connection.TargetVersion = ShadowMemory.Target;

            EnableConnectionAlert = false;
            formIP.ShowDialog();
            if (formIP.BoardIpChanged)
            {
                OnDisconnect();

                // Blocks the UI thread in 100 ms sleeps until 5 × 1000 ms have passed on the
                // dialog's stopwatch.
                while (formIP.StopWatch.Elapsed.TotalMilliseconds < (1000 * 5))
                {
                    System.Threading.Thread.Sleep(100);
                }
                // A loss that the old link reported before it was closed is handled now, while
                // disconnected, and not against the new connection below.
                Application.DoEvents();
            }
            
            if (formIP.DialogResult == DialogResult.OK)
            {
                if (Address != formIP.Address)
                {
                    Address = formIP.Address;

                    RegistryKey baseKey = GetUserDHWKey();
                    baseKey.SetValue("ClientAddress", Address);
                }
                // A connection that is still open is closed first, so the following toggle opens a
                // new connection to the new address.
                if (wasConnected)
                {
                    if (Connected)
                    {
                        OnButtonConnectDisconnect(null, null);
                    }

                    // The buttons are set to their connected state and the form is repainted
                    // before the blocking connect, so the user sees "connecting" feedback.
                    ToolStripMenuItemConnectionConnect.Enabled = false;
                    ToolStripButtonConnect.Enabled = false;
                    ToolStripMenuItemConnectionDisconnect.Enabled = true;
                    ToolStripButtonDisconnect.Enabled = true;

                    ToolStripStatusLabelAcquisition.Text = ResourceMain.Connecting;
                    Refresh();
                    OnButtonConnectDisconnect(null, null);
                }
            }
            EnableConnectionAlert = true;
        }

        /// <summary>
        /// Closing is cancelled if the user declines to stop a running engine in
        /// StopServicesRunning.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (!StopServicesRunning())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// One handler for both connect and disconnect controls; its action depends only on
        /// Connected, not on which control sent the event.
        /// </summary>
        private void OnButtonConnectDisconnect(object sender, EventArgs e)
        {
            if (!Connected)
            {
                // The buttons are flipped and the form is refreshed before Connect so the status
                // text is visible while it runs; on failure the two updates restore them from the
                // unchanged state.
                ToolStripStatusLabelAcquisition.Text = ResourceMain.Connecting;
                ToolStripMenuItemConnectionConnect.Enabled = false;
                ToolStripButtonConnect.Enabled = false;
                ToolStripMenuItemConnectionDisconnect.Enabled = true;
                ToolStripButtonDisconnect.Enabled = true;
                Refresh();

                Connection.Address = Address;        
                Connection.TargetVersion = ShadowMemory.Target;
                if (!Connection.Connect())
                {
                    UpdateStatusBar();
                    UpdateControlsStatus();
                    return;
                }
                // The target version that Connection holds after a successful connect replaces the
                // shadow target, so the rest of the form uses the values Connect leaves there.
                ShadowMemory.Target = Connection.TargetVersion;
                Connected = true;
                ErrorOnThisConnection = false;
            }
            else
            {
                // Disconnecting goes through StopServicesRunning, which may ask for confirmation
                // and can abort the disconnect.
                if (!StopServicesRunning())
                {
                    return;
                }
            }
            UpdateControlsStatus();
            UpdateStatusBar();
        }

        private void OnButtonMenuHelpAbout(object sender, EventArgs e)
        {
            FormAbout formAbout = new FormAbout();
            formAbout.Show();
        }

        private void OnButtonMenuFileExit(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Shared Start and Stop controls act on the engine of the visible tab: index 0 is the
        /// oscilloscope and index 1 the signal generator.
        /// </summary>
        private void OnMenuOperationStartStop(object sender, EventArgs e)
        {
            switch (TabControlMain.SelectedIndex)
            {
                case 0: OnOscilloscopeStartStop(sender, e);
                        break;
                case 1: OnSignalGeneratorStartStop(sender, e);
                        break;
            }
        }

        private void OnTabControlMainChangeSelected(object sender, EventArgs e)
        {
            UpdateControlsStatus();
        }

        /// <summary>
        /// Synchronizes the two target menu items with the combo box, updates the shadow target to
        /// board 1.1 or 2.0, persists it, and rebuilds the channel controls through
        /// UpdateControlsStatus.
        /// </summary>
        private void OnToolStripComboBoxTargetChanged(object sender, EventArgs e)
        {
            // The menu Click handlers are detached while the items are changed here and attached
            // again afterwards.
            ToolStripMenuItemSettingsTargetV11.Click -= OnToolStripMenuItemTargetChanged;
            ToolStripMenuItemSettingsTargetV20.Click -= OnToolStripMenuItemTargetChanged;

            switch ((MercurioVersion) ToolStripComboBoxTarget.SelectedIndex)
            {
                case MercurioVersion.V11:
                    ToolStripMenuItemSettingsTargetV11.Checked = true;
                    ToolStripMenuItemSettingsTargetV20.Checked = false;
                    // The checked item has CheckOnClick turned off, so clicking it again cannot
                    // uncheck it and leave no target selected.
                    ToolStripMenuItemSettingsTargetV11.CheckOnClick = false;
                    ToolStripMenuItemSettingsTargetV20.CheckOnClick = true;
                    ShadowMemory.Target.BoardMajor = 1;
                    ShadowMemory.Target.BoardMinor = 1;
                    break;
                case MercurioVersion.V20:
                    ToolStripMenuItemSettingsTargetV11.Checked = false;
                    ToolStripMenuItemSettingsTargetV20.Checked = true;
                    ToolStripMenuItemSettingsTargetV11.CheckOnClick = true;
                    ToolStripMenuItemSettingsTargetV20.CheckOnClick = false;
                    ShadowMemory.Target.BoardMajor = 2;
                    ShadowMemory.Target.BoardMinor = 0;
                    break;
            }
            ToolStripMenuItemSettingsTargetV11.Click += OnToolStripMenuItemTargetChanged;
            ToolStripMenuItemSettingsTargetV20.Click += OnToolStripMenuItemTargetChanged;

            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("TargetMajor", ShadowMemory.Target.BoardMajor);
            baseKey.SetValue("TargetMinor", ShadowMemory.Target.BoardMinor);

            // UpdateControlsStatus may clamp InputTriggerChannel to the new board's channel count,
            // so the trigger channel is saved after it to persist the clamped value.
            UpdateControlsStatus();
            baseKey.SetValue("TriggerChannel", ShadowMemory.InputTriggerChannel);
        }

        /// <summary>
        /// Reads the version from the clicked item's Tag, which LoadRegistryData sets; until then
        /// the designer's Tag is an empty string, which this cast cannot handle.
        /// </summary>
        private void OnToolStripMenuItemTargetChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            int selectedIndex = 0;
            switch ((MercurioVersion) menuItem.Tag)
            {
                case MercurioVersion.V11:
                    ToolStripMenuItemSettingsTargetV20.Checked = false;
                    ToolStripMenuItemSettingsTargetV20.CheckOnClick = true;
                    ShadowMemory.Target.BoardMajor = 1;
                    ShadowMemory.Target.BoardMinor = 1;
                    selectedIndex = 0;
                    break;

                case MercurioVersion.V20:
                    ToolStripMenuItemSettingsTargetV11.Checked = false;
                    ToolStripMenuItemSettingsTargetV11.CheckOnClick = true;
                    ShadowMemory.Target.BoardMajor = 2;
                    ShadowMemory.Target.BoardMinor = 0;
                    selectedIndex = 1;
                    break;
            }

            // The combo box handler is detached while its index is set, so this change does not
            // run OnToolStripComboBoxTargetChanged and repeat the update.
            ToolStripComboBoxTarget.SelectedIndexChanged -= OnToolStripComboBoxTargetChanged;
            ToolStripComboBoxTarget.SelectedIndex = selectedIndex;
            ToolStripComboBoxTarget.SelectedIndexChanged += OnToolStripComboBoxTargetChanged;

            RegistryKey baseKey = GetUserDHWKey();
            baseKey.SetValue("TargetMajor", ShadowMemory.Target.BoardMajor);
            baseKey.SetValue("TargetMinor", ShadowMemory.Target.BoardMinor);

            menuItem.CheckOnClick = false;
            UpdateControlsStatus();
        }

        /// <summary>
        /// Edits copies of the color arrays in a modal dialog; the CopyTo calls need the dialog's
        /// arrays to be at least as long as the shadow arrays.
        /// </summary>
        private void OnToolStripMenuItemPreferencesClick(object sender, EventArgs e)
        {
            FormPreferences preferencesDialog = new FormPreferences();

            ShadowMemory.OscilloscopeColorList.CopyTo(preferencesDialog.OscilloscopeColorList, 0);
            ShadowMemory.SignalGeneratorColorList.CopyTo(preferencesDialog.SignalGeneratorColorList, 0);
            ShadowMemory.CustomColorList.CopyTo(preferencesDialog.CustomColorList, 0);

            preferencesDialog.TargetVersion = ShadowMemory.Target;
            preferencesDialog.ShowDialog();

            RegistryKey baseKey = GetUserDHWKey();

            // The oscilloscope and generator colors are accepted and saved only on OK; the five
            // oscilloscope entries are indices 0 through 4.
            if (preferencesDialog.DialogResult == DialogResult.OK)
            {

                preferencesDialog.OscilloscopeColorList.CopyTo(ShadowMemory.OscilloscopeColorList, 0);
                preferencesDialog.SignalGeneratorColorList.CopyTo(ShadowMemory.SignalGeneratorColorList, 0);
                for (int i = 0; i <= 4; ++i)
                {
                    baseKey.SetValue("OscilloscopeColors" + i, ShadowMemory.OscilloscopeColorList[i].ToArgb());
                }
                for (int i = 0; i < HardwareDefines.NumDAChannels; ++i)
                {
                    baseKey.SetValue("SignalGeneratorColors" + i,
                                     ShadowMemory.SignalGeneratorColorList[i].ToArgb());
                }
            }
            // Custom colors are copied back and saved whatever the dialog result was.
            preferencesDialog.CustomColorList.CopyTo(ShadowMemory.CustomColorList, 0);
            for (int i = 0; i < FormPreferences.NumCustomColors; ++i)
            {
                baseKey.SetValue("CustomColors" + i, ShadowMemory.CustomColorList[i].ToArgb());
            }
            // The new colors are applied to both engines and redrawn at once.
            UpdateOscilloscopeProperties();
            OnTickOscilloscope(null, null);
            UpdateSignalGenerator();
        }

        private void OnToolStripMenuItemTargetInfo(object sender, EventArgs e)
        {
            FormTargetInfo targetInfo = new FormTargetInfo(ShadowMemory.Target);
            targetInfo.ShowDialog();
        }

        /// <summary>
        /// SizeChanged can fire before OnFormLoad creates the oscilloscope, so the handler exits
        /// until the engine exists.
        /// </summary>
        private void OnPanelOscilloscopeSizeChanged(object sender, EventArgs e)
        {
            if ((Oscilloscope == null) || (PanelOscilloscope == null) || (ShadowMemory == null))
            {
                return;
            }
            uint numTimeDivisions = Oscilloscope.GetNumTimeDivisions(PanelOscilloscope.Width);
            uint numVoltsDivisions = Oscilloscope.GetNumVoltsDivisions(PanelOscilloscope.Height);

            // Only a change in the number of divisions triggers work; a resize that keeps both
            // counts the same leaves the engine as it was.
            if ((ShadowMemory.OscilloscopeNumTimeDivisions == numTimeDivisions)
                && (ShadowMemory.OscilloscopeNumVoltsDivisions == numVoltsDivisions))
            {
                return;
            }
            // A running acquisition is stopped around the resize and then started again.
            if (OscilloscopeRunning)
            {
                OnOscilloscopeStartStop(null, null);
                Oscilloscope.ResizePanel(PanelOscilloscope.Width, PanelOscilloscope.Height);
                OnOscilloscopeStartStop(null,null);
            }
            else
            {
                Oscilloscope.ResizePanel(PanelOscilloscope.Width, PanelOscilloscope.Height);
            }
            Oscilloscope.DrawOscilloscope = true;
            OnTickOscilloscope(null, null);

            ShadowMemory.OscilloscopeNumTimeDivisions = numTimeDivisions;
            ShadowMemory.OscilloscopeNumVoltsDivisions = numVoltsDivisions;
        }

        /// <summary>
        /// The generator preview is resized and redrawn on every size change, with no division
        /// check.
        /// </summary>
        private void OnPanelSignalGeneratorSizeChanged(object sender, EventArgs e)
        {
            if ((SignalGenerator == null) || (PanelSignalGenerator == null))
            {
                return;
            }
            SignalGenerator.ResizePanel(PanelSignalGenerator.Width, 
                                        PanelSignalGenerator.Height);
            UpdateSignalGenerator();
        }
        #endregion

        #region Methods -----

        /// <summary>
        /// Called from the form and from the Connection and Oscilloscope callbacks. It returns at
        /// once when already disconnected, so repeated reports are ignored; otherwise it stops both
        /// engines, closes the link and clears all state flags.
        /// </summary>
        public void OnDisconnect()
        {
            if (!Connected)
            {
                return;
            }
            Oscilloscope.Stop();
            SignalGenerator.Stop();
            Connection.Disconnect();
            OscilloscopeRunning = false;
            SignalGeneratorRunning = false;
            Connected = false;

            UpdateControlsStatus();
            // Shows at most one alert per connection, and none while EnableConnectionAlert is
            // cleared during the IP dialog.
            if (EnableConnectionAlert && !ErrorOnThisConnection)
            {
                MessageBox.Show(ResourceMain.ConnectionLost,
                                    ResourceMain.ConnectionLostCaption, MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                ErrorOnThisConnection = true;
            }
            UpdateStatusBar();
        }

        /// <summary>
        /// Reads every persisted setting into ShadowMemory and the controls, using defaults for
        /// missing or unknown values. Several control assignments near the end fire their change
        /// handlers, which write the values straight back to the registry.
        /// </summary>
        private void LoadRegistryData()
        {
            RegistryKey baseKey = GetUserDHWKey();

            // Missing values default to board 2.0; a stored pair that is neither 1.1 nor 2.0
            // leaves the combo box and the menu items unset.
            ShadowMemory.Target.BoardMajor = Convert.ToByte(baseKey.GetValue("TargetMajor", "2"));
            ShadowMemory.Target.BoardMinor = Convert.ToByte(baseKey.GetValue("TargetMinor", "0"));
            // The menu state is set here, and the channel lists are rebuilt by the
            // UpdateControlsStatus after this call, once the stored channel settings are read.
            ToolStripComboBoxTarget.SelectedIndexChanged -= OnToolStripComboBoxTargetChanged;
            if ((ShadowMemory.Target.BoardMajor == 1)
                && (ShadowMemory.Target.BoardMinor == 1))
            {
                ToolStripComboBoxTarget.SelectedIndex = 0;
                ToolStripMenuItemSettingsTargetV11.Checked = true;
                ToolStripMenuItemSettingsTargetV20.Checked = false;
                ToolStripMenuItemSettingsTargetV11.CheckOnClick = false;
                ToolStripMenuItemSettingsTargetV20.CheckOnClick = true;
            }
            if ((ShadowMemory.Target.BoardMajor == 2)
                && (ShadowMemory.Target.BoardMinor == 0))
            {
                ToolStripComboBoxTarget.SelectedIndex = 1;
                ToolStripMenuItemSettingsTargetV11.Checked = false;
                ToolStripMenuItemSettingsTargetV20.Checked = true;
                ToolStripMenuItemSettingsTargetV11.CheckOnClick = true;
                ToolStripMenuItemSettingsTargetV20.CheckOnClick = false;
            }
            ToolStripComboBoxTarget.SelectedIndexChanged += OnToolStripComboBoxTargetChanged;
            // Tags are assigned here, and OnToolStripMenuItemTargetChanged depends on them.
            ToolStripMenuItemSettingsTargetV11.Tag = MercurioVersion.V11;
            ToolStripMenuItemSettingsTargetV20.Tag = MercurioVersion.V20;

            string keyString;
            double dValue;
            int numChannels =
                 HardwareDefines.GetAcquisitionDefines(ShadowMemory.Target.BoardMajor,
                             ShadowMemory.Target.BoardMinor, ShadowMemory.Target.RTLRevision).NumChannels;
            // Input settings are read only for the channels of the stored board; a volts key not
            // found in VoltsByDivMap falls back to "500 mV", so later lookups cannot miss.
            for (int i = 0; i < numChannels; ++i)
            {
                bool value = ((Convert.ToInt32(baseKey.GetValue("InputChannel" + i, 0))) == 0) ? false : true;
                ShadowMemory.InputChannelList[i] = value;

                keyString = Convert.ToString(baseKey.GetValue("VoltsByDivision" + i, ""));
                if (VoltsByDivMap.TryGetValue(keyString, out dValue))
                {
                    ShadowMemory.InputVoltsByDivKeyList[i] = keyString;
                }
                else
                {
                    ShadowMemory.InputVoltsByDivKeyList[i] = "500 mV";
                }
                ShadowMemory.InputOffsetList[i] = Convert.ToDouble(baseKey.GetValue("Offset" + i, 0));
            }

            // ColorState
            for (int i = 0; i <= 4; ++i)
            {
                // If any color entry is missing, the whole list is replaced with defaults and the
                // loop stops, discarding the earlier entries read in this pass.
                if (baseKey.GetValue("OscilloscopeColors" + i) == null)
                {
                    ShadowMemory.OscilloscopeColorList = new Color[] 
                                                    { Color.Red, Color.Yellow, Color.Violet,
                                                      Color.Aqua, Color.White };
                    break;
                }
                int value = Convert.ToInt32(baseKey.GetValue("OscilloscopeColors" + i));
                ShadowMemory.OscilloscopeColorList[i] = Color.FromArgb(value);
            }
            for (int i = 0; i < HardwareDefines.NumDAChannels; ++i)
            {
                if (baseKey.GetValue("SignalGeneratorColors" + i) == null)
                {
                    ShadowMemory.SignalGeneratorColorList = new Color[] { Color.Red, Color.Yellow };
                    break;
                }

                int value = Convert.ToInt32(baseKey.GetValue("SignalGeneratorColors" + i));
                ShadowMemory.SignalGeneratorColorList[i] = Color.FromArgb(value);
            }
            for (int i = 0; i < FormPreferences.NumCustomColors; ++i)
            {
                if (baseKey.GetValue("CustomColors" + i) == null)
                {
                    ShadowMemory.CustomColorList = Enumerable.Repeat(Color.White, FormPreferences.NumCustomColors).ToArray();
                    break;
                }
                int value = Convert.ToInt32(baseKey.GetValue("CustomColors" + i));
                ShadowMemory.CustomColorList[i] = Color.FromArgb(value);
            }
            
            // An unknown seconds-per-division key falls back to "1 ms", which exists in
            // SecByDivMap.
            keyString = Convert.ToString(baseKey.GetValue("SecondsByDivision", ""));
            if (SecByDivMap.TryGetValue(keyString, out dValue))
            {
                ShadowMemory.InputSecByDivKey = keyString;
            }
            else
            {
                ShadowMemory.InputSecByDivKey = "1 ms";
            }
            ShadowMemory.InputTriggerLevel = Convert.ToDouble(baseKey.GetValue("TriggerLevel", 0));
            ShadowMemory.InputTriggerChannel = Convert.ToInt32(baseKey.GetValue("TriggerChannel", 0));
            // Index numChannels is the trigger-disabled entry, so it is kept; any larger index is
            // moved to it and the level reset to 0.
            if (ShadowMemory.InputTriggerChannel > numChannels)
            {
                ShadowMemory.InputTriggerChannel = numChannels;
                ShadowMemory.InputTriggerLevel = 0;
            }

            for (int i = 0; i < HardwareDefines.NumDAChannels; ++i)
            {
                bool value = ((Convert.ToInt32(baseKey.GetValue("OutputChannel" + i, 0))) == 0)
                                                                           ? false : true;
                ShadowMemory.OutputChannelList[i] = value;

                int typeInt = Convert.ToInt32(baseKey.GetValue("SignalType" + i,
                                                                    (int) (SignalType.SINE)));
                // An out-of-range signal type falls back to index 0, the first entry in
                // ComboBoxType.
                if ((typeInt < 0) || (typeInt >= ComboBoxType.Items.Count)) 
                {
                    typeInt = 0;
                }
                ShadowMemory.OutputSignalTypeList[i] = typeInt;

                ShadowMemory.OutputFrequencyList[i] = Convert.ToDouble(baseKey.GetValue("Frequency" + i, 1));
                ShadowMemory.OutputAmplitudeList[i] = Convert.ToDouble(baseKey.GetValue("Amplitude" + i, 1));
                ShadowMemory.OutputOffsetList[i] = Convert.ToDouble(baseKey.GetValue("OutputOffset" + i, 0));
                ShadowMemory.OutputPhaseList[i] = Convert.ToDouble(baseKey.GetValue("Phase" + i, 0));
                ShadowMemory.OutputDutyCycleList[i] = Convert.ToDouble(baseKey.GetValue("DutyCycle" + i, 50));

                keyString = Convert.ToString(baseKey.GetValue("FrequencyMultiplier" + i, ""));
                if (FreqMultMap.TryGetValue(keyString, out dValue))
                {
                    ShadowMemory.OutputFrequencyMultiplierKeyList[i] = keyString;
                }
                else
                {
                    ShadowMemory.OutputFrequencyMultiplierKeyList[i] = "Hz";
                }
            }
            // The default address is used only until the IP dialog saves a value.
            Address = Convert.ToString(baseKey.GetValue("ClientAddress", "10.0.0.10"));

            // Fires OnSecByDivItemChanged when the item changes, which is why Oscilloscope must
            // exist before this method runs.
            DomainUpDownSecDiv.SelectedItem = ShadowMemory.InputSecByDivKey;
            NumericUpDownTriggerLevel.Value = Convert.ToDecimal(ShadowMemory.InputTriggerLevel);
            ComboBoxTriggerChannel.SelectedIndex = ShadowMemory.InputTriggerChannel;

            // SetItemChecked fires the ItemCheck handlers, which rewrite each channel flag to the
            // registry.
            LoadChannelStatus();

            // Selecting the first channel fills the per-channel controls from ShadowMemory through
            // the SelectedIndexChanged handlers.
            CheckedListBoxInputChannel.SelectedIndex = 0;
            CheckedListBoxOutputChannel.SelectedIndex = 0;

        }

        /// <summary>
        /// Fills the lookup maps and the controls that show their keys; it must run before
        /// LoadRegistryData, which checks stored keys against these maps.
        /// </summary>
        private void LoadControlsData()
        {
            SecByDivMap["5 s"] = 5.0;
            SecByDivMap["2 s"] = 2.0;
            SecByDivMap["1 s"] = 1.0;
            SecByDivMap["500 ms"] = 0.5;
            SecByDivMap["200 ms"] = 0.2;
            SecByDivMap["100 ms"] = 0.1;
            SecByDivMap["50 ms"] = 0.05;
            SecByDivMap["20 ms"] = 0.02;
            SecByDivMap["10 ms"] = 0.01;
            SecByDivMap["5 ms"] = 0.005;
            SecByDivMap["2 ms"] = 0.002;
            SecByDivMap["1 ms"] = 0.001;
            SecByDivMap["500 us"] = 0.0005;
            SecByDivMap["200 us"] = 0.0002;
            SecByDivMap["100 us"] = 0.0001;
            SecByDivMap["50 us"] = 0.00005;
            SecByDivMap["20 us"] = 0.00002;
            SecByDivMap["10 us"] = 0.00001;
            SecByDivMap["5 us"] = 0.000005;
            SecByDivMap["2 us"] = 0.000002;
            SecByDivMap["1 us"] = 0.000001;
            SecByDivMap["500 ns"] = 0.0000005;
            SecByDivMap["200 ns"] = 0.0000002;
            SecByDivMap["100 ns"] = 0.0000001;

            // The DomainUpDown items come from enumerating the dictionary, so the map contents
            // decide the list shown.
            foreach (KeyValuePair<string, double> kvp in SecByDivMap) 
            {
                DomainUpDownSecDiv.Items.Add(kvp.Key);
            }

            VoltsByDivMap["1 V"] = 1.0;
            VoltsByDivMap["500 mV"] = 0.5;
            VoltsByDivMap["200 mV"] = 0.2;
            VoltsByDivMap["100 mV"] = 0.1;
            VoltsByDivMap["50 mV"] = 0.05;
            VoltsByDivMap["20 mV"] = 0.02;
            VoltsByDivMap["10 mV"] = 0.01;
            
            foreach (KeyValuePair<string, double> kvp in VoltsByDivMap)
            {
                DomainUpDownVoltsDiv.Items.Add(kvp.Key);
            }

            // Filled in SignalType order so that each combo box index equals the SignalType value
            // it stands for.
            SignalTypeMap[SignalType.SINE] = ResourceMain.Sine;
            SignalTypeMap[SignalType.SQUARE] = ResourceMain.Square;
            SignalTypeMap[SignalType.TRIANGULAR] = ResourceMain.Triangular;
            foreach (KeyValuePair<SignalType, string> kvp in SignalTypeMap)
            {
                ComboBoxType.Items.Add(kvp.Value);
            }

            FreqMultMap["MHz"] = 1000000;
            FreqMultMap["kHz"] = 1000;
            FreqMultMap["Hz"] = 1;
            foreach (KeyValuePair<string, double> kvp in FreqMultMap)
            {
                DomainUpDownFreqMult.Items.Add(kvp.Key);
            }
        }

        private RegistryKey GetUserDHWKey()
        {
            // CreateSubKey opens the key, or creates it on first use. It is opened once and kept,
            // so the callers share one handle. Every setting is written as soon as it changes.
            if (UserDHWKey == null)
            {
                UserDHWKey = Registry.CurrentUser.CreateSubKey(@"Software\Obvimex DHW\Oscilloscope");
            }
            return UserDHWKey;
        }

        /// <summary>
        /// Copies every output channel's settings into the generator, converting units on the way,
        /// then renders the preview and paints it directly on the panel.
        /// </summary>
        private void UpdateSignalGenerator()
        {
            for (int i = 0; i < HardwareDefines.NumDAChannels; ++i) 
            {
                SignalGenerator.ChannelList[i] = ShadowMemory.OutputChannelList[i];
                SignalGenerator.TypeList[i] = (byte) ShadowMemory.OutputSignalTypeList[i];
                // The actual frequency is the mantissa times the unit: 2.5 with "kHz" gives 2.5 ×
                // 1000 = 2500 Hz.
                SignalGenerator.FrequencyList[i] = ShadowMemory.OutputFrequencyList[i]
                                                   * FreqMultMap[ShadowMemory.OutputFrequencyMultiplierKeyList[i]];
                SignalGenerator.AmplitudeList[i] = ShadowMemory.OutputAmplitudeList[i];
                SignalGenerator.OffsetList[i] = ShadowMemory.OutputOffsetList[i];
                SignalGenerator.PhaseList[i] = ShadowMemory.OutputPhaseList[i];
                // The duty cycle percentage becomes a fraction here: 50 gives 0.5.
                SignalGenerator.DutyCycleList[i] = ShadowMemory.OutputDutyCycleList[i] / 100.0;
            }
            ShadowMemory.SignalGeneratorColorList.CopyTo(SignalGenerator.ColorList, 0);

            SignalGenerator.DrawSignals(); 
            Graphics graphics = PanelSignalGenerator.CreateGraphics();
            graphics.DrawImage(SignalGenerator.DisplayBuffer, 0, 0,
                               PanelSignalGenerator.Width, PanelSignalGenerator.Height);
            graphics.Dispose();

        }

        /// <summary>
        /// Translates ShadowMemory into the oscilloscope's own lists, zeroing channels beyond the
        /// board's count and mapping the trigger-disabled combo entry to trigger channel -1.
        /// </summary>
        private void UpdateOscilloscopeProperties()
        {
            // With no trigger channel stored, nothing is pushed.
            if (ShadowMemory.InputTriggerChannel == -1)
            {
                return;
            }
            for (int i = 0; i < HardwareDefines.NumADChannels; ++i)
            {
                // Example: on a board with 2 acquisition channels and 4 AD channels, entries 2 and
                // 3 are switched off with zero scale and offset.
                if (i < HardwareDefines.GetAcquisitionDefines(ShadowMemory.Target.BoardMajor,
                                ShadowMemory.Target.BoardMinor,
                                ShadowMemory.Target.RTLRevision).NumChannels)
                {
                    Oscilloscope.ChannelList[i] = ShadowMemory.InputChannelList[i];
                    Oscilloscope.VoltsByDivisionList[i] = VoltsByDivMap[ShadowMemory.InputVoltsByDivKeyList[i]];
                    Oscilloscope.OffsetList[i] = ShadowMemory.InputOffsetList[i];
                }
                else
                {
                    Oscilloscope.ChannelList[i] = false;
                    Oscilloscope.VoltsByDivisionList[i] = 0;
                    Oscilloscope.OffsetList[i] = 0;
                }
            }
            ShadowMemory.OscilloscopeColorList.CopyTo(Oscilloscope.ColorList, 0);

            int numChannels = HardwareDefines.GetAcquisitionDefines(ShadowMemory.Target.BoardMajor,
                                ShadowMemory.Target.BoardMinor,
                                ShadowMemory.Target.RTLRevision).NumChannels;
            Oscilloscope.TriggerLevel = ShadowMemory.InputTriggerLevel;
            // Index numChannels is the extra "trigger disabled" item that PopulateChannelControls
            // adds last.
            if (ShadowMemory.InputTriggerChannel == numChannels)
            {
                Oscilloscope.TriggerChannel = -1;
            }
            else
            {
                Oscilloscope.TriggerChannel = ShadowMemory.InputTriggerChannel;
            }
            Oscilloscope.SecByDivision = SecByDivMap[ShadowMemory.InputSecByDivKey];
            Oscilloscope.Target = ShadowMemory.Target;
        }

        /// <summary>
        /// Sets every command's enabled state from Connected, the running flags and the visible
        /// tab, then makes sure the channel controls match the target board's channel count.
        /// </summary>
        private void UpdateControlsStatus()
        {
            // While connected the target board cannot be changed, and Start and Stop follow the
            // running flag of the visible tab's engine.
            if (Connected)
            {
                ToolStripComboBoxTarget.Enabled = false;
                ToolStripMenuItemSettingsTargetV11.Enabled = false;
                ToolStripMenuItemSettingsTargetV20.Enabled = false;
                ToolStripMenuItemHelpTargetInfo.Enabled = true;
                ToolStripButtonTargetInfo.Enabled = true;
                switch (TabControlMain.SelectedIndex)
                {
                    case 0:     
                        ToolStripButtonStart.Enabled = !OscilloscopeRunning;
                        ToolStripMenuItemOperationStart.Enabled = !OscilloscopeRunning;
                        ToolStripButtonStop.Enabled = OscilloscopeRunning;
                        ToolStripMenuItemOperationStop.Enabled = OscilloscopeRunning;
                        ToolStripStatus.Visible = true;
                        break;

                    case 1:     
                        ToolStripButtonStart.Enabled = !SignalGeneratorRunning;
                        ToolStripMenuItemOperationStart.Enabled = !SignalGeneratorRunning;
                        ToolStripButtonStop.Enabled = SignalGeneratorRunning;
                        ToolStripMenuItemOperationStop.Enabled = SignalGeneratorRunning;
                        ToolStripStatus.Visible = false;
                        break;
                }
            }
            else
            {
                ToolStripComboBoxTarget.Enabled = true;
                ToolStripMenuItemSettingsTargetV11.Enabled = true;
                ToolStripMenuItemSettingsTargetV20.Enabled = true;
                ToolStripMenuItemHelpTargetInfo.Enabled = false;
                ToolStripButtonTargetInfo.Enabled = false;
                ToolStripButtonStart.Enabled = false;
                ToolStripButtonStop.Enabled = false;
                ToolStripMenuItemOperationStart.Enabled = false;
                ToolStripMenuItemOperationStop.Enabled = false;
                ToolStripStatus.Visible = false;
            }
            ToolStripMenuItemConnectionConnect.Enabled = !Connected;
            ToolStripButtonConnect.Enabled = !Connected;
            ToolStripMenuItemConnectionDisconnect.Enabled = Connected;
            ToolStripButtonDisconnect.Enabled = Connected;

            // The IP settings are locked while either engine runs.
            if (OscilloscopeRunning || SignalGeneratorRunning)
            {
                ToolStripButtonIPConfiguration.Enabled = false;
                ToolStripMenuItemSettingsIP.Enabled = false;
            }
            else
            {
                ToolStripButtonIPConfiguration.Enabled = true;
                ToolStripMenuItemSettingsIP.Enabled = true;
            }

            switch (TabControlMain.SelectedIndex)
            {
                case 0: ToolStripButtonStart.Text = ResourceMain.StartOscilloscope;
                        ToolStripButtonStart.ToolTipText = ResourceMain.StartOscilloscope;
                        ToolStripMenuItemOperationStart.Text = ResourceMain.StartOscilloscope;
                        ToolStripMenuItemOperationStart.ToolTipText = ResourceMain.StartOscilloscope;
                        ToolStripButtonStop.Text = ResourceMain.StopOscilloscope;
                        ToolStripButtonStop.ToolTipText = ResourceMain.StopOscilloscope;
                        ToolStripMenuItemOperationStop.Text = ResourceMain.StopOscilloscope;
                        ToolStripMenuItemOperationStop.ToolTipText = ResourceMain.StopOscilloscope;
                        break;
                case 1: ToolStripButtonStart.Text = ResourceMain.StartSignalGenerator;
                        ToolStripButtonStart.ToolTipText = ResourceMain.StartSignalGenerator;
                        ToolStripMenuItemOperationStart.Text = ResourceMain.StartSignalGenerator;
                        ToolStripMenuItemOperationStart.ToolTipText = ResourceMain.StartSignalGenerator;
                        ToolStripButtonStop.Text = ResourceMain.StopSignalGenerator;
                        ToolStripButtonStop.ToolTipText = ResourceMain.StopSignalGenerator;
                        ToolStripMenuItemOperationStop.Text = ResourceMain.StopSignalGenerator;
                        ToolStripMenuItemOperationStop.ToolTipText = ResourceMain.StopSignalGenerator;
                        break;
            }

            // A BoardMajor of 0 is treated as no known target, and the channel controls are left
            // as they are.
            if (ShadowMemory.Target.BoardMajor != 0)
            {
                int numChannelsOsc =
                     HardwareDefines.GetAcquisitionDefines(ShadowMemory.Target.BoardMajor,
                            ShadowMemory.Target.BoardMinor,
                            ShadowMemory.Target.RTLRevision).NumChannels;
                // A trigger index past the channel list is moved to the trigger-disabled entry,
                // which sits at index numChannelsOsc.
                if (ShadowMemory.InputTriggerChannel >= numChannelsOsc)
                {
                    ComboBoxTriggerChannel.SelectedIndex = numChannelsOsc;
                    ShadowMemory.InputTriggerChannel = numChannelsOsc;
                }

                // When the board's channel count differs from the list, the channel controls are
                // rebuilt and refilled from ShadowMemory, and the first channels are selected
                // again.
                if (CheckedListBoxInputChannel.Items.Count != numChannelsOsc)
                {
                    PopulateChannelControls();
                    LoadChannelStatus();
                    ComboBoxTriggerChannel.SelectedIndex = ShadowMemory.InputTriggerChannel;
                    CheckedListBoxInputChannel.SelectedIndex = 0;
                    CheckedListBoxOutputChannel.SelectedIndex = 0;
                }
            }

            // In continuous acquisition mode the trigger source cannot be chosen.
            if (Oscilloscope.Mode == Oscilloscope.AcquisitionMode.Continuous)
            {
                ComboBoxTriggerChannel.Enabled = false;
            }
            else
            {
                ComboBoxTriggerChannel.Enabled = true;
            }
        }

        private void UpdateStatusBar()
        {
            if (Connected)
            {
                // Packs the two flags into a bit mask: oscilloscope is bit 0 and generator is bit
                // 1, so with both running the mask is 1 | 2 = 3.
                byte runningState = (byte)((OscilloscopeRunning) ? (1 << 0) : (0 << 0));
                runningState |= (byte)((SignalGeneratorRunning) ? (1 << 1) : (0 << 1));

                string message = "";
                
                switch (runningState)
                {
                    case 0: message = ResourceMain.Connected + "!";
                        break;
                    case 1: message = ResourceMain.OscilloscopeRunningCaption + "...";
                        break;
                    case 2: message = ResourceMain.GeneratorRunningCaption + "...";
                        break;
                    case 3: message = ResourceMain.OscilloscopeGeneratorRunningCaption + "...";
                        break;
                    // The mask can only be 0 through 3, so the default case serves only as a
                    // guard.
                    default: throw new Exception(ResourceMain.InternalError + GetType().Name + "."
                                    + System.Reflection.MethodBase.GetCurrentMethod().Name +
                                     ": switch (runningState)");
                }
                ToolStripStatusLabelAcquisition.Text = message;
            }
            else
            {
                ToolStripStatusLabelAcquisition.Text = ResourceMain.Ready;
            }
        }

        /// <summary>
        /// Stops everything and disconnects, after asking the user whenever an engine is running.
        /// It returns false only when the user cancels, and true when already disconnected.
        /// </summary>
        private bool StopServicesRunning()
        {
            if (!Connected)
            {
                return true;
            }
            // The same two-bit mask as in UpdateStatusBar selects which confirmation text to show.
            byte runningState = (byte)((OscilloscopeRunning) ? (1 << 0) : (0 << 0));
            runningState |= (byte)((SignalGeneratorRunning) ? (1 << 1) : (0 << 1));

            string message = "";
            string caption = "";
            bool doAsk = true;
            switch (runningState)
            {
                case 0: doAsk = false;
                    break;
                case 1: message = ResourceMain.OscilloscopeRunning;
                        caption = ResourceMain.OscilloscopeRunningCaption;
                    break;
                case 2: message = ResourceMain.GeneratorRunning;
                        caption = ResourceMain.GeneratorRunningCaption;
                    break;
                case 3: message = ResourceMain.OscilloscopeGeneratorRunning;
                        caption = ResourceMain.OscilloscopeGeneratorRunningCaption;
                    break;
                default: throw new Exception(ResourceMain.InternalError + GetType().Name + "."
                                + System.Reflection.MethodBase.GetCurrentMethod().Name +
                                 ": switch (runningState)");
            }

            // With nothing running no question is asked; any answer other than OK leaves every
            // state unchanged.
            if (doAsk && (MessageBox.Show(message, caption,
                                          MessageBoxButtons.OKCancel,
                                          MessageBoxIcon.Question) != DialogResult.OK))
            {
                return false;
            }
            Oscilloscope.Stop();
            SignalGenerator.Stop();
            Connection.Disconnect();
            Connected = false;
            OscilloscopeRunning = false;
            SignalGeneratorRunning = false;
            return true;
        }

        private void EnableDisableSignalGeneratorControls(bool enabled)
        {
            DomainUpDownFreqMult.Enabled = enabled;
            NumericUpDownAmplitude.Enabled = enabled;
            NumericUpDownOutputOffset.Enabled = enabled;
            NumericUpDownPhase.Enabled = enabled;
            NumericUpDownDutyCycle.Enabled = enabled;
            NumericUpDownFrequency.Enabled = enabled;
            ComboBoxType.Enabled = enabled;
        }

        private void EnableDisableOscilloscopeControls(bool enabled)
        {
            NumericUpDownOffset.Enabled = enabled;
            NumericUpDownTriggerLevel.Enabled = enabled;
            DomainUpDownSecDiv.Enabled = enabled;
            DomainUpDownVoltsDiv.Enabled = enabled;
            ComboBoxTriggerChannel.Enabled = enabled;
        }

        /// <summary>
        /// Enables the duty cycle group for square and triangular waves only; any other stored
        /// value throws, so OutputSignalTypeList must hold a valid SignalType.
        /// </summary>
        private void EnableDisableDutyCycleControl(int channel)
        {
            switch ((SignalType)ShadowMemory.OutputSignalTypeList[channel])
            {
                case SignalType.SINE: GroupBoxDutyCycle.Enabled = false;
                    break;
                case SignalType.SQUARE: GroupBoxDutyCycle.Enabled = true;
                    break;
                case SignalType.TRIANGULAR: GroupBoxDutyCycle.Enabled = true;
                    break;
                default: throw new Exception(ResourceMain.InternalError
                         + GetType().Name + "."
                         + System.Reflection.MethodBase.GetCurrentMethod().Name +
                         ": switch (ShadowMemory.OutputSignalTypeList[selected])");
            }
        }

        /// <summary>
        /// Rebuilds the input, output and trigger lists from the target board's channel count and
        /// labels, falling back to board 2.0 when no target is known.
        /// </summary>
        private void PopulateChannelControls()
        {
            TargetVersion target = new TargetVersion();
            if (ShadowMemory.Target.BoardMajor != 0)
            {
                target = ShadowMemory.Target;
            }
            else
            {
                target.BoardMajor = 2;
                target.BoardMinor = 0;
            }

            CheckedListBoxInputChannel.Items.Clear();
            for (int i = 0; i < HardwareDefines.GetAcquisitionDefines(target.BoardMajor, target.BoardMinor, target.RTLRevision).NumChannels; ++i)
            {
                CheckedListBoxInputChannel.Items.Add(ResourceMain.Channel + " "
                                + HardwareDefines.GetOscilloscopeChannelLabels(target.BoardMajor, target.BoardMinor)[i]);
            }

            CheckedListBoxOutputChannel.Items.Clear();
            for (int i = 0; i < HardwareDefines.NumDAChannels; ++i)
            {
                CheckedListBoxOutputChannel.Items.Add(ResourceMain.Channel + " "
                                + HardwareDefines.GetSignalGeneratorChannelLabels(target.BoardMajor, target.BoardMinor)[i]);
            }

            ComboBoxTriggerChannel.Items.Clear();
            for (int i = 0; i < HardwareDefines.GetAcquisitionDefines(target.BoardMajor, target.BoardMinor, target.RTLRevision).NumChannels; ++i)
            {
                ComboBoxTriggerChannel.Items.Add(ResourceMain.Channel + " "
                                + HardwareDefines.GetOscilloscopeChannelLabels(target.BoardMajor, target.BoardMinor)[i]);
            }
            // The trigger list is one longer than the input list; this last entry at index
            // NumChannels means no trigger channel.
            ComboBoxTriggerChannel.Items.Add(ResourceMain.TriggerDisabled);
        }

        /// <summary>
        /// Decides whether the trigger choice allows acquisition. Continuous mode or the
        /// trigger-disabled entry passes at once; otherwise the chosen trigger channel must be
        /// checked in the input list, and a warning is shown when it is not.
        /// </summary>
        private bool OscilloscopeUserConfigurationCheck()
        {
            bool triggerDisabled = false;
            // An empty trigger selection counts as a disabled trigger.
            if (ComboBoxTriggerChannel.SelectedIndex == -1)
            {
                triggerDisabled = true;
            }
            if ((Oscilloscope.Mode == Oscilloscope.AcquisitionMode.Continuous)
                 && !triggerDisabled)
            {
                return true;
            }
            int numChannels =  HardwareDefines.GetAcquisitionDefines(ShadowMemory.Target.BoardMajor,
                                ShadowMemory.Target.BoardMinor,
                                ShadowMemory.Target.RTLRevision).NumChannels;
            if ((ComboBoxTriggerChannel.SelectedIndex == numChannels)
                 && !triggerDisabled)
            {
                return true;
            }
            // Example: with trigger channel 1 selected and input channel 1 unchecked, the warning
            // is shown and false is returned, so OnOscilloscopeStartStop does not start.
            if (!ShadowMemory.InputChannelList[ComboBoxTriggerChannel.SelectedIndex])
            {
                triggerDisabled = true;
            }
            if (triggerDisabled)
            {
                MessageBox.Show(ResourceMain.TriggerChannelDisabled,
                                    ResourceMain.TriggerChannelDisabledCaption,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the stored channel flags into both checked lists; each SetItemChecked fires that
        /// list's ItemCheck handler.
        /// </summary>
        private void LoadChannelStatus()
        {
            for (int i = 0; i < CheckedListBoxOutputChannel.Items.Count; ++i)
            {
                CheckedListBoxOutputChannel.SetItemChecked(i, ShadowMemory.OutputChannelList[i]);
            }
            for (int i = 0; i < CheckedListBoxInputChannel.Items.Count; ++i)
            {
                CheckedListBoxInputChannel.SetItemChecked(i, ShadowMemory.InputChannelList[i]);
            }
        }
        #endregion
    }
}
