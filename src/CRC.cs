using System;

namespace Oscilloscope
{
    /// <summary>
    /// CRC-16 (polynomial 0x8005, reflected as 0xA001, initial value 0), the frame check over the
    /// sequence number and the payload.
    /// </summary>
    static class CRC
    {
        public static UInt16 CRC16(byte[] buffer, uint size)
        {
            UInt16 crc = 0;
            for (uint i = 0; i < size; i++)
            {
                crc ^= buffer[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (UInt16)((crc >> 1) ^ 0xA001) : (UInt16)(crc >> 1);
                }
            }
            return crc;
        }
    }
}
