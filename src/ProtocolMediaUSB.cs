/*
 * Fills the USB media slot with a ProtocolMedia whose four operations all throw
 * NotSupportedException, so choosing USB media fails as soon as the link is opened.
 */
using System;

namespace Oscilloscope
{
    class ProtocolMediaUSB : ProtocolMedia
    {
        public override bool Connect(object[] parameters)
        {
            throw new NotSupportedException();
        }

        public override void Disconnect()
        {
            throw new NotSupportedException();
        }

        public override bool Send(byte[] command, uint cmdSize)
        {
            throw new NotSupportedException();
        }

        public override bool Receive(byte[] response, ref uint rspSize)
        {
            throw new NotSupportedException();
        }
    }
}
