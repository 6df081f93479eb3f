/*
 * Decodes the bytes coming back from the medium into one reply frame, using a small state machine
 * fed chunk by chunk. ProcessResponseBytes waits for a start token, un-escapes the bytes that
 * follow into Response, and reports when an end token has been seen. VerifyCRC and
 * VerifySequenceNumber then check the frame, and Trim strips the sequence number and check bytes,
 * leaving the status and payload at the front. ExecuteCommand calls Reset before each reply and
 * runs the checks before Trim, because each check reads the untrimmed layout.
 */
using System;

namespace Oscilloscope
{
    /****************************************************************************/
    class ResponseTranslator
    {
        bool WaitingStartByte = true;
        bool EscapeMode;

        public byte[] Response = new byte[Constants.DATA_FRAME_LENGTH];
        public UInt32 RspSize;

        public void Reset()
        {
            WaitingStartByte = true;
            EscapeMode = false;
            RspSize = 0;
        }

        public bool ProcessResponseBytes(byte[] buffer, UInt32 size)
        {
            bool endTokenFound = false;

            for (UInt32 i1 = 0; i1 < size; i1++)
            {
                // If bytes follow an end token in the same chunk, the finished frame is dropped
                // and parsing restarts, so true is returned only when the chunk ends right at a
                // frame's end token.
                if (endTokenFound)
                {
                    endTokenFound = false;
                    Reset();
                }

                if (WaitingStartByte)
                {
                    // Bytes before a start token are ignored, end tokens included.
                    if (buffer[i1] == Constants.DATA_START_TOKEN)
                    {
                        RspSize = 0;
                        WaitingStartByte = false;
                        EscapeMode = false;
                    }
                }
                else
                {
                    // Inside a frame the start token has no special meaning and is stored like
                    // data.
                    if (EscapeMode)
                    {
                        EscapeMode = false;
                        Response[RspSize] = (byte)~buffer[i1];
                        // A frame reaching DATA_FRAME_LENGTH bytes is dropped, and the parser
                        // waits for the next start token; the plain-byte branch below does the
                        // same through Reset.
                        if (++RspSize >= Constants.DATA_FRAME_LENGTH)
                        {
                            RspSize = 0;
                            WaitingStartByte = true;
                        }

                    }
                    else if (buffer[i1] == Constants.DATA_END_TOKEN)
                    {
                        endTokenFound = true;
                    }
                    else if (buffer[i1] == Constants.DATA_ESCAPE_TOKEN)
                    {
                        EscapeMode = true;
                    }
                    else
                    {
                        Response[RspSize] = buffer[i1];
                        if (++RspSize >= Constants.DATA_FRAME_LENGTH)
                        {
                            Reset();
                        }
                    }
                }
            }
            return endTokenFound;
        }

        public bool VerifyCRC()
        {
            if (RspSize < (2 + 1 + Constants.DATA_CHECK_LENGTH)) //Sequence Number (2 Bytes) + at least 1 data byte + CRC (2 bytes)
            {
                return false;
            }

            // The CRC is recomputed over the sequence number and payload and compared with the
            // trailing value, the same layout TranslateCommand builds for commands.
            UInt16 crc2 = CRC.CRC16(Response, RspSize - Constants.DATA_CHECK_LENGTH);
            UInt16 crc = BitConverter.ToUInt16(Response, (int)(RspSize - Constants.DATA_CHECK_LENGTH));

            if (crc != crc2)
            {
                return false;
            }

            return true;
        }

        public bool VerifySequenceNumber(UInt16 sequenceNumber)
        {
            if (RspSize < (2 + 1 + Constants.DATA_CHECK_LENGTH)) //Sequence Number (2 Bytes) + at least 1 data byte + CRC (2 bytes)
            {
                return false;
            }

            UInt16 actualSequenceNumber = BitConverter.ToUInt16(Response, 0);
            if (actualSequenceNumber != sequenceNumber)
            {
                return false;
            }

            return true;
        }

        public void Trim()
        {
            if (RspSize < (2 + 1 + Constants.DATA_CHECK_LENGTH)) //Sequence Number (2 Bytes) + at least 1 data byte + CRC (2 bytes)
            {
                return;
            }

            // Moves the payload down over the two sequence number bytes and shrinks RspSize by
            // those bytes and the check bytes; the old tail of Response stays in place.
            Array.Copy(Response, 2, Response, 0, RspSize - (2 + Constants.DATA_CHECK_LENGTH));
            RspSize -= (2 + Constants.DATA_CHECK_LENGTH);
        }
    }
}
