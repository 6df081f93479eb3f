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
        /// Output A a sine of 1 V around 1.5 V; input 1A at 500 mV/div triggered at 1.5 V, as
        /// FormMain sets them, then Start and Update until the trace is in the grid.
        /// </summary>
        private void AcquireAndDraw(double frequency, double secByDivision)
        {
            using (Form form = new Form())
            {
                form.CreateControl();
                IntPtr handle = form.Handle;
                Connection connection = ConnectionTests.Connect();
                Assert.True(connection.CmdStartSignalGeneration(new[] { true, false }, new byte[] { 0, 0 }, new[] { frequency, 0 },
                    new[] { 1.0, 0 }, new[] { 1.5, 0 }, new[] { 0.5, 0 }, new[] { 0.0, 0 }));
                var oscilloscope = new Oscilloscope(723, 406, connection, connection.TargetVersion);
                oscilloscope.CallbackForm = form;
                oscilloscope.OnDisconnect = () => Assert.Fail("disconnected");
                oscilloscope.ChannelList[0] = true;
                oscilloscope.VoltsByDivisionList[0] = 0.5;
                oscilloscope.SecByDivision = secByDivision;
                oscilloscope.TriggerChannel = 0;
                oscilloscope.TriggerLevel = 1.5;
                oscilloscope.ColorList = new[] { Color.Red, Color.Yellow, Color.Violet, Color.Aqua, Color.White };

                oscilloscope.Start();
                bool drawn = ConnectionTests.WaitFor(() =>
                {
                    oscilloscope.Update();
                    return CountPixels(oscilloscope.DisplayBuffer, Color.Red) > 50;
                }, 10000);
                oscilloscope.Stop();
                connection.Disconnect();
                Assert.True(drawn);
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
            int count = 0;
            for (int x = 20; x < bitmap.Width - 20; x++)
                for (int y = 20; y < bitmap.Height - 20; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        count++;
            return count;
        }

        [Fact]
        public void WindowedModeDrawsTheTriggeredFrame()
        {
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
            fifo.GetSamples(samples, ref size, channels);
            Assert.Equal(new short[] { 1, 2, 3, 4 }, samples.Take((int)size));
            Assert.Equal(new[] { true, false, true, false }, channels);

            fifo.PutSamples(new short[] { 6, 7 }, 2);
            size = 8;
            fifo.GetSamples(samples, ref size, channels);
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
            Assert.Equal(2, queue.GetLastFilledWindow().Samples[0]);
            Assert.Null(queue.GetFilledWindow());
            using (new System.Threading.Timer(_ => stop.Set(), null, 2000, Timeout.Infinite))
                Assert.NotNull(queue.GetEmptyWindow(stop));
        }
    }
}
