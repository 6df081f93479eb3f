using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using BoardStub;
using Xunit;

namespace Oscilloscope.Tests
{
    public class AcquisitionTests : IDisposable
    {
        private readonly Board Board = new Board(IPAddress.Loopback, 2, 0);

        public AcquisitionTests()
        {
            Board.Start();
        }

        public void Dispose()
        {
            Board.Stop();
        }

        /// <summary>
        /// Output A a sine of 1 V around 1.5 V; input 1A at 1 V/div triggered at 1.5 V and input 2A,
        /// which reads output A too, at 2 V/div, as FormMain sets them, then Start and Update until
        /// the trace is in the grid. Each trace is scaled by its own volts/div.
        /// </summary>
        private void AcquireAndDraw(double frequency, double secByDivision)
        {
            using (Form form = new Form())
            {
                form.CreateControl();
                // Reading Handle forces the native window to be created, because Control.Invoke
                // and BeginInvoke fail on a control that has no handle, and this form is used as
                // CallbackForm.
                IntPtr handle = form.Handle;
                Connection connection = ConnectionTests.Connect();
                // Only output A is on, so the signal swings from 0.5 V to 2.5 V, inside the 0 to
                // 3.3 V converter range, and is never clipped.
                Assert.True(connection.CmdStartSignalGeneration(new[] { true, false }, new byte[] { 0, 0 }, new[] { frequency, 0 },
                    new[] { 1.0, 0 }, new[] { 1.5, 0 }, new[] { 0.5, 0 }, new[] { 0.0, 0 }));
                var oscilloscope = new Oscilloscope(723, 406, connection, connection.TargetVersion);
                oscilloscope.CallbackForm = form;
                oscilloscope.OnDisconnect = () => Assert.Fail("disconnected");
                oscilloscope.ChannelList[0] = oscilloscope.ChannelList[1] = true;
                oscilloscope.VoltsByDivisionList[0] = 1;
                oscilloscope.VoltsByDivisionList[1] = 2;
                oscilloscope.SecByDivision = secByDivision;
                oscilloscope.TriggerChannel = 0;
                oscilloscope.TriggerLevel = 1.5;
                oscilloscope.ColorList = new[] { Color.Red, Color.Yellow, Color.Violet, Color.Aqua, Color.White };

                oscilloscope.Start();
                // Each round calls Update and then counts yellow pixels; more than 150 means the
                // second channel's trace is in the grid.
                bool drawn = ConnectionTests.WaitFor(() =>
                {
                    oscilloscope.Update();
                    return CountPixels(oscilloscope.DisplayBuffer, Color.Yellow) > 150;
                }, 10000);
                oscilloscope.Stop();
                connection.Disconnect();
                Assert.True(drawn);
                // The same 2 V peak-to-peak signal spans 2 divisions at 1 V/div but only 1
                // division at 2 V/div, so red is twice as tall as yellow; 3 pixels of slack absorb
                // rounding.
                Assert.InRange(Extent(oscilloscope.DisplayBuffer, Color.Red) - 2 * Extent(oscilloscope.DisplayBuffer, Color.Yellow), -3, 3);
                // Each redraw after Stop replays the stored samples and draws the same trace again.
                int stoppedPixels = CountPixels(oscilloscope.DisplayBuffer, Color.Red);
                for (int redraw = 0; redraw < 2; redraw++)
                {
                    oscilloscope.Update();
                    Assert.Equal(stoppedPixels, CountPixels(oscilloscope.DisplayBuffer, Color.Red));
                }
            }
        }

        private static int CountPixels(Bitmap bitmap, Color color)
        {
            return Rows(bitmap, color).Count();
        }

        /// <summary>The height of a colour's trace: its lowest row less its highest.</summary>
        private static int Extent(Bitmap bitmap, Color color)
        {
            // DefaultIfEmpty makes an absent colour give 0 instead of throwing; y grows downward,
            // so Max is the lowest row on screen.
            return Rows(bitmap, color).DefaultIfEmpty().Max() - Rows(bitmap, color).DefaultIfEmpty().Min();
        }

        /// <summary>The row of each pixel of the colour inside the grid.</summary>
        private static System.Collections.Generic.IEnumerable<int> Rows(Bitmap bitmap, Color color)
        {
            for (int x = 21; x < bitmap.Width - 20; x++)
                for (int y = 20; y < bitmap.Height - 20; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        yield return y;
        }

        [Fact]
        public void WindowedModeDrawsTheTriggeredFrame()
        {
            // A 1 kHz sine has a 1 ms period, which covers 5 divisions at 0.2 ms per division.
            AcquireAndDraw(1000, 0.0002);
        }

        [Fact]
        public void ContinuousModeDrawsTheSweep()
        {
            AcquireAndDraw(1, 0.2);
        }

        [Fact]
        public void ConversionCoefficientsMapTheConverterRangeToVolts()
        {
            Connection connection = ConnectionTests.Connect();
            double a = 0, b = 0;
            connection.GetConversionCoeffs(ref a, ref b);
            connection.Disconnect();
            // Volts are a*counts+b, and both checks hold only for b = 0 and a = 3.3/4095, about
            // 0.000806.
            Assert.Equal(0.0, 0 * a + b, 9);
            Assert.Equal(3.3, 4095 * a + b, 9);
        }

        [Fact]
        public void SamplesFifoHandsOutWholeChannelGroupsAndKeepsAPartialOne()
        {
            var fifo = new SamplesFIFO();
            fifo.Reset(new[] { true, false, true, false });
            fifo.PutSamples(new short[] { 1, 2, 3, 4, 5 }, 5);
            short[] samples = new short[8];
            bool[] channels = new bool[4];
            uint size = 8;
            // size goes in as the room available and comes back as the count taken. With channels
            // 0 and 2 on, samples form pairs, so only the whole pairs 1 to 4 leave and 5 waits for
            // the next call.
            fifo.GetSamples(samples, ref size, channels);
            Assert.Equal(new short[] { 1, 2, 3, 4 }, samples.Take((int)size));
            Assert.Equal(new[] { true, false, true, false }, channels);

            fifo.PutSamples(new short[] { 6, 7 }, 2);
            size = 8;
            fifo.GetSamples(samples, ref size, channels);
            // 5 and the new 6 complete a pair, while 7 stays behind.
            Assert.Equal(new short[] { 5, 6 }, samples.Take((int)size));
        }

        [Fact]
        public void WindowQueueHandsOutTheNewestWindowAndRecyclesTheOlder()
        {
            var queue = new SamplesWindowQueue();
            queue.SetNumSamples(1);
            var stop = new EventWaitHandle(false, EventResetMode.ManualReset);
            for (short i = 1; i <= 2; i++)
            {
                queue.GetEmptyWindow(stop).Samples[0] = i;
                queue.PutFilledWindow();
            }
            // Of the two filled windows, the newest (holding 2) comes back and the older is
            // recycled, so no filled window remains.
            Assert.Equal(2, queue.GetLastFilledWindow().Samples[0]);
            Assert.Null(queue.GetFilledWindow());
            // stop is set after 2 s; a non-null result shows that an empty window was handed out.
            using (new System.Threading.Timer(_ => stop.Set(), null, 2000, Timeout.Infinite))
                Assert.NotNull(queue.GetEmptyWindow(stop));
        }
    }
}
