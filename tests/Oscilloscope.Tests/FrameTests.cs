/*
 * Tests the frame layer: the CRC, ResponseTranslator on a hand-built escaped frame, and
 * ProtocolProcessor against a scripted board on a free port. The scripted board's replies, encoded
 * with Board.Send, arrive late or empty.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BoardStub;
using Xunit;

namespace Oscilloscope.Tests
{
    public class FrameTests
    {
        [Fact]
        public void EscapedReplyParsesAndVerifiesAndAChangedByteFailsTheCrc()
        {
            // CRC-16 check value of "123456789".
            Assert.Equal(0xBB3D, CRC.CRC16(Encoding.ASCII.GetBytes("123456789"), 9));

            // Noise, start token, sequence number 27 (its low byte escaped), status OK, a payload
            // byte equal to the end token (escaped), CRC 0x9746, end token.
            byte[] frame = { 0x55, 0xAA, 0x1B, 0xE4, 0x00, 0x00, 0x1B, 0x44, 0x46, 0x97, 0xBB };
            var translator = new ResponseTranslator();
            Assert.True(translator.ProcessResponseBytes(frame, (uint)frame.Length));
            // Parsing drops the noise and the tokens and undoes the escapes: 0xE4 and 0x44
            // complemented are 0x1B and 0xBB, just as Board.Send writes a byte b as the escape
            // token followed by ~b.
            Assert.Equal(new byte[] { 0x1B, 0x00, 0x00, 0xBB, 0x46, 0x97 }, translator.Response.Take((int)translator.RspSize));
            Assert.True(translator.VerifyCRC());
            // The sequence number comes from the first two bytes, low byte first: 0x1B, 0x00 is
            // 27.
            Assert.True(translator.VerifySequenceNumber(27));
            Assert.False(translator.VerifySequenceNumber(0));
            // Trim removes the two sequence bytes in front and the two CRC bytes behind, leaving
            // the status and the payload.
            translator.Trim();
            Assert.Equal(new byte[] { 0x00, 0xBB }, translator.Response.Take((int)translator.RspSize));

            // Byte 5 is the status byte; changing it from 0x00 to 0x01 must make the CRC check
            // fail.
            frame[5] = 0x01;
            translator.Reset();
            Assert.True(translator.ProcessResponseBytes(frame, (uint)frame.Length));
            Assert.False(translator.VerifyCRC());
        }

        /// <summary>
        /// A board on a free port that answers the n-th command with the n-th list of replies, each
        /// 100 ms after the last and echoing the command's sequence number; returns the processor
        /// connected to it.
        /// </summary>
        private static ProtocolProcessor ScriptedBoard(params byte[][][] replies)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint
            // below.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    foreach (byte[][] commandReplies in replies)
                    {
                        var command = new ResponseTranslator();
                        byte[] buffer = new byte[256];
                        int read;
                        // Reads until a whole command frame has been parsed; a read of 0 means the
                        // processor closed the link, and the script ends.
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0 && !command.ProcessResponseBytes(buffer, (uint)read))
                        {
                        }
                        if (read == 0)
                            break;
                        foreach (byte[] reply in commandReplies)
                        {
                            Thread.Sleep(100);
                            // A command frame parses like a reply, so Response[0] and [1] hold its
                            // sequence number, which the reply echoes.
                            Board.Send(stream, command.Response[0], command.Response[1], reply);
                        }
                    }
                }
                listener.Stop();
            }) { IsBackground = true }.Start();
            var processor = new ProtocolProcessor(ProtocolProcessor.MediaType.MediaTypeTCP, new KeepAliveThread(null));
            Assert.True(processor.Connect("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port));
            return processor;
        }

        [Fact]
        public void ALateReplyToTheLastCommandIsNotTakenForTheNext()
        {
            // Each reply is status 0 followed by a 4-byte type, low byte first: 1 and 2.
            byte[] typeOne = { 0, 1, 0, 0, 0 }, typeTwo = { 0, 2, 0, 0, 0 };
            // The first command gets replies at about 100 and 200 ms, but the processor returns
            // after the first one. The second reply, carrying the old sequence number, therefore
            // arrives before the answer to the second command. The test passes only if that late
            // reply is discarded.
            ProtocolProcessor processor = ScriptedBoard(new[] { typeOne, typeOne }, new[] { typeTwo });
            uint type = 0;
            Assert.Equal(ProtocolProcessor.ProtocolReponses.RSP_OK, processor.GetProtocolType(ref type));
            Assert.Equal(1u, type);
            Assert.Equal(ProtocolProcessor.ProtocolReponses.RSP_OK, processor.GetProtocolType(ref type));
            Assert.Equal(2u, type);
            processor.Disconnect();
        }

        [Fact]
        public void AnEmptyBatchOfContinuousSamplesCountsZero()
        {
            // The reply is status 0 and a 2-byte count of 0 with no samples, so count, passed in
            // as 16, must come back as 0.
            ProtocolProcessor processor = ScriptedBoard(new[] { new byte[] { 0, 0, 0 } });
            ushort count = 16;
            Assert.Equal(ProtocolProcessor.ProtocolReponses.RSP_OK, processor.GetContinuousSamples(ref count, new short[16]));
            Assert.Equal(0, count);
            processor.Disconnect();
        }
    }
}
