/*
 * Sits between the command builder and a byte-level medium, which it picks as TCP, USB or serial
 * from the media type. Each command is wrapped in a numbered, checksummed and escaped frame and
 * sent with retries until a reply frame with a good CRC and the matching sequence number comes
 * back. Incoming bytes pass through one ResponseTranslator, which is reset before each reply and
 * whose buffer is handed back to the caller. A lock serializes framing and each send-and-receive
 * exchange, so threads do not interleave frames on the medium. Connected turns true after Connect
 * succeeds, and false after Disconnect or after every attempt for a command has failed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Oscilloscope
{
    /****************************************************************************/
    class ProtocolPreProcessor
    {
        /// <summary>
        /// Used for both loops in ExecuteCommand: up to 3 sends, and after each sent frame up to 3
        /// reply frames read while looking for the matching sequence number, so at most 3 × 3
        /// frames are read per command.
        /// </summary>
        const uint NumberOfAttempts = 3;

        ProtocolMedia Media;
        /// <summary>
        /// Written into every outgoing frame and advanced for the next command, so that a late
        /// reply to an earlier command does not pass for the answer; reset to 0 on each new
        /// connection.
        /// </summary>
        ushort SequenceNumber;

        /// <summary>
        /// volatile so that a flag cleared by a failing ExecuteCommand on one thread is seen by
        /// threads that read Connected without the lock.
        /// </summary>
        private volatile bool _Connected;
        public bool Connected
        {
            get { return _Connected; }
            private set { _Connected = value; }
        }

        ResponseTranslator RspTranslator = new ResponseTranslator();

        /****************************************************************************/
        public ProtocolPreProcessor(ProtocolProcessor.MediaType type, KeepAliveThread keepAlive)
        {
            KeepAliveThread = keepAlive;

            switch (type)
            {
                case ProtocolProcessor.MediaType.MediaTypeTCP:
                    Media = new ProtocolMediaTCP();
                    break;
                case ProtocolProcessor.MediaType.MediaTypeUSB:
                    Media = new ProtocolMediaUSB();
                    break;
                case ProtocolProcessor.MediaType.MediaTypeSerial:
                    Media = new ProtocolMediaSerial();
                    break;
            }
        }

        /****************************************************************************/
        public bool Connect(object[] parameters)
        {
            // An open link is kept as it is: the parameters are ignored and SequenceNumber is not
            // reset.
            if (Connected)
            {
                return true;
            }

            SequenceNumber = 0;

            if (Media.Connect(parameters))
            {
                Connected = true;
                return true;
            }

            return false;
        }

        /****************************************************************************/
        public void Disconnect()
        {
            Media.Disconnect();
            Connected = false;
        }

        object thisLock = new Object();

        KeepAliveThread KeepAliveThread;

        /****************************************************************************/
        public void ExecuteCommand(byte[] command, uint cmdSize, ref byte[] response, ref uint rspSize)
        {
            // Wraps the raw command in a sequence number and CRC, then escapes it and adds start
            // and end tokens before any send. The reply must echo the number this command carries.
            ushort sequenceNumber;
            lock (thisLock)
            {
                // The frame takes SequenceNumber before it is advanced, and both steps happen
                // under the lock, so the number inside the frame equals sequenceNumber even when
                // several threads send.
                TranslateCommand(ref command, ref cmdSize);
                sequenceNumber = SequenceNumber++;
            }

            rspSize = 0;
            byte[] rspAttempt = new byte[Constants.DATA_FRAME_LENGTH];

            for (UInt32 i = 0; i < NumberOfAttempts; i++)
            {
                KeepAliveThread.Set();
                if (!Connected)
                {
                    return;
                }
                lock (thisLock)
                {
                    // Sending and reading the reply stay under one lock, so another thread's frame
                    // cannot go out before this reply has been read.
                    if (Media.Send(command, cmdSize))
                    {
                        for (UInt32 j = 0; j < NumberOfAttempts; j++)
                        {
                            // A receive failure or a bad CRC breaks out and resends the frame. A
                            // good frame with another sequence number, such as a late reply to an
                            // earlier command, is skipped and the next frame is read.
                            RspTranslator.Reset();

                            bool endTokenFound = false;
                            do
                            {
                                UInt32 tmpRspSize = Constants.DATA_FRAME_LENGTH;

                                if (Media.Receive(rspAttempt, ref tmpRspSize))
                                {
                                    if (RspTranslator.ProcessResponseBytes(rspAttempt, tmpRspSize))
                                    {
                                        endTokenFound = true;
                                    }
                                }
                                else
                                {
                                    break;
                                }

                            } while (!endTokenFound);

                            if (endTokenFound && RspTranslator.VerifyCRC())
                            {
                                if (RspTranslator.VerifySequenceNumber(sequenceNumber))
                                {
                                    RspTranslator.Trim();

                                    // The caller gets the translator's own buffer, not a copy, so
                                    // it must be read before the next command overwrites it.
                                    response = RspTranslator.Response;
                                    rspSize = RspTranslator.RspSize;

                                    return;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A failed send waits three seconds before the next of the three attempts.
                        System.Threading.Thread.Sleep(3000);
                    }
                }
            }

            // rspSize is still 0 whenever this line is reached, because a verified reply returns
            // earlier; the link is marked down and callers treat the empty reply as a
            // communication error.
            if (rspSize == 0)
            {
                Connected = false;
            }
        }

        /****************************************************************************/
        private void TranslateCommand(ref byte[] command, ref uint cmdSize)
        {
            // Four more bytes are added: two in front for the sequence number and the rest at the
            // end, where the CRC is written at cmdSize - DATA_CHECK_LENGTH. CopyTo copies the
            // whole array, so command.Length must not exceed cmdSize + 2; the shown callers pass
            // arrays exactly cmdSize long.
            byte[] tmpCommand = new byte[cmdSize + 4];
            command.CopyTo(tmpCommand, 2);
            command = tmpCommand;
            cmdSize += 4;

            BitConverter.GetBytes(SequenceNumber).CopyTo(command, 0);

            // The CRC covers everything before the check bytes, that is the sequence number and
            // the command; ResponseTranslator.VerifyCRC checks replies the same way.
            UInt16 crc = CRC.CRC16(command, cmdSize - Constants.DATA_CHECK_LENGTH);
            BitConverter.GetBytes(crc).CopyTo(command, cmdSize - Constants.DATA_CHECK_LENGTH);

            // Worst case every byte is escaped into two, plus the start and end tokens: a 1-byte
            // command grows to 5 bytes and needs at most 2 + 2 × 5 = 12 frame bytes.
            byte[] frame = new byte[2 + 2 * cmdSize];

            frame[0] = Constants.DATA_START_TOKEN;
            uint i2 = 1;
            for (uint i1 = 0; i1 < cmdSize; i1++)
            {
                // Any byte equal to one of the three tokens is sent as the escape token followed
                // by its bitwise complement, so tokens appear unescaped only as frame delimiters;
                // ProcessResponseBytes reverses this.
                if (command[i1] == Constants.DATA_START_TOKEN ||
                    command[i1] == Constants.DATA_END_TOKEN ||
                    command[i1] == Constants.DATA_ESCAPE_TOKEN)
                {
                    frame[i2++] = Constants.DATA_ESCAPE_TOKEN;
                    frame[i2++] = (byte)~command[i1];
                }
                else
                {
                    frame[i2++] = command[i1];
                }
            }

            frame[i2++] = Constants.DATA_END_TOKEN;

            command = frame;
            // i2 counts the bytes actually used, start and end tokens included, and can be less
            // than frame.Length.
            cmdSize = i2;
        }
    }
}
