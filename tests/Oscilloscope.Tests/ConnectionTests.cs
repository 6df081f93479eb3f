using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using BoardStub;
using Xunit;

namespace Oscilloscope.Tests
{
    public class ConnectionTests : IDisposable
    {
        /// <summary>
        /// Not readonly: the protocol test swaps in a 1.1 board, and Dispose then stops that one.
        /// </summary>
        private Board Board = new Board(IPAddress.Loopback, 2, 0);

        public ConnectionTests()
        {
            Board.Start();
        }

        public void Dispose()
        {
            Board.Stop();
        }

        internal static Connection Connect()
        {
            var connection = new Connection { Address = "127.0.0.1", TargetVersion = new TargetVersion { BoardMajor = 2, BoardMinor = 0 } };
            Assert.True(connection.Connect());
            return connection;
        }

        /// <summary>Pumps the UI messages until the condition holds or the time runs out.</summary>
        internal static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            bool holds;
            // The condition is checked before the clock, so one that already holds returns at once
            // without pumping; at 20 ms per round, 10000 ms allows at most about 500 rounds.
            while (!(holds = condition()) && watch.ElapsedMilliseconds < milliseconds)
            {
                // DoEvents runs messages queued for this thread, which the test thread would
                // otherwise never process while it loops.
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return holds;
        }

        /// <summary>Runs the action, closing each message box that it shows; returns their captions.</summary>
        internal static List<string> AnsweringMessageBoxes(Action action)
        {
            var boxes = new List<Form>();
            // A Windows Forms timer ticks on this thread only while messages are pumped; a shown
            // MessageBox runs its own modal loop, so ticks arrive while it is open.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Forms already in boxes are skipped, so a box that is still closing is not
                    // closed and recorded twice.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().DeclaringType == typeof(MessageBox) && !boxes.Contains(f)).ToArray())
                    {
                        boxes.Add(box);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return boxes.Select(box => box.Text).ToList();
        }

        [Fact]
        public void ConnectVerifiesTheBoardAndKeepsWhatItReported()
        {
            Connection connection = Connect();
            Assert.True(connection.Connected);
            TargetVersion target = connection.TargetVersion;
            Assert.Equal(new byte[] { 1, 2, 3, 2, 0, 1 },
                new[] { target.FirmwareMajor, target.FirmwareMinor, target.FirmwareRevision, target.BoardMajor, target.BoardMinor, target.RTLRevision });
            connection.Disconnect();
            Assert.False(connection.Connected);
        }

        [Fact]
        public void KeepAliveReportsTheLostBoardOnce()
        {
            int disconnects = 0;
            using (Form form = new Form())
            {
                form.CreateControl();
                IntPtr handle = form.Handle;
                Connection connection = Connect();
                connection.CallbackForm = form;
                connection.OnDisconnect = () => disconnects++;
                // Stopping the board closes the client socket, so the next keep-alive fails; the
                // report arrives through the form, which WaitFor pumps.
                Board.Stop();
                Assert.True(WaitFor(() => disconnects > 0, 30000));
                Assert.False(connection.Connected);
                // Pumping for another 500 ms gives a second report time to appear.
                WaitFor(() => false, 500);
                Assert.Equal(1, disconnects);
                connection.Disconnect();
                Board.Start();
            }
        }

        [Fact]
        public void AddressChangeMovesTheBoardAndANonLocalAddressIsRefused()
        {
            Connection connection = Connect();
            Assert.False(connection.CmdSetNewIpAddress(IPAddress.Parse("192.0.2.1")));
            Assert.True(connection.CmdSetNewIpAddress(IPAddress.Parse("127.0.0.2")));
            connection.Disconnect();
            // The board moves only after replying and closing this client, so its address changes
            // a moment later.
            Assert.True(WaitFor(() => Board.Address.Equals(IPAddress.Parse("127.0.0.2")), 2000));
            var moved = new Connection { Address = "127.0.0.2", TargetVersion = new TargetVersion { BoardMajor = 2, BoardMinor = 0 } };
            Assert.True(moved.Connect());
            moved.Disconnect();
        }

        [Fact]
        public void ProtocolProcessorReportsAnotherBoardAndFailsWithoutALink()
        {
            var processor = new ProtocolProcessor(ProtocolProcessor.MediaType.MediaTypeTCP, new KeepAliveThread(null));
            uint type = 0;
            // Before Connect there is no link, so the command fails with a communication error.
            Assert.Equal(ProtocolProcessor.ProtocolReponses.RSP_COMMUNICATION_ERROR, processor.GetProtocolType(ref type));

            Board.Stop();
            // Same port but another version, so GetTargetVersion must report 1.1.
            Board = new Board(IPAddress.Loopback, 1, 1);
            Board.Start();
            Assert.True(processor.Connect("127.0.0.1", (ushort)5000));
            Assert.Equal(ProtocolProcessor.ProtocolReponses.RSP_OK, processor.GetProtocolType(ref type));
            Assert.Equal(ProtocolProcessor.ProtocolID, type);
            var target = new TargetVersion();
            Assert.Equal(ProtocolProcessor.ProtocolReponses.RSP_OK, processor.GetTargetVersion(ref target));
            Assert.Equal(1, target.BoardMajor);
            Assert.Equal(1, target.BoardMinor);
            processor.Disconnect();
        }
    }
}
