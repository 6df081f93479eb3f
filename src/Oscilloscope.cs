/*
 * Renders an oscilloscope screen into an off-screen bitmap from samples gathered by one of two
 * acquisition objects over a shared connection. Start picks windowed mode when the whole screen
 * spans less than one second and continuous mode otherwise, passes the settings to that
 * acquisition and marks the scope running. Update is called repeatedly; it draws traces and then
 * redraws the grid and the margin arrows over them. Windowed mode redraws whole captured windows,
 * while continuous mode keeps a ring of past samples and sweeps across the grid, clearing a strip
 * just ahead of the write point. After Stop, Update redraws the last data, and ResizePanel is
 * refused while running.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Oscilloscope
{
    class Oscilloscope
    {
        public Bitmap DisplayBuffer { get; private set; }
        public bool[] ChannelList { get; set; }
        public double SecByDivision { get; set; }
        public double[] VoltsByDivisionList { get; set; }
        public double[] OffsetList { get; set; }
        public bool DrawOscilloscope { get; set; }
        public double TriggerLevel { get; set; }
        public int TriggerChannel { get; set; }
        public Color[] ColorList { get; set; }
        /// <summary>
        /// Drawing order of the margin arrows. Entries 0 to 3 are channels and 4 is the trigger
        /// marker. Later entries are drawn over earlier ones, so with the default order channel 0
        /// ends up on top.
        /// </summary>
        private int[] IndexTopList = new int[] { 4, 3, 2, 1, 0 };
        public TargetVersion Target = new TargetVersion();
        /// <summary>
        /// Write-only pass-through: the same form goes to both acquisition objects, so it applies
        /// whichever mode Start later picks.
        /// </summary>
        public Form CallbackForm { set { WindowedAcquisition.CallbackForm = value; ContinuousAcquisition.CallbackForm = value; } }
        public DelegateDisconnect OnDisconnect { set { WindowedAcquisition.OnDisconnect = value; ContinuousAcquisition.OnDisconnect = value; } }
        public enum AcquisitionMode { Windowed, Continuous }
        public AcquisitionMode Mode { get; private set; }
        public delegate void DelegateDisconnect();

        private const int LeftMargin = 20;
        private const int RightMargin = 20;
        private const int TopMargin = 20;
        private const int BottomMargin = 20;
        private const int ArrowWidth = 7;
        private const int ArrowHeight = 12;
        /// <summary>
        /// Whole grid divisions that fit the current bitmap size, recomputed on each resize.
        /// </summary>
        public uint NumTimeDivisions { get; private set; }
        public uint NumVoltsDivisions { get; private set; }

        /// <summary>
        /// In continuous mode each time division holds 50 sample groups, which fixes the sampling
        /// time at SecByDivision / 50 and sets the ring buffer length.
        /// </summary>
        private const uint NumSamplesPerDivision = 50;
        private const int PixelsPerTimeDivision = 65;
        private const int PixelsPerVoltsDivision = 43;
        /// <summary>
        /// Samples requested per Update in continuous mode, and the reference for the half-screen
        /// erase threshold. It is 50 times the division count, e.g. 500 for 10 divisions.
        /// </summary>
        private uint NumSamplesToGet;
        private Connection Connection;

        private int Width;
        private int Height;
        private int GridWidth;
        private int GridHeight;

        private double TimeInterval;
        private double VoltsInterval;

        /// <summary>
        /// Raw-to-volts conversion is volts = raw * CoeffAVolts + CoeffBVolts; both coefficients
        /// are read from the connection on each Start.
        /// </summary>
        private double CoeffAVolts;
        private double CoeffBVolts;

        private bool Running;
        private WindowedAcquisition WindowedAcquisition;
        private ContinuousAcquisition ContinuousAcquisition;
        /// <summary>
        /// Private copy of the last drawn window, kept so stopped or redraw-only updates can
        /// repaint it after the queue slot has been handed back.
        /// </summary>
        private WindowData LastWindowData;

        /// <summary>
        /// Continuous-mode history: a ring of interleaved raw samples covering one full screen, its
        /// write index, the number of entries holding data (capped at the ring length) and the
        /// channel mask the ring was recorded with.
        /// </summary>
        private bool[] ContinuousSamplesChannelList = new bool[HardwareDefines.NumADChannels];
        private short[] ContinuousSamples;
        private uint ContinuousSamplesIndex;
        private uint ContinuousSamplesFilledCount;
        /// <summary>
        /// Sweep state. LastX is the x of the last drawn sample group and LastY holds each
        /// channel's last y, with -1 meaning no trace point yet. LastXErased is the right end of
        /// the last cleared strip, or -1 before the first one.
        /// </summary>
        private int LastX = -1;
        private int[] LastY = new int[] { -1, -1, -1, -1 };
        private int LastXErased = -1;

        /// <summary>
        /// Grid sizes exclude the 20-pixel margin on each side. The channel arrays start with every
        /// channel off and with zero scale and offset. Five colours leave one slot for the trigger
        /// marker.
        /// </summary>
        public Oscilloscope(int w, int h, Connection connection, TargetVersion target)
        {
            Width = w;
            Height = h;
            GridWidth = Width - LeftMargin - RightMargin;
            GridHeight = Height - TopMargin - BottomMargin;
            DisplayBuffer = new Bitmap(w, h);

            // The division counts must be set before UpdateDivisionsIntervals and NumSamplesToGet
            // use them.
            NumTimeDivisions = GetNumTimeDivisions(Width);
            NumVoltsDivisions = GetNumVoltsDivisions(Height);

            UpdateDivisionsIntervals();

            NumSamplesToGet = NumSamplesPerDivision * NumTimeDivisions;

            this.Connection = connection;
            WindowedAcquisition = new WindowedAcquisition(connection);
            ContinuousAcquisition = new ContinuousAcquisition(connection);

            ChannelList = Enumerable.Repeat<bool>(false, HardwareDefines.NumADChannels).ToArray();
            VoltsByDivisionList = Enumerable.Repeat<double>(0, HardwareDefines.NumADChannels).ToArray();
            TriggerLevel = 0;
            TriggerChannel = 0;
            OffsetList = Enumerable.Repeat<double>(0, HardwareDefines.NumADChannels).ToArray();
            ColorList = new Color[5];
            Target = target;
        }

        public void Start()
        {
            // The coefficients are reread on every Start, before any sample is converted.
            Connection.GetConversionCoeffs(ref CoeffAVolts, ref CoeffBVolts);

            // Total screen time picks the mode: 0.05 s/div over 10 divisions is 0.5 s and runs
            // windowed, while 0.2 s/div gives 2 s and runs continuous.
            Mode = SecByDivision * NumTimeDivisions < 1 ? AcquisitionMode.Windowed : AcquisitionMode.Continuous;
            if(Mode == AcquisitionMode.Windowed)
            {
                // The acquisition gets a copy of the channel mask, so later edits to ChannelList
                // do not reach a running capture.
                WindowedAcquisition.ChannelList = (bool[])ChannelList.Clone();
                WindowedAcquisition.SecByDivision = SecByDivision;
                WindowedAcquisition.NumTimeDivisions = NumTimeDivisions;
                WindowedAcquisition.TriggerLevel = TriggerLevel;
                WindowedAcquisition.TriggerChannel = TriggerChannel;
                WindowedAcquisition.Start();
            }
            else
            {
                ContinuousAcquisition.ChannelList = (bool[])ChannelList.Clone();
                // Fifty samples per division, so 0.2 s/div samples every 4 ms.
                ContinuousAcquisition.SamplingTime = SecByDivision / NumSamplesPerDivision;
                int NumActiveChannels = ChannelList.Where(x => x).Count();
                // One screen of interleaved samples: 10 divisions with 2 active channels gives 10
                // * 50 * 2 = 1000 entries.
                ContinuousSamples = new short[NumTimeDivisions * NumSamplesPerDivision * NumActiveChannels];
                ContinuousSamplesIndex = 0;
                ContinuousSamplesFilledCount = 0;
                // Resetting the sweep state makes DrawContinuousSamples seed a fresh trace from
                // its first sample group, and makes its first call only record the erase point.
                LastX = -1;
                LastY = Enumerable.Repeat<int>(-1, HardwareDefines.NumADChannels).ToArray();
                LastXErased = -1;
                // The screen is painted before acquisition starts because continuous updates draw
                // over the existing image instead of clearing it.
                Erase();
                DrawGrid();
                DrawChannelsOffsetAndTriggerLevel();
                ContinuousAcquisition.Start();
            }

            Running = true;
        }

        /// <summary>
        /// Halts whichever acquisition Start chose. Mode keeps its value, so stopped updates still
        /// know how to repaint.
        /// </summary>
        public void Stop()
        {
            if(Mode == AcquisitionMode.Windowed)
            {
                WindowedAcquisition.Stop();
            }
            else
            {
                ContinuousAcquisition.Stop();
            }

            Running = false;
        }

        /// <summary>
        /// Paints an empty screen with the grid and arrows, without touching acquisition or stored
        /// data.
        /// </summary>
        public void Init()
        {
            Erase();
            DrawGrid();
            DrawChannelsOffsetAndTriggerLevel();
        }

        /// <summary>
        /// While running, draws only new data and returns early, leaving the bitmap untouched, when
        /// there is neither new data nor a redraw request in DrawOscilloscope. When stopped, it
        /// always repaints from the stored window or ring. The grid and arrows are drawn after the
        /// traces so they stay visible over them.
        /// </summary>
        public void Update()
        {
            if(Running)
            {
                if(Mode == AcquisitionMode.Windowed)
                {
                    // Takes only the newest filled window; older windows waiting in the queue are
                    // handed back unread.
                    WindowData lastFilledWindow = WindowedAcquisition.GetLastFilledWindow();
                    if(lastFilledWindow == null && !DrawOscilloscope)
                    {
                        return;
                    }

                    Erase();
                    if(lastFilledWindow != null)
                    {
                        // A copy is kept because PutEmptyWindow returns the slot to the queue,
                        // where GetEmptyWindow can give it out again for refilling.
                        LastWindowData = lastFilledWindow.Clone();
                        WindowedAcquisition.PutEmptyWindow();
                    }

                    if(LastWindowData != null)
                    {
                        // This should never be the case
                        if(LastWindowData.SamplesChannelList.Where(x => x).Count() == 0)
                        {
                            throw new Exception(ResourceMain.InternalError + GetType().Name + "." + MethodBase.GetCurrentMethod().Name + ": LastChannelsList count");
                        }
                        DrawSamplesWindow(LastWindowData);
                    }

                    // The redraw request is consumed here whether or not new data came.
                    DrawOscilloscope = false;

                    DrawGrid();
                    DrawChannelsOffsetAndTriggerLevel();
                }
                else
                {
                    // At most one screen's worth of samples is read per call. GetSamples lowers
                    // Size to the count actually read and fills in the channel mask those samples
                    // follow.
                    short[] Samples = new short[NumSamplesToGet];
                    uint Size = NumSamplesToGet;
                    bool[] SamplesChannelList = new bool[HardwareDefines.NumADChannels];
                    ContinuousAcquisition.GetSamples(Samples, ref Size, SamplesChannelList);

                    if(Size > 0)
                    {
                        DrawContinuousSamples(Samples, Size, SamplesChannelList);
                    }
                    // Neither new samples to draw nor redraw the oscilloscope screen
                    else if(!DrawOscilloscope)
                    {
                        return;
                    }

                    DrawGrid();
                    DrawChannelsOffsetAndTriggerLevel();
                    DrawOscilloscope = false;
                }
            }
            else
            {
                // Stopped: the screen is repainted from stored data on every call, regardless of
                // DrawOscilloscope.
                if(Mode == AcquisitionMode.Windowed)
                {
                    Erase();
                    if(LastWindowData != null)
                    {
                        // This should never be the case
                        if(LastWindowData.SamplesChannelList.Where(x => x).Count() == 0)
                        {
                            throw new Exception(ResourceMain.InternalError + GetType().Name + "." + MethodBase.GetCurrentMethod().Name + ": LastSampleChannelsStatus count");
                        }
                        DrawSamplesWindow(LastWindowData);
                    }
                    DrawGrid();
                    DrawChannelsOffsetAndTriggerLevel();
                }
                else
                {
                    Erase();
                    if(ContinuousSamples != null)
                    {
                        // Replay starts at index 0 so the stored samples are drawn again from the
                        // left edge, seeding the trace start as after a start.
                        ContinuousSamplesIndex = 0;
                        LastX = -1;
                        LastY = Enumerable.Repeat<int>(-1, HardwareDefines.NumADChannels).ToArray();
                        // The replayed samples are not new, so the filled count must not grow.
                        uint FilledCount = ContinuousSamplesFilledCount;
                        DrawContinuousSamples(ContinuousSamples, FilledCount, ContinuousSamplesChannelList);
                        ContinuousSamplesFilledCount = FilledCount;
                    }
                    DrawGrid();
                    DrawChannelsOffsetAndTriggerLevel();
                }
            }
        }

        /// <summary>
        /// Moves selectedChannel (0 to 3, or 4 for the trigger) to the last slot so its arrow is
        /// drawn on top, keeping the others in order. For example, {4,3,2,1,0} with 2 selected
        /// becomes {4,3,1,0,2}.
        /// </summary>
        public void PushChannelToTop(int selectedChannel)
        {
            int[] NewIndexTop = { 0, 0, 0, 0, selectedChannel };
            int NewIndexTopCount = 0;
            for(int i = 0; i <= 4; ++i)
            {
                // If is not the selected channel then put it in the next position
                if(selectedChannel != IndexTopList[i])
                {
                    NewIndexTop[NewIndexTopCount] = IndexTopList[i];
                    ++NewIndexTopCount;
                }
            }

            IndexTopList = NewIndexTop;
        }

        /// <summary>
        /// Windowed mode has no FIFO level to report and returns -1.
        /// </summary>
        public int GetBufferUsage()
        {
            if(Mode == AcquisitionMode.Windowed)
            {
                return -1;
            }

            return (int)ContinuousAcquisition.MaxFifoLevel;
        }

        public int GetBufferSize()
        {
            return HardwareDefines.GetAcquisitionDefines(Target.BoardMajor, Target.BoardMinor, Target.RTLRevision).FifoSize;
        }

        /// <summary>
        /// Counts whole 65-pixel divisions in the grid, minus one pixel for the closing line: a
        /// width of 700 gives (700 - 41) / 65 = 10.
        /// </summary>
        public uint GetNumTimeDivisions(int width)
        {
            return (uint)(width - LeftMargin - RightMargin - 1) / PixelsPerTimeDivision;
        }

        /// <summary>
        /// Same rule with 43-pixel divisions: a height of 400 gives (400 - 41) / 43 = 8.
        /// </summary>
        public uint GetNumVoltsDivisions(int height)
        {
            return (uint)(height - TopMargin - BottomMargin - 1) / PixelsPerVoltsDivision;
        }

        /// <summary>
        /// Returns false and changes nothing while running. Otherwise the old bitmap is disposed
        /// and replaced, so any reference to the previous DisplayBuffer is unusable afterwards.
        /// </summary>
        public bool ResizePanel(int width, int height)
        {
            if(Running)
            {
                return false;
            }

            Width = width;
            Height = height;
            GridWidth = Width - LeftMargin - RightMargin;
            GridHeight = Height - TopMargin - BottomMargin;
            DisplayBuffer.Dispose();
            DisplayBuffer = new Bitmap(width, height);

            NumTimeDivisions = GetNumTimeDivisions(Width);
            NumVoltsDivisions = GetNumVoltsDivisions(Height);

            UpdateDivisionsIntervals();

            NumSamplesToGet = NumSamplesPerDivision * NumTimeDivisions;

            return true;
        }

        private void Erase()
        {
            Graphics canvas = Graphics.FromImage(DisplayBuffer);

            canvas.Clear(Color.Black);

            canvas.Dispose();
        }

        /// <summary>
        /// Draws NumVoltsDivisions + 1 horizontal and NumTimeDivisions + 1 vertical dotted lines so
        /// both grid edges are closed. With height 400 and 8 divisions, VoltsInterval is 359 / 8 =
        /// 44.875 and the last line lands at 20 + 359 = 379, the bottom row of the grid.
        /// </summary>
        private void DrawGrid()
        {
            Graphics canvas = Graphics.FromImage(DisplayBuffer);

            Pen pen = new Pen(Color.Gray);
            pen.DashStyle = DashStyle.Dot;

            for(uint VoltDivision = 0; VoltDivision <= NumVoltsDivisions; ++VoltDivision)
            {
                canvas.DrawLine(pen, LeftMargin, (int)(TopMargin + VoltDivision * VoltsInterval), Width - RightMargin - 1, (int)(TopMargin + VoltDivision * VoltsInterval));
            }

            for(uint TimeDivision = 0; TimeDivision <= NumTimeDivisions; ++TimeDivision)
            {
                canvas.DrawLine(pen, (int)(LeftMargin + TimeDivision * TimeInterval), TopMargin, (int)(LeftMargin + TimeDivision * TimeInterval), Height - BottomMargin - 1);
            }

            pen.Dispose();
            canvas.Dispose();
        }

        /// <summary>
        /// Repaints the left margin black to wipe old arrows. It then draws one arrow per enabled
        /// channel at that channel's offset, and one for the trigger at TriggerLevel plus the
        /// trigger channel's offset, scaled by that channel's volts per division.
        /// </summary>
        private void DrawChannelsOffsetAndTriggerLevel()
        {
            int OffsetYCoord = 0;
            Graphics canvas = Graphics.FromImage(DisplayBuffer);
            SolidBrush Brush = new SolidBrush(Color.Black);

            canvas.FillRectangle(Brush, 0, 0, LeftMargin, Height);

            for(byte IndexTop = 0; IndexTop <= 4; ++IndexTop)
            {
                if(IndexTopList[IndexTop] == 4)
                {
                    if(TriggerChannel == -1)
                    {
                        continue;
                    }
                    OffsetYCoord = ConvertVoltsToYCoord(TriggerLevel + OffsetList[TriggerChannel], VoltsByDivisionList[TriggerChannel]);
                }
                else
                {
                    if(!ChannelList[IndexTopList[IndexTop]])
                    {
                        continue;
                    }
                    OffsetYCoord = ConvertVoltsToYCoord(OffsetList[IndexTopList[IndexTop]], VoltsByDivisionList[IndexTopList[IndexTop]]);
                }

                DrawArrow((byte)IndexTopList[IndexTop], OffsetYCoord);
            }

            Brush.Dispose();
            canvas.Dispose();
        }

        /// <summary>
        /// Draws a filled marker with its label in colour slot i, with the tip at the left grid
        /// edge at height offset. An offset above or below the grid moves the origin to that edge
        /// and rotates 270 or 90 degrees so the marker points up or down there. The offset is then
        /// zeroed because the transform already holds the position.
        /// </summary>
        private void DrawArrow(byte i, int offset)
        {
            int StringWidth = 11;

            Graphics canvas = Graphics.FromImage(DisplayBuffer);

            if(offset < TopMargin)
            {
                canvas.TranslateTransform((LeftMargin - (ArrowWidth + StringWidth) / 2), TopMargin + 1);
                canvas.RotateTransform(270);
                offset = 0;
            }
            else if(offset > Height - BottomMargin - 1)
            {
                canvas.TranslateTransform(LeftMargin - (ArrowWidth + StringWidth) / 2, Height - BottomMargin - 2);
                canvas.RotateTransform(90);
                offset = 0;
            }

            Point[] ArrowPoints;
            Point StrPoint;

            // P1 to P3 form the tip pointing right, and P4 to P6 outline the 11-pixel label box to
            // its left. P7 closes the shape one pixel below P1.
            Point P1 = new Point(LeftMargin - ArrowWidth, offset - ArrowHeight / 2);
            Point P2 = new Point(LeftMargin, offset);
            Point P3 = new Point(LeftMargin - ArrowWidth, offset + ArrowHeight / 2);
            Point P4 = P3;
            Point P5 = new Point(LeftMargin - ArrowWidth - StringWidth, offset + ArrowHeight / 2);
            Point P6 = new Point(LeftMargin - ArrowWidth - StringWidth, offset - ArrowHeight / 2);
            Point P7 = new Point(LeftMargin - ArrowWidth, offset - ArrowHeight / 2 + 1);
            if(HardwareDefines.GetOscilloscopeChannelLabels(Target.BoardMajor, Target.BoardMinor)[i].Length == 1)
            {
                StrPoint = new Point(3, offset - ArrowHeight / 2);
            }
            else
            {
                StrPoint = new Point(0, offset - ArrowHeight / 2);
            }

            ArrowPoints = new Point[] { P1, P2, P3, P4, P5, P6, P7 };

            SolidBrush SolidColor = new SolidBrush(ColorList[i]);
            Font LabelFont = new Font("Courier", 7, FontStyle.Bold);

            canvas.FillPolygon(SolidColor, ArrowPoints);
            canvas.DrawString(HardwareDefines.GetOscilloscopeChannelLabels(Target.BoardMajor, Target.BoardMinor)[i], LabelFont, Brushes.Black, StrPoint);

            LabelFont.Dispose();
            SolidColor.Dispose();
            canvas.Dispose();
        }

        /// <summary>
        /// Draws one captured window. Samples are interleaved by active channel. The first group
        /// only seeds each channel's start point at x = 0, and each later sample draws a line from
        /// its channel's previous point. Windows with no samples, or captured with fewer divisions
        /// than the screen now has, are not drawn.
        /// </summary>
        private void DrawSamplesWindow(WindowData windowData)
        {
            if(windowData.Samples.Count() < 1)
            {
                return;
            }

            if(windowData.NumTimeDivisions < NumTimeDivisions)
            {
                return;
            }

            Graphics canvas = Graphics.FromImage(DisplayBuffer);

            // Flips the y axis and moves the origin to the bottom-left of the grid, so y grows
            // upward; the clip keeps traces inside the grid.
            canvas.ScaleTransform(1, -1);
            canvas.TranslateTransform(0, -Height);
            canvas.TranslateTransform(LeftMargin, TopMargin);
            canvas.SetClip(new Rectangle(0, 0, GridWidth, GridHeight));

            double[] RealTimeSamples = Enumerable.Repeat<double>(0, HardwareDefines.NumADChannels).ToArray();
            int[] PlotX = Enumerable.Repeat<int>(0, HardwareDefines.NumADChannels).ToArray();
            int iNew;
            int[] PlotY = Enumerable.Repeat<int>(0, HardwareDefines.NumADChannels).ToArray();
            int jNew;

            double[] CenterY = Enumerable.Repeat<double>(0, HardwareDefines.NumADChannels).ToArray();
            double[] Gain = Enumerable.Repeat<double>(0, HardwareDefines.NumADChannels).ToArray();

            Pen TracePen = new Pen(Color.Red);
            // These per-trace arrays are indexed by position among active channels, not by
            // hardware channel number, matching the interleaving order of Samples.
            Color[] SamplesColorList = new Color[HardwareDefines.NumADChannels];
            double[] SamplesOffsetList = new double[HardwareDefines.NumADChannels];
            uint ActiveSamplesChannels = 0;
            byte SamplesActiveChannel = 0;

            // Find active samples channels
            for(byte i = 0; i < HardwareDefines.NumADChannels; ++i)
            {
                if(windowData.SamplesChannelList[i])
                {
                    SamplesColorList[ActiveSamplesChannels] = ColorList[i];
                    SamplesOffsetList[ActiveSamplesChannels] = OffsetList[i];

                    CenterY[ActiveSamplesChannels] = (GridHeight - 1) / 2.0;
                    // Gain maps NumVoltsDivisions / 2 divisions to half the grid height.
                    // GridHeight 360, 0.5 V/div and 8 divisions give 359 / 4 = 89.75 pixels per
                    // volt, so 1 V sits about 90 pixels above the centre.
                    Gain[ActiveSamplesChannels] = 2 * CenterY[ActiveSamplesChannels] / (VoltsByDivisionList[i] * NumVoltsDivisions);

                    // The offset is added in volts before scaling, so it shifts the trace by
                    // OffsetList / VoltsByDivision divisions.
                    RealTimeSamples[ActiveSamplesChannels] = (windowData.Samples[ActiveSamplesChannels] * CoeffAVolts) + CoeffBVolts + SamplesOffsetList[ActiveSamplesChannels];
                    PlotY[ActiveSamplesChannels] = (int)(RealTimeSamples[ActiveSamplesChannels] * Gain[ActiveSamplesChannels] + CenterY[ActiveSamplesChannels]);
                    ++ActiveSamplesChannels;
                }
            }

            // Spreads the whole screen time over GridWidth - 1 pixels: a width of 660 at 10
            // divisions of 0.05 s gives 659 / 0.5 = 1318 pixels per second.
            double PixelsPerSecond = (GridWidth - 1) / (NumTimeDivisions * SecByDivision);

            uint NumActiveChannels = (uint)windowData.SamplesChannelList.Where(x => x).Count();
            for(uint SamplesIndex = ActiveSamplesChannels; SamplesIndex < windowData.Samples.Count(); ++SamplesIndex)
            {
                TracePen.Color = SamplesColorList[SamplesActiveChannel];
                // Dividing the raw index by the channel count gives the time of its group, so all
                // channels share one time axis; with 2 channels, index 10 falls at 5 sampling
                // periods.
                iNew = (int)((PixelsPerSecond * SamplesIndex * windowData.SamplingTime) / NumActiveChannels);

                RealTimeSamples[SamplesActiveChannel] = (windowData.Samples[SamplesIndex] * CoeffAVolts) + CoeffBVolts + SamplesOffsetList[SamplesActiveChannel];
                jNew = (int)((RealTimeSamples[SamplesActiveChannel] * Gain[SamplesActiveChannel]) + CenterY[SamplesActiveChannel]);

                canvas.DrawLine(TracePen, PlotX[SamplesActiveChannel], PlotY[SamplesActiveChannel], iNew, jNew);

                PlotX[SamplesActiveChannel] = iNew;
                PlotY[SamplesActiveChannel] = jNew;

                ++SamplesActiveChannel;
                // Channel rotation follows the interleaving and wraps after the last active
                // channel.
                if(SamplesActiveChannel >= ActiveSamplesChannels)
                    SamplesActiveChannel = 0;
            }

            TracePen.Dispose();
            canvas.Dispose();
        }

        /// <summary>
        /// Draws newly arrived interleaved samples as a sweep that wraps at the right edge, storing
        /// each sample in the ContinuousSamples ring as it goes. x comes from the ring write index,
        /// so the ring and the screen stay in step. A strip ahead of the new data is cleared before
        /// drawing, so the previous sweep disappears just in front of the trace. After Stop, it is
        /// called with the ring itself to replay it.
        /// </summary>
        private void DrawContinuousSamples(short[] samples, uint size, bool[] channelList)
        {
            if(size == 0)
            {
                return;
            }

            Graphics canvas = Graphics.FromImage(DisplayBuffer);
            Pen TracePen = new Pen(Color.Red);

            canvas.ScaleTransform(1, -1);
            canvas.TranslateTransform(0, -Height);
            canvas.TranslateTransform(LeftMargin, TopMargin);
            canvas.SetClip(new Rectangle(0, 0, GridWidth, GridHeight));

            int NumActiveChannels = channelList.Where(x => x).Count();
            short Channel = 0;
            double CenterY = (GridHeight - 1) / 2.0;
            // Each channel's gain comes from its own volts per division.
            double[] Gain = VoltsByDivisionList.Select(v => 2 * CenterY / (v * NumVoltsDivisions)).ToArray();
            // Subtracting one sampling period puts the last ring group exactly on GridWidth - 1.
            // The ring holds NumTimeDivisions * 50 groups, and the last one starts at (N * 50 - 1)
            // * SecByDivision / 50 = N * SecByDivision - SamplingTime.
            double PixelsPerSecond = (GridWidth - 1) / (NumTimeDivisions * SecByDivision - ContinuousAcquisition.SamplingTime);
            uint SamplesIndex = 0;
            int ActiveChannel = 0;
            // Compacted list of enabled hardware channel numbers, in interleaving order.
            short[] ActiveChannelList = new short[HardwareDefines.NumADChannels];
            for(Channel = 0; Channel < HardwareDefines.NumADChannels; ++Channel)
            {
                if(channelList[Channel])
                {
                    ActiveChannelList[ActiveChannel] = Channel;
                    ++ActiveChannel;
                }
            }

            Channel = 0;
            // Seeding after Start or a replay: the first group gives each channel its starting y
            // at x = 0 without drawing anything. That group is stored in the ring, and the channel
            // mask is recorded for later replay.
            if(LastX == -1 && LastY[ActiveChannelList[Channel]] == -1)
            {
                for(Channel = 0; Channel < NumActiveChannels; ++Channel)
                {
                    double RealTimeSample = (samples[SamplesIndex] * CoeffAVolts) + CoeffBVolts + OffsetList[ActiveChannelList[Channel]];
                    LastY[ActiveChannelList[Channel]] = (int)((RealTimeSample * Gain[ActiveChannelList[Channel]]) + CenterY);

                    ContinuousSamples[ContinuousSamplesIndex] = samples[SamplesIndex];
                    if(++ContinuousSamplesIndex >= ContinuousSamples.Count())
                    {
                        ContinuousSamplesIndex = 0;
                    }
                    // Accumulate samples from previous and current drawing call
                    if(ContinuousSamplesFilledCount < ContinuousSamples.Count())
                    {
                        ++ContinuousSamplesFilledCount;
                    }
                    ++SamplesIndex;
                }

                LastX = 0;
                Array.Copy(channelList, ContinuousSamplesChannelList, HardwareDefines.NumADChannels);
            }

            Channel = 0;
            // x new coordinate of the samples start
            int NewX = LastX;

            // X is the screen position the final group of this call will reach. It is the ring
            // index after all remaining samples are written, stepped back one group and converted
            // to time and then pixels.
            int X = (int)(PixelsPerSecond * ((ContinuousSamplesIndex + size - SamplesIndex - NumActiveChannels) % ContinuousSamples.Count()) * ContinuousAcquisition.SamplingTime / NumActiveChannels);

            // The cleared strip runs from just after the last erase point up to X. The first call
            // after Start only records X, because Start already cleared the screen.
            bool EraseUpdatedZone = true;
            // Was erased somewhere in the screen
            if(LastXErased != -1)
            {
                // Was erased in the last zone that begins with the same position than the write offset starting point
                if(LastXErased == NewX)
                {
                    // Starting one pixel past the last drawn point keeps that point from being
                    // cleared; past the right edge this wraps to 0.
                    if(NewX < X)
                    {
                        ++NewX;
                    }
                    else if(NewX > X)
                    {
                        if(++NewX >= GridWidth)
                        {
                            NewX = 0;
                        }
                    }
                    // The write offset starting point did not move since last erased screen
                    else
                    {
                        // And the buffer is not filled so it is not necessary to erase again, the old samples will be overwritten by new
                        if(size < NumSamplesToGet / 2)
                        {
                            // Do not erase, wait for will be filled at least half screen size with samples to erase
                            EraseUpdatedZone = false;
                        }
                    }
                }
            }
            else
            {
                EraseUpdatedZone = false;
                LastXErased = X;
            }

            // Erase the write offset starting point
            if(EraseUpdatedZone)
            {
                if(NewX < X)
                {
                    SolidBrush Brush = new SolidBrush(Color.Black);
                    canvas.FillRectangle(Brush, NewX, 0, X - NewX + 1, GridHeight);
                    Brush.Dispose();
                }
                else if(NewX > X)
                {
                    // Wrapped case: clear from NewX to the right edge and from the left edge to X,
                    // with each width including its end pixel.
                    SolidBrush Brush = new SolidBrush(Color.Black);

                    if(NewX != GridWidth)
                    {
                        canvas.FillRectangle(Brush, NewX, 0, GridWidth - NewX + 1, GridHeight);
                    }
                    else
                    {
                        // One pixel wide that forthe FillRectangle function cannot be drawn so use DrawLine func
                        canvas.DrawLine(Pens.Black, NewX, 0, NewX, GridHeight);
                    }

                    if(X != 0)
                    {
                        canvas.FillRectangle(Brush, 0, 0, X + 1, GridHeight);
                    }
                    else
                    {
                        canvas.DrawLine(Pens.Black, 0, 0, 0, GridHeight);
                    }
                    Brush.Dispose();
                }
                else
                {
                    SolidBrush Brush = new SolidBrush(Color.Black);
                    // With no movement, a batch under half of NumSamplesToGet clears only column
                    // NewX, while a larger batch clears the whole grid.
                    if(size < NumSamplesToGet / 2)
                    {
                        canvas.DrawLine(Pens.Black, NewX, 0, NewX, GridHeight);
                    }
                    else
                    {
                        canvas.FillRectangle(Brush, 0, 0, GridWidth, GridHeight);
                    }
                    Brush.Dispose();
                }

                // The end of the cleared strip becomes the next starting point.
                LastXErased = X;
            }

            // No new samples to break the loop and finish the function execution
            if(SamplesIndex >= size)
            {
                TracePen.Dispose();
                canvas.Dispose();
                return;
            }

            do
            {
                TracePen.Color = ColorList[ActiveChannelList[Channel]];

                // Integer division turns the ring index into a group number, so all samples of a
                // group share one x; with 2 channels, ring indices 40 and 41 both map to group 20.
                int x = (int)(PixelsPerSecond * (ContinuousSamplesIndex / NumActiveChannels) * ContinuousAcquisition.SamplingTime);

                double RealTimeSample = (samples[SamplesIndex] * CoeffAVolts) + CoeffBVolts + OffsetList[ActiveChannelList[Channel]];
                int Y = (int)((RealTimeSample * Gain[ActiveChannelList[Channel]]) + CenterY);
                int NewPlotX;

                // An x smaller than LastX means the ring index wrapped since the last group, so
                // the segment is split across the two edges.
                if(LastX <= x)
                {
                    canvas.DrawLine(TracePen, LastX, LastY[ActiveChannelList[Channel]], x, Y);
                }
                else
                {
                    // There is space empty between the latest sample and the screen end
                    NewPlotX = GridWidth + x;
                    // With GridWidth 660, LastX 655 and x 3, this line ends at 663 and is clipped
                    // at the right edge, and the next one runs from -5 to 3.
                    canvas.DrawLine(TracePen, LastX, LastY[ActiveChannelList[Channel]], NewPlotX, Y);
                    // There is space empty between the screen begin to new sample byte x
                    NewPlotX = -(GridWidth - LastX);
                    canvas.DrawLine(TracePen, NewPlotX, LastY[ActiveChannelList[Channel]], x, Y);
                }

                LastY[ActiveChannelList[Channel]] = Y;

                ContinuousSamples[ContinuousSamplesIndex] = samples[SamplesIndex];
                if(++ContinuousSamplesIndex >= ContinuousSamples.Count())
                {
                    ContinuousSamplesIndex = 0;
                }
                if(ContinuousSamplesFilledCount < ContinuousSamples.Count())
                {
                    ++ContinuousSamplesFilledCount;
                }

                // LastX advances only after a group's last channel, so every channel in the group
                // draws from the same previous x.
                ++Channel;
                if(Channel >= NumActiveChannels)
                {
                    Channel = 0;
                    LastX = x;
                }

                ++SamplesIndex;
            } while(SamplesIndex < size);

            TracePen.Dispose();
            canvas.Dispose();
        }

        /// <summary>
        /// Maps volts to a bitmap y for the margin arrows, in plain bitmap coordinates with y
        /// growing down, unlike the flipped trace canvas. With height 400, 1 V/div and 8 divisions,
        /// the centre is 199.5 and the gain is 2 * (20 - 199.5) / 8 = -44.875, so 2 V gives y 109.
        /// </summary>
        private int ConvertVoltsToYCoord(double volts, double voltsByDivision)
        {
            double centerY = (TopMargin + Height - BottomMargin - 1) / 2.0;
            double gain = 2 * (TopMargin - centerY) / (voltsByDivision * NumVoltsDivisions);

            return (int)(gain * volts + centerY);
        }

        /// <summary>
        /// Pixel spacing between grid lines, kept as doubles and rounded per line in DrawGrid: 659
        /// / 10 = 65.9 for a width of 700.
        /// </summary>
        private void UpdateDivisionsIntervals()
        {
            TimeInterval = (Width - LeftMargin - RightMargin - 1.0) / NumTimeDivisions;
            VoltsInterval = (Height - TopMargin - BottomMargin - 1.0) / NumVoltsDivisions;
        }
    }
}
