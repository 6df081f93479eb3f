/*
 * Keeps per-channel output waveform settings, sends them to the board through the Connection to
 * start or stop generation, and draws a one-period preview of each enabled channel into an
 * off-screen bitmap. Callers fill the public arrays by channel index before calling Start.
 * DrawSignals clears the bitmap, draws each enabled channel by its type byte, and puts the dotted
 * frame back on top.
 */
using System;
using System.Drawing; // Color, Pen, SystemPens
using System.Drawing.Drawing2D; // DashStyle
using System.Reflection; // MethodBase
using System.Linq; // Enumerable

namespace Oscilloscope
{
    /// <summary>
    /// The ComboBoxType index and the type byte that SignalGenerator draws and sends.
    /// </summary>
    enum SignalType { SINE, SQUARE, TRIANGULAR }

    class SignalGenerator
    {
        private const int LeftMargin = 20;
        private const int RightMargin = 20;
        private const int TopMargin = 20;
        private const int BottomMargin = 20;

        public Bitmap DisplayBuffer { get; private set; }

        public double WindowTime { get; set; }
        public double TriggerLevel { get; set; }

        // Signal Type
        // 0 = Sine
        // 1 = Square
        // 2 = Triangular

        public bool[] ChannelList { get; set; }
        /// <summary>
        /// Each byte is cast to SignalType when drawing; a value above 2 makes DrawSignals throw.
        /// </summary>
        public byte[] TypeList { get; set; }
        public double[] FrequencyList { get; set; }
        public double[] AmplitudeList { get; set; }
        public double[] OffsetList { get; set; }
        public double[] DutyCycleList { get; set; }
        public double[] PhaseList { get; set; }

        public Color[] ColorList { get; set; }

        /// <summary>
        /// Set only after the board accepts the start command, so Stop can skip the stop command
        /// when nothing was started.
        /// </summary>
        private bool Running;

        private int Width;
        private int Height;

        private Connection Connection;

        public SignalGenerator(int w, int h, Connection connection)
        {
            Width = w;
            Height = h;

            DisplayBuffer = new Bitmap(w, h);

            DrawGrid();

            this.Connection = connection;

            ChannelList = Enumerable.Repeat(false, HardwareDefines.NumDAChannels).ToArray();
            TypeList = Enumerable.Repeat((byte)0, HardwareDefines.NumDAChannels).ToArray();
            FrequencyList = Enumerable.Repeat(0.0, HardwareDefines.NumDAChannels).ToArray();
            AmplitudeList = Enumerable.Repeat(0.0, HardwareDefines.NumDAChannels).ToArray();
            OffsetList = Enumerable.Repeat(0.0, HardwareDefines.NumDAChannels).ToArray();
            DutyCycleList = Enumerable.Repeat(0.0, HardwareDefines.NumDAChannels).ToArray();
            PhaseList = Enumerable.Repeat(0.0, HardwareDefines.NumDAChannels).ToArray();
            // An array initializer with an explicit size needs a constant size equal to its
            // element count, so this compiles only while NumDAChannels is a constant 2.
            ColorList = new Color[HardwareDefines.NumDAChannels] { Color.Red, Color.Yellow };
        }

        public bool Start()
        {
            if (Connection.CmdStartSignalGeneration(ChannelList, TypeList, FrequencyList,
                AmplitudeList, OffsetList, DutyCycleList, PhaseList) == false)
            {
                return false;
            }

            Running = true;
            return true;
        }

        public bool Stop()
        {
            if (Running == false)
            {
                return true;
            }

            // Cleared before the command is sent, so a failed stop still counts as stopped and a
            // later Stop returns true without resending.
            Running = false;
            return Connection.CmdStopSignalGeneration();
        }

        private void DrawGrid()
        {
            Graphics g = Graphics.FromImage(DisplayBuffer);

            Pen pen = new Pen(Color.Gray);
            pen.DashStyle = DashStyle.Dot;
            g.DrawLine(pen, LeftMargin, TopMargin, Width - LeftMargin - 1, TopMargin);
            g.DrawLine(pen, LeftMargin, Height - BottomMargin - 1, Width - LeftMargin - 1, Height - BottomMargin - 1);
            g.DrawLine(pen, LeftMargin, TopMargin, LeftMargin, Height - BottomMargin - 1);
            g.DrawLine(pen, Width - LeftMargin - 1, TopMargin, Width - LeftMargin - 1, Height - BottomMargin - 1);

            pen.Dispose();
            g.Dispose();
        }

        public void DrawSine(ref Graphics g, int channel)
        {
            // With Height 200, midHeight is (200 - 20 + 20 - 1) / 2 = 99.5 and halfHeight is 21 -
            // 99.5 = -78.5; the negative factor makes positive values go up, putting the peak at
            // row 21 and the trough at row 178.
            double midHeight = (Height - BottomMargin + TopMargin - 1) / 2.0;
            double halfHeight = TopMargin + 1 - midHeight;

            int pixelsHor = Width - RightMargin - LeftMargin - 2;

            for (int k = 0; k < pixelsHor; k++)
            {
                // Dividing by pixelsHor - 1 maps the first and last columns to 0 and 2π, so
                // exactly one full period is drawn.
                double radiansHor = 2.0 * Math.PI * k / (pixelsHor - 1);
                double signal = Math.Sin(radiansHor);
                int pixelX = k + LeftMargin + 1;
                int pixelY = (int)(halfHeight * (signal) + midHeight);
                // Writes straight into the bitmap with SetPixel rather than through g, one point
                // per column with no connecting lines.
                DisplayBuffer.SetPixel(pixelX, pixelY, ColorList[channel]);
            }
        }

        public void DrawSquare(ref Graphics g, int channel)
        {
            Pen pen = new Pen(ColorList[channel]);

            // The low part spans (1 - duty) of the width, so duty is the high fraction at the
            // right; with Width 200 and duty 0.25, periodPixels is (int)(157 × 0.75) = 117 and the
            // rising edge is at x 138.
            int periodPixels = (int)((Width - RightMargin - LeftMargin - 3) * (1.0 - DutyCycleList[channel]));

            g.DrawLine(pen, LeftMargin + 1, Height - BottomMargin - 2, LeftMargin + 1 + periodPixels, Height - BottomMargin - 2);
            g.DrawLine(pen, LeftMargin + 1 + periodPixels, Height - BottomMargin - 2, LeftMargin + 1 + periodPixels, TopMargin + 1);
            g.DrawLine(pen, LeftMargin + 1 + periodPixels, TopMargin + 1, Width - RightMargin - 2, TopMargin + 1);
            pen.Dispose();
        }

        public void DrawTriangular(ref Graphics g, int channel)
        {
            Pen pen = new Pen(ColorList[channel]);
            // The peak sits at the duty fraction of the width; with Width 200 and duty 0.5 it is
            // (int)(157 × 0.5) = 78 pixels in, at x 99.
            int periodPixels = (int)((Width - RightMargin - LeftMargin - 3) * DutyCycleList[channel]);
                
            g.DrawLine(pen, LeftMargin + 1, Height - BottomMargin - 2, LeftMargin + 1 + periodPixels, TopMargin + 1);
            g.DrawLine(pen, LeftMargin + 1 + periodPixels, TopMargin + 1, Width - RightMargin - 2, Height - BottomMargin - 2);
            pen.Dispose();
        }

        public void DrawSignals()
        {
            Graphics g = Graphics.FromImage(DisplayBuffer);
            // Wipes old traces and the old frame; DrawGrid runs after the traces so the frame is
            // drawn over them.
            g.Clear(Color.Black);

            for (int k = 0; k < HardwareDefines.NumDAChannels; k++)
            {
                if (ChannelList[k] == false)
                {
                    continue;
                }

                switch ((SignalType)TypeList[k])
                {
                    case SignalType.SINE:
                        DrawSine(ref g, k);
                        break;
                    case SignalType.SQUARE:
                        DrawSquare(ref g, k);
                        break;
                    case SignalType.TRIANGULAR:
                        DrawTriangular(ref g, k);
                        break;
                    default:
                        throw new Exception(ResourceMain.InternalError + GetType().Name + "." + MethodBase.GetCurrentMethod().Name + ": switch (ComboBoxType.SelectedIndex)");
                }
            }

            g.Dispose();

            DrawGrid();
        }

        public bool ResizePanel(int width, int height)
        {
            Width = width;
            Height = height;

            // The new bitmap is empty, without even the frame, until DrawSignals runs again with
            // the updated Width and Height.
            DisplayBuffer.Dispose();
            DisplayBuffer = new Bitmap(width, height);

            return true;
        }
    }
}
