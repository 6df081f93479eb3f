/*
 * Tests the signal generator against a stub board listening on the loopback address, both directly
 * and through the main window. Each board is started before any connection is made and stopped in
 * a finally block, so a failing assertion still releases it for the next test. ReadInput1A reads
 * back what output A is driving by running a short continuous acquisition on input 1A and
 * requiring a steady level. The drawing test runs without a board and compares the yellow pixels
 * that each signal type leaves in the display buffer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using BoardStub;
using Xunit;

namespace Oscilloscope.Tests
{
    public class SignalGeneratorTests
    {
        [Fact]
        public void StartDrivesTheBoardOutputsAndStopClearsThem()
        {
            var board = new Board(IPAddress.Loopback, 2, 0);
            board.Start();
            try
            {
                Connection connection = ConnectionTests.Connect();
                var generator = new SignalGenerator(400, 200, connection);
                generator.ChannelList[0] = true;
                generator.TypeList[0] = (byte)SignalType.SQUARE;
                generator.FrequencyList[0] = 1;
                generator.OffsetList[0] = 1.0;
                generator.DutyCycleList[0] = 0.5;
                Assert.True(generator.Start());
                // With a square wave on output A at frequency 1, offset 1.0 and duty cycle 0.5,
                // input 1A must read 1241.
                Assert.Equal(1241, ReadInput1A(connection));
                Assert.True(generator.Stop());
                // Stopping the generator must bring output A back to a reading of 0.
                Assert.Equal(0, ReadInput1A(connection));
                connection.Disconnect();
            }
            finally
            {
                board.Stop();
            }
        }

        [Fact]
        public void UncheckingTheLastOutputOfTheRunningGeneratorStopsItWithOneWarning()
        {
            FormMain form = FormMainTests.Open();
            TargetVersion target = FormMainTests.Field<ShadowMemory>(form, "ShadowMemory").Target;
            // The stub board reports the board version that the form's ShadowMemory targets, so
            // the form accepts the connection.
            var board = new Board(IPAddress.Loopback, target.BoardMajor, target.BoardMinor);
            board.Start();
            var outputs = FormMainTests.Field<CheckedListBox>(form, "CheckedListBoxOutputChannel");
            // These checked states are put back in the finally block, so the form's output
            // selection ends as it started.
            bool[] wereChecked = { outputs.GetItemChecked(0), outputs.GetItemChecked(1) };
            List<string> warnings;
            bool running;
            try
            {
                // Address is private, so it is set through reflection to point the Connect button
                // at the stub board.
                typeof(FormMain).GetField("Address", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, "127.0.0.1");
                FormMainTests.Field<ToolStripButton>(form, "ToolStripButtonConnect").PerformClick();
                FormMainTests.Field<TabControl>(form, "TabControlMain").SelectedIndex = 1;
                outputs.SetItemChecked(0, true);
                outputs.SetItemChecked(1, false);
                FormMainTests.Field<ToolStripButton>(form, "ToolStripButtonStart").PerformClick();
                Assert.True(FormMainTests.Field<bool>(form, "SignalGeneratorRunning"));

                // Output 0 is the only checked output and the generator is running, so unchecking
                // it is the case under test; the message boxes it raises are answered and their
                // result is kept.
                warnings = ConnectionTests.AnsweringMessageBoxes(() => outputs.SetItemChecked(0, false));
                running = FormMainTests.Field<bool>(form, "SignalGeneratorRunning");
            }
            finally
            {
                // Restoring the checked states can raise message boxes of its own, so they are
                // answered here as well.
                ConnectionTests.AnsweringMessageBoxes(() =>
                {
                    outputs.SetItemChecked(0, wereChecked[0]);
                    outputs.SetItemChecked(1, wereChecked[1]);
                    form.Close();
                });
                board.Stop();
            }
            // The assertions run after cleanup, and they expect exactly one missing-channel
            // warning and a stopped generator.
            Assert.Equal(new[] { ResourceMain.MissingChannelCaption }, warnings);
            Assert.False(running);
        }

        /// <summary>Input 1A, which reads output A, through the board's continuous acquisition.</summary>
        private static short ReadInput1A(Connection connection)
        {
            double effective = 0;
            // Only the first of the four inputs is acquired. The call fills in effective and must
            // succeed.
            Assert.True(connection.CmdStartContinuousAcquisition(new[] { true, false, false, false }, 0.001, ref effective));
            short[] samples = new short[16];
            ushort count = 16;
            Assert.True(ConnectionTests.WaitFor(() =>
            {
                // count is reset before every poll because each call overwrites it with the number
                // of samples it returned.
                count = 16;
                return connection.CmdGetContinuousSamples(ref count, samples) == ProtocolProcessor.ProtocolReponses.RSP_OK;
            }, 2000));
            Assert.True(connection.CmdStopAcquisition());
            // Only the count samples that were filled in are compared, and they must all equal the
            // first one.
            Assert.All(samples.Take(count), s => Assert.Equal(samples[0], s));
            return samples[0];
        }

        [Fact]
        public void DrawSignalsDrawsEachTypeInTheChannelColour()
        {
            // The connection is never opened, since DrawSignals only renders into DisplayBuffer.
            var generator = new SignalGenerator(400, 200, new Connection());
            generator.ChannelList[1] = true;
            generator.DutyCycleList[1] = 0.25;
            var shapes = new System.Collections.Generic.List<string>();
            foreach (SignalType type in Enum.GetValues(typeof(SignalType)))
            {
                generator.TypeList[1] = (byte)type;
                generator.DrawSignals();
                Bitmap bitmap = generator.DisplayBuffer;
                // Each pixel becomes '1' when it is yellow, which is channel 1's colour, and '0'
                // otherwise, so the string is a fingerprint of the drawn shape.
                string shape = string.Concat(Enumerable.Range(0, bitmap.Width * bitmap.Height)
                    .Select(i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).ToArgb() == Color.Yellow.ToArgb() ? '1' : '0'));
                Assert.Contains('1', shape);
                shapes.Add(shape);
            }
            // Each signal type must draw a different shape, so the three values of SignalType give
            // three distinct strings.
            Assert.Equal(3, shapes.Distinct().Count());

            // 3 is outside the SignalType values, and DrawSignals must throw exactly Exception for
            // it.
            generator.TypeList[1] = 3;
            Assert.Throws<Exception>(() => generator.DrawSignals());
        }
    }
}
