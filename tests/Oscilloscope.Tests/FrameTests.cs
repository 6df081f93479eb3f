using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Oscilloscope.Tests
{
    public class FrameTests
    {
        [Fact]
        public void EscapedReplyParsesAndVerifiesAndAChangedByteFailsTheCrc()
        {
            // Sequence number 27 (its low byte is the escape token), status OK, a payload byte
            // equal to the end token, then the CRC; noise before the start token is skipped.
            byte[] body = { 0x1B, 0x00, 0x00, 0xBB, 0, 0 };
            BitConverter.GetBytes(CRC.CRC16(body, 4)).CopyTo(body, 4);
            var frame = new List<byte> { 0x55, Constants.DATA_START_TOKEN };
            foreach (byte b in body)
            {
                if (b == Constants.DATA_START_TOKEN || b == Constants.DATA_END_TOKEN || b == Constants.DATA_ESCAPE_TOKEN)
                    frame.AddRange(new[] { Constants.DATA_ESCAPE_TOKEN, (byte)~b });
                else
                    frame.Add(b);
            }
            frame.Add(Constants.DATA_END_TOKEN);
            byte[] bytes = frame.ToArray();

            var translator = new ResponseTranslator();
            Assert.True(translator.ProcessResponseBytes(bytes, (uint)bytes.Length));
            Assert.Equal(body, translator.Response.Take((int)translator.RspSize));
            Assert.True(translator.VerifyCRC());
            Assert.True(translator.VerifySequenceNumber(27));
            Assert.False(translator.VerifySequenceNumber(0));
            translator.Trim();
            Assert.Equal(new byte[] { 0x00, 0xBB }, translator.Response.Take((int)translator.RspSize));

            bytes[5] = 0x01;
            translator.Reset();
            Assert.True(translator.ProcessResponseBytes(bytes, (uint)bytes.Length));
            Assert.False(translator.VerifyCRC());
        }
    }
}
