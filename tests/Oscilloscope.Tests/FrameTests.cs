using System.Linq;
using System.Text;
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
            Assert.Equal(new byte[] { 0x1B, 0x00, 0x00, 0xBB, 0x46, 0x97 }, translator.Response.Take((int)translator.RspSize));
            Assert.True(translator.VerifyCRC());
            Assert.True(translator.VerifySequenceNumber(27));
            Assert.False(translator.VerifySequenceNumber(0));
            translator.Trim();
            Assert.Equal(new byte[] { 0x00, 0xBB }, translator.Response.Take((int)translator.RspSize));

            frame[5] = 0x01;
            translator.Reset();
            Assert.True(translator.ProcessResponseBytes(frame, (uint)frame.Length));
            Assert.False(translator.VerifyCRC());
        }
    }
}
