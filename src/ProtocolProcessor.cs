/*
 * Builds the device's commands and decodes their replies on top of ProtocolPreProcessor, which
 * handles framing, retries and link state. Each command method packs an opcode byte and its
 * parameters with BitConverter, in the machine's byte order, then calls ExecuteCommand. The
 * reply's first byte is a ProtocolReponses status and the remaining bytes are the payload. An
 * empty reply is reported as RSP_COMMUNICATION_ERROR; otherwise the status byte is returned, and
 * ref outputs are filled only when the status is RSP_OK and the reply has the exact expected
 * length. Connect must succeed before commands can get replies, since ExecuteCommand returns
 * nothing on a closed link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;

namespace Oscilloscope
{
    /****************************************************************************/
    public class ProtocolProcessor
    {
        /* Supported protocol ID */
        public const UInt32 ProtocolID = 20130712;

        /* Old protocol ID */
        public const UInt32 ProtocolIDOld = 20120207;

        /* Protocol revision */
        public const byte ProtocolRevision = 0;

        /****************************************************************************/
        /* Media type to use */
        public enum MediaType { MediaTypeTCP, MediaTypeUSB, MediaTypeSerial };

        /* Protocol commands */
        public enum ProtocolCommands
        {
            /// <summary>
            /// Each command's byte on the wire is its position in this list, starting at 0, so
            /// inserting or reordering entries changes the protocol.
            /// </summary>
            CMD_PROTOCOL_TYPE,
            CMD_PROTOCOL_REVISION,
            CMD_TARGET_VERSION,
            CMD_START_WINDOWED_ACQUISITION,
            CMD_GET_WINDOW,
            CMD_GET_SAMPLES,
            CMD_START_CONTINUOUS_ACQUISITION,
            CMD_GET_CONTINUOUS_SAMPLES,
            CMD_STOP_ACQUISITION,
            CMD_START_SIGNAL_GENERATION,
            CMD_STOP_SIGNAL_GENERATION,
            CMD_KEEP_ALIVE,
            CMD_CHANGE_IP_ADDRESS,
            CMD_GET_FIFO_MAXLEVEL,
            CMD_RESET_FIFO_MAXLEVEL
        };

        /* Protocol responses */
        public enum ProtocolReponses
        {
            /// <summary>
            /// A reply's first byte is cast to this enum by position, with RSP_OK as 0; bytes past
            /// the list come through as unnamed enum values.
            /// </summary>
            RSP_OK,
            RSP_INVALID_FORMAT,
            RSP_INVALID_CONTEXT,
            RSP_INVALID_PARAMETER,
            RSP_INTERNAL_ERROR,
            RSP_NO_MORE_DATA,
            RSP_COMMUNICATION_ERROR,
            RSP_INVALID_COMMAND,
        };

        /****************************************************************************/
        /* Pre Processor
         * 
         * structure in charge of the lower level protocol functions.
         * It handles command formatting (escaping, crc, preamble...)
         * It handles reponse parsing (unescaping, sequence number, crc...)        
         */
        private ProtocolPreProcessor PreProcessor;

        /****************************************************************************/
        /* Connected
         * 
         * Public switch to identify hardware connection.
         * It just proxies the precprocessors Connected switch.
         */
        public bool Connected
        {
            get
            {
                // Reads the pre-processor's volatile flag, which also turns false when a command
                // runs out of retries.
                return PreProcessor.Connected;
            }
        }

        /// <summary>
        /// Holds the last version read successfully by GetTargetVersion.
        /// </summary>
        TargetVersion TargetVersion = new TargetVersion();

        /****************************************************************************/
        public ProtocolProcessor(MediaType type, KeepAliveThread keepAlive)
        {
            PreProcessor = new ProtocolPreProcessor(type, keepAlive);
        }

        /****************************************************************************/
        ~ProtocolProcessor()
        {
            // Closes the link when the object is collected without an explicit Disconnect.
            Disconnect();
        }

        /****************************************************************************/
        public bool Connect(params object[] parameters)
        {
            // params lets callers write Connect(host, port); TCP media requires exactly a string
            // host and a ushort port.
            return PreProcessor.Connect(parameters);
        }

        /****************************************************************************/
        public void Disconnect()
        {
            PreProcessor.Disconnect();
        }

        /****************************************************************************/
        public ProtocolReponses GetProtocolType(ref UInt32 type)
        {
            byte[] cmd = { (byte)ProtocolCommands.CMD_PROTOCOL_TYPE };
            byte[] rsp = null;
            UInt32 rspSize = 0;

            PreProcessor.ExecuteCommand(cmd, 1, ref rsp, ref rspSize);

            // rspSize 0 means ExecuteCommand got no verified reply. Any reply has rsp[0], because
            // frames without at least one byte after the sequence number fail the CRC check.
            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }

            // 5 bytes are the status plus a UInt32; any other length leaves type unchanged but
            // still returns the device's status.
            if (rsp[0] == (byte)ProtocolReponses.RSP_OK &&
                rspSize == 5)
            {
                type = BitConverter.ToUInt32(rsp, 1);
            }

            return (ProtocolReponses)rsp[0];
        }
        
        /****************************************************************************/
        public ProtocolReponses GetProtocolRevision(ref byte revision)
        {
            byte[] cmd = { (byte)ProtocolCommands.CMD_PROTOCOL_REVISION };
            byte[] rsp = null;
            UInt32 rspSize = 0;

            PreProcessor.ExecuteCommand(cmd, 1, ref rsp, ref rspSize);

            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }


            // 2 bytes: the status plus the revision byte.
            if (rsp[0] == (byte)ProtocolReponses.RSP_OK &&
                rspSize == 2)
            {
                revision = rsp[1];
            }

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        public ProtocolReponses GetTargetVersion(ref TargetVersion tv)
        {
            byte[] cmd = { (byte)ProtocolCommands.CMD_TARGET_VERSION };
            byte[] rsp = null;
            UInt32 rspSize = 0;

            PreProcessor.ExecuteCommand(cmd, 1, ref rsp, ref rspSize);

            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }

            // 7 bytes: the status plus six version bytes, namely firmware major, minor and
            // revision, board major and minor, then RTL revision.
            if (rsp[0] == (byte)ProtocolReponses.RSP_OK &&
                rspSize == 7)
            {
                tv.FirmwareMajor = rsp[1];
                tv.FirmwareMinor = rsp[2];
                tv.FirmwareRevision = rsp[3];
                tv.BoardMajor = rsp[4];
                tv.BoardMinor = rsp[5];
                tv.RTLRevision = rsp[6];

                TargetVersion = tv;
            }

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        public ProtocolReponses StartWindowedAcquisition(
            bool[] channelList,
            int triggerChannel,
            double samplingTime,
            double windowTime,
            double triggerLevel,
            ref double effectiveSamplingTime,
            ref UInt32 numSamples)
        {
            // The layout is opcode(1), channel mask(1), trigger channel as Int16(2), then 3
            // doubles, which comes to 28 bytes.
            byte[] cmd = new byte[1 + 1 + 2 + 8 * 3];
            
            cmd[0] = (byte)ProtocolCommands.CMD_START_WINDOWED_ACQUISITION;
            cmd[1] = GetChannelMask(channelList);
            // triggerChannel is narrowed to Int16, so only values in that range arrive intact.
            BitConverter.GetBytes((Int16)triggerChannel).CopyTo(cmd, 2);
            BitConverter.GetBytes(samplingTime).CopyTo(cmd, 4);
            BitConverter.GetBytes(windowTime).CopyTo(cmd, 12);
            BitConverter.GetBytes(triggerLevel).CopyTo(cmd, 20);

            byte[] rsp = null;
            UInt32 rspSize = 0;

            // This size repeats the array length above, and both must change together when the
            // layout changes.
            PreProcessor.ExecuteCommand(cmd, 1 + 1 + 2 + 8 * 3, ref rsp, ref rspSize);

            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }

            // 13 bytes: the status, a double with the sampling time the device actually uses, then
            // a UInt32 sample count.
            if (rsp[0] == (byte)ProtocolReponses.RSP_OK &&
                rspSize == 1 + 8 + 4)
            {
                effectiveSamplingTime = BitConverter.ToDouble(rsp, 1);
                numSamples = BitConverter.ToUInt32(rsp, 1 + 8);
            }

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        public ProtocolReponses GetWindow()
        {
            byte[] cmd = { (byte)ProtocolCommands.CMD_GET_WINDOW };
            byte[] rsp = null;
            UInt32 rspSize = 0;

            // Only the status is used; any payload in the reply is ignored.
            PreProcessor.ExecuteCommand(cmd, 1, ref rsp, ref rspSize);

            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        public ProtocolReponses GetSamples(UInt32 index, UInt16 count, Int16[] samples)
        {
            // Layout: the opcode, a UInt32 start index at byte 1, then a UInt16 count at byte 5.
            byte[] cmd = new byte[1 + 4 + 2];
            
            cmd[0] = (byte)ProtocolCommands.CMD_GET_SAMPLES;
            BitConverter.GetBytes(index).CopyTo(cmd, 1);
            BitConverter.GetBytes(count).CopyTo(cmd, 5);
            byte[] rsp = null;
            UInt32 rspSize = 0;

            PreProcessor.ExecuteCommand(cmd, 1 + 4 + 2, ref rsp, ref rspSize);

            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }
            
            // Expects the status plus count Int16 samples, so for count 100 the reply must be 1 +
            // 200 = 201 bytes.
            if (rsp[0] == (byte)ProtocolReponses.RSP_OK &&
                rspSize == (1 + 2 * count))
            {
                for (int i = 0; i < count; i++)
                {
                    // Samples land at their absolute index, so samples must hold index + count
                    // entries; fetching a window in chunks fills one array in place.
                    samples[index + i] = BitConverter.ToInt16(rsp, 1 + 2 * i);
                }
            }

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        public ProtocolReponses StartContinuousAcquisition(
            bool[] channelList,
            double samplingTime,
            ref double effectiveSamplingTime)
        {
            // Layout: the opcode, the channel mask, then the requested sampling time as a double.
            byte[] cmd = new byte[1 + 1 + 8];

            cmd[0] = (byte)ProtocolCommands.CMD_START_CONTINUOUS_ACQUISITION;
            cmd[1] = GetChannelMask(channelList);
            BitConverter.GetBytes(samplingTime).CopyTo(cmd, 2);
            byte[] rsp = null;
            UInt32 rspSize = 0;

            PreProcessor.ExecuteCommand(cmd, 1 + 1 + 8, ref rsp, ref rspSize);

            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }

            // 9 bytes: the status plus the effective sampling time.
            if (rsp[0] == (byte)ProtocolReponses.RSP_OK &&
                rspSize == 1 + 8)
            {
                effectiveSamplingTime = BitConverter.ToDouble(rsp, 1);
            }

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        public ProtocolReponses GetContinuousSamples(ref UInt16 count, Int16[] samples)
        {
            // count goes out as the caller's capacity and comes back as the number of samples
            // copied.
            byte[] cmd = new byte[1 + 2];

            cmd[0] = (byte)ProtocolCommands.CMD_GET_CONTINUOUS_SAMPLES;
            BitConverter.GetBytes(count).CopyTo(cmd, 1);
            byte[] rsp = null;
            UInt32 rspSize = 0;

            PreProcessor.ExecuteCommand(cmd, 1 + 2, ref rsp, ref rspSize);
            
            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }

            // The reply is the status, a UInt16 sample count n, then n Int16 samples.
            if (rsp[0] == (byte)ProtocolReponses.RSP_OK &&
                rspSize >= 1 + 2)
            {
                ushort readSamples = BitConverter.ToUInt16(rsp, 1);
                
                // More samples than requested gives RSP_INTERNAL_ERROR, and a total size other
                // than 3 + 2n gives RSP_INVALID_FORMAT; with either, samples and count stay
                // unchanged. Example: count 50 and n 10 need a 23-byte reply.
                if (readSamples > count)
                {
                    return ProtocolReponses.RSP_INTERNAL_ERROR;
                }
                
                if (rspSize != (1 + 2 + 2 * readSamples))
                {
                    return ProtocolReponses.RSP_INVALID_FORMAT;
                }

                for (int i = 0; i < readSamples; i++)
                {
                    samples[i] = BitConverter.ToInt16(rsp, 1 + 2 + 2 * i);
                }

                count = readSamples;
            }

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        public ProtocolReponses StartSignalGeneration(
            bool[] channelList,
            byte[] signalType,
            double[] signalFrequency,
            double[] signalAmplitude,
            double[] signalOffset,
            double[] signalDutyCycle,
            double[] signalPhase)
        {
            // Only enabled channels are encoded, so the command length depends on how many entries
            // are true.
            uint numberOfChannels = (uint)channelList
                .Where(x => x == true)
                .Count();

            if (numberOfChannels == 0)
            {
                throw new Exception(ResourceMain.InternalError + GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": numberOfChannels == 0");
            }

            // Each enabled channel takes 41 bytes, a type byte and five doubles, so two enabled
            // channels give 2 + 82 = 84 bytes.
            byte[] cmd = new byte[1 + 1 + (1 + 5 * 8) * numberOfChannels];
            cmd[0] = (byte)ProtocolCommands.CMD_START_SIGNAL_GENERATION;
            cmd[1] = GetChannelMask(channelList);
            uint offset = 1 + 1;

            // The parameter arrays are indexed by channel position, not by order among enabled
            // channels, so each needs an entry at every enabled channel's index; entries for
            // disabled channels are never read.
            for (int i = 0; i < channelList.Length; i++)
            {
                if (channelList[i] == true)
                {
                    cmd[offset] = signalType[i];
                    offset += 1;
                    BitConverter.GetBytes(signalFrequency[i]).CopyTo(cmd, offset);
                    offset += 8;
                    BitConverter.GetBytes(signalAmplitude[i]).CopyTo(cmd, offset);
                    offset += 8;
                    BitConverter.GetBytes(signalOffset[i]).CopyTo(cmd, offset);
                    offset += 8;
                    BitConverter.GetBytes(signalDutyCycle[i]).CopyTo(cmd, offset);
                    offset += 8;
                    BitConverter.GetBytes(signalPhase[i]).CopyTo(cmd, offset);
                    offset += 8;
                }
            }

            byte[] rsp = null;
            UInt32 rspSize = 0;

            // offset has now advanced to cmd.Length, the size computed above.
            PreProcessor.ExecuteCommand(cmd, offset, ref rsp, ref rspSize);

            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        public ProtocolReponses StopAcquisition()
        {
            byte[] cmd = new byte[1];

            cmd[0] = (byte)ProtocolCommands.CMD_STOP_ACQUISITION;
            byte[] rsp = null;
            UInt32 rspSize = 0;

            // The opcode alone is sent, and the status byte is the whole result.
            PreProcessor.ExecuteCommand(cmd, 1, ref rsp, ref rspSize);

            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        public ProtocolReponses StopSignalGeneration()
        {
            byte[] cmd = new byte[1];

            cmd[0] = (byte)ProtocolCommands.CMD_STOP_SIGNAL_GENERATION;
            byte[] rsp = null;
            UInt32 rspSize = 0;

            PreProcessor.ExecuteCommand(cmd, 1, ref rsp, ref rspSize);

            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        public ProtocolReponses ConnectionKeepAlive()
        {
            // The keep-alive has no parameters. Like every command, it goes through
            // ExecuteCommand, which calls KeepAliveThread.Set and marks the link down when all
            // attempts fail.
            byte[] cmd = new byte[1];

            cmd[0] = (byte)ProtocolCommands.CMD_KEEP_ALIVE;
            byte[] rsp = null;
            UInt32 rspSize = 0;

            PreProcessor.ExecuteCommand(cmd, 1, ref rsp, ref rspSize);

            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        public ProtocolReponses SetNewIpAddress(IPAddress newIpAddress)
        {
            // The first four bytes of GetAddressBytes are sent; for an IPv4 address these are its
            // octets in written order.
            byte[] addressBytes = newIpAddress.GetAddressBytes();

            byte[] cmd = new byte[1 + 4];
            cmd[0] = (byte)ProtocolCommands.CMD_CHANGE_IP_ADDRESS;
            cmd[1] = addressBytes[0];
            cmd[2] = addressBytes[1];
            cmd[3] = addressBytes[2];
            cmd[4] = addressBytes[3];
            byte[] rsp = null;
            UInt32 rspSize = 0;

            PreProcessor.ExecuteCommand(cmd, 1 + 4, ref rsp, ref rspSize);

            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        public ProtocolReponses GetMaxFifoLevel(ref UInt16 maxFifoLevel)
        {
            byte[] cmd = new byte[1];

            cmd[0] = (byte)ProtocolCommands.CMD_GET_FIFO_MAXLEVEL;
            byte[] rsp = null;
            UInt32 rspSize = 0;

            PreProcessor.ExecuteCommand(cmd, 1, ref rsp, ref rspSize);

            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }
            // The UInt16 level is taken from bytes 1 and 2 of the reply before the status is
            // returned.
            maxFifoLevel = BitConverter.ToUInt16(rsp, 1);

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        public ProtocolReponses ResetMaxFifoLevel()
        {
            byte[] cmd = new byte[1];

            cmd[0] = (byte)ProtocolCommands.CMD_RESET_FIFO_MAXLEVEL;
            byte[] rsp = null;
            UInt32 rspSize = 0;

            // The opcode alone is sent, and the status byte is the whole result.
            PreProcessor.ExecuteCommand(cmd, 1, ref rsp, ref rspSize);

            if (rspSize == 0)
            {
                return ProtocolReponses.RSP_COMMUNICATION_ERROR;
            }

            return (ProtocolReponses)rsp[0];
        }

        /****************************************************************************/
        private byte GetChannelMask(bool[] channelList)
        {
            // Bit i is set when channel i is enabled, e.g. {true, false, true} gives binary 101,
            // value 5.
            byte mask = 0;

            for (byte i = 0; i < channelList.Count(); i++)
            {
                if (channelList[i])
                {
                    mask |= (byte)(1 << i);
                }
            }

            return mask;
        }
    }
}
