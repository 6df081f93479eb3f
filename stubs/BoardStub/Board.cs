// Stand-in for the measurement board, which is a device and is not rebuilt. A plain TCP server that
// serves one client at a time and answers every command of ProtocolProcessor.ProtocolCommands in the
// program's framing. Its inputs read its own generator outputs (loop-back), computed, never canned.
// Start: mono BoardStub.exe [address (127.0.0.1)] [board version 1.1 or 2.0 (2.0)]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Oscilloscope;
using Cmd = Oscilloscope.ProtocolProcessor.ProtocolCommands;
using Rsp = Oscilloscope.ProtocolProcessor.ProtocolReponses;

namespace BoardStub
{
    public class Board
    {
        public const int Port = 5000;
        private const byte FirmwareMajor = 1, FirmwareMinor = 2, FirmwareRevision = 3, RTLRevision = 1;
        private const int MaxTriggerSearch = 200000;

        private class Output { public byte Type; public double Frequency, Amplitude, Offset, DutyCycle, Phase; }

        public IPAddress Address { get; private set; }
        private readonly byte BoardMajor, BoardMinor;
        private readonly AcquisitionDefines Defines;
        private TcpListener Listener;
        private TcpClient Client;
        private Thread Thread;
        private volatile bool Stopping;
        private readonly Stopwatch Clock = Stopwatch.StartNew();

        private readonly Output[] Outputs = new Output[HardwareDefines.NumDAChannels];
        private bool[] Channels = new bool[HardwareDefines.NumADChannels];
        private double SamplingTime;
        // Windowed acquisition
        private bool Windowed;
        private int TriggerChannel;
        private double WindowTime, TriggerLevel, LastWindowAt;
        private short[] Window = new short[0];
        // Continuous acquisition
        private bool Continuous;
        private double ContinuousStart;
        private long SamplesHandedOut;
        private int MaxFifoLevel;

        public Board(IPAddress address, byte boardMajor, byte boardMinor)
        {
            Address = address;
            BoardMajor = boardMajor;
            BoardMinor = boardMinor;
            Defines = HardwareDefines.GetAcquisitionDefines(boardMajor, boardMinor, RTLRevision);
        }

        public static void Main(string[] args)
        {
            IPAddress address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
            string[] version = (args.Length > 1 ? args[1] : "2.0").Split('.');
            Board board = new Board(address, byte.Parse(version[0]), byte.Parse(version[1]));
            board.Start();
            Console.WriteLine("Board {0}.{1} stand-in listening on {2}:{3}", board.BoardMajor, board.BoardMinor, address, Port);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            Listener = new TcpListener(Address, Port);
            Listener.Start();
            Stopping = false;
            Thread = new Thread(Serve) { IsBackground = true, Name = "BoardStub" };
            Thread.Start();
        }

        public void Stop()
        {
            Stopping = true;
            Listener.Stop();
            if (Client != null)
                Client.Close();
            Thread.Join();
        }

        private void Serve()
        {
            while (!Stopping)
            {
                try
                {
                    Client = Listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                Outputs[0] = Outputs[1] = null;
                Windowed = Continuous = false;
                IPAddress moveTo = null;
                try
                {
                    moveTo = ServeClient(Client.GetStream());
                }
                catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException)
                {
                }
                Client.Close();
                if (moveTo != null)
                {
                    // The board restarts at its new address.
                    Listener.Stop();
                    Listener = new TcpListener(moveTo, Port);
                    Listener.Start();
                    Address = moveTo;
                }
            }
        }

        /// <summary>
        /// Reads frames with the program's own frame parser until the client leaves; returns the new
        /// address after a change. The program sends one command at a time.
        /// </summary>
        private IPAddress ServeClient(NetworkStream stream)
        {
            ResponseTranslator frame = new ResponseTranslator();
            byte[] buffer = new byte[4096];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                if (!frame.ProcessResponseBytes(buffer, (uint)read))
                    continue;
                if (frame.VerifyCRC())
                {
                    byte sequence0 = frame.Response[0], sequence1 = frame.Response[1];
                    frame.Trim();
                    byte[] command = new byte[frame.RspSize];
                    Array.Copy(frame.Response, command, command.Length);
                    IPAddress moveTo;
                    Send(stream, sequence0, sequence1, Execute(command, out moveTo));
                    if (moveTo != null)
                        return moveTo;
                }
                frame.Reset();
            }
            return null;
        }

        public static void Send(NetworkStream stream, byte sequence0, byte sequence1, byte[] reply)
        {
            byte[] body = new byte[reply.Length + 4];
            body[0] = sequence0;
            body[1] = sequence1;
            reply.CopyTo(body, 2);
            BitConverter.GetBytes(CRC.CRC16(body, (uint)body.Length - 2)).CopyTo(body, body.Length - 2);
            List<byte> frame = new List<byte> { Constants.DATA_START_TOKEN };
            foreach (byte b in body)
            {
                if (b == Constants.DATA_START_TOKEN || b == Constants.DATA_END_TOKEN || b == Constants.DATA_ESCAPE_TOKEN)
                    frame.AddRange(new[] { Constants.DATA_ESCAPE_TOKEN, (byte)~b });
                else
                    frame.Add(b);
            }
            frame.Add(Constants.DATA_END_TOKEN);
            stream.Write(frame.ToArray(), 0, frame.Count);
        }

        private static byte[] Reply(Rsp status, params byte[][] parts)
        {
            List<byte> reply = new List<byte> { (byte)status };
            foreach (byte[] part in parts)
                reply.AddRange(part);
            return reply.ToArray();
        }

        private byte[] Execute(byte[] c, out IPAddress moveTo)
        {
            moveTo = null;
            double now = Clock.Elapsed.TotalSeconds;
            switch ((Cmd)c[0])
            {
                case Cmd.CMD_PROTOCOL_TYPE:
                    return Reply(Rsp.RSP_OK, BitConverter.GetBytes(ProtocolProcessor.ProtocolID));
                case Cmd.CMD_PROTOCOL_REVISION:
                    return Reply(Rsp.RSP_OK, new[] { ProtocolProcessor.ProtocolRevision });
                case Cmd.CMD_TARGET_VERSION:
                    return Reply(Rsp.RSP_OK, new[] { FirmwareMajor, FirmwareMinor, FirmwareRevision, BoardMajor, BoardMinor, RTLRevision });
                case Cmd.CMD_START_WINDOWED_ACQUISITION:
                {
                    if (c.Length != 28)
                        return Reply(Rsp.RSP_INVALID_FORMAT);
                    SetChannels(c[1]);
                    int numChannels = CountChannels();
                    TriggerChannel = BitConverter.ToInt16(c, 2);
                    SamplingTime = BitConverter.ToDouble(c, 4);
                    WindowTime = BitConverter.ToDouble(c, 12);
                    TriggerLevel = BitConverter.ToDouble(c, 20);
                    if (numChannels == 0 || SamplingTime <= 0 || WindowTime <= 0)
                        return Reply(Rsp.RSP_INVALID_PARAMETER);
                    long steps = Math.Min((long)Math.Round(WindowTime / SamplingTime), Defines.NumSamplesADBuffer / numChannels);
                    Window = new short[steps * numChannels];
                    Windowed = true;
                    Continuous = false;
                    LastWindowAt = now - WindowTime;
                    return Reply(Rsp.RSP_OK, BitConverter.GetBytes(SamplingTime), BitConverter.GetBytes((uint)Window.Length));
                }
                case Cmd.CMD_GET_WINDOW:
                    if (!Windowed)
                        return Reply(Rsp.RSP_INVALID_CONTEXT);
                    return Reply(now - LastWindowAt >= WindowTime && FillWindow(now) ? Rsp.RSP_OK : Rsp.RSP_NO_MORE_DATA);
                case Cmd.CMD_GET_SAMPLES:
                {
                    if (c.Length != 7)
                        return Reply(Rsp.RSP_INVALID_FORMAT);
                    uint index = BitConverter.ToUInt32(c, 1);
                    ushort count = BitConverter.ToUInt16(c, 5);
                    if (!Windowed || index + count > Window.Length)
                        return Reply(Rsp.RSP_INVALID_PARAMETER);
                    byte[] samples = new byte[2 * count];
                    Buffer.BlockCopy(Window, (int)index * 2, samples, 0, samples.Length);
                    return Reply(Rsp.RSP_OK, samples);
                }
                case Cmd.CMD_START_CONTINUOUS_ACQUISITION:
                    if (c.Length != 10)
                        return Reply(Rsp.RSP_INVALID_FORMAT);
                    SetChannels(c[1]);
                    SamplingTime = BitConverter.ToDouble(c, 2);
                    if (CountChannels() == 0 || SamplingTime <= 0)
                        return Reply(Rsp.RSP_INVALID_PARAMETER);
                    Continuous = true;
                    Windowed = false;
                    ContinuousStart = now;
                    SamplesHandedOut = 0;
                    MaxFifoLevel = 0;
                    return Reply(Rsp.RSP_OK, BitConverter.GetBytes(SamplingTime));
                case Cmd.CMD_GET_CONTINUOUS_SAMPLES:
                {
                    if (c.Length != 3)
                        return Reply(Rsp.RSP_INVALID_FORMAT);
                    if (!Continuous)
                        return Reply(Rsp.RSP_INVALID_CONTEXT);
                    int level = FifoLevel(now);
                    int count = Math.Min(level, (int)BitConverter.ToUInt16(c, 1));
                    if (count == 0)
                        return Reply(Rsp.RSP_NO_MORE_DATA);
                    int numChannels = CountChannels();
                    short[] samples = new short[count];
                    for (int i = 0; i < count; i++, SamplesHandedOut++)
                        samples[i] = ReadInput(ChannelOf(SamplesHandedOut % numChannels), ContinuousStart + (SamplesHandedOut / numChannels) * SamplingTime);
                    byte[] bytes = new byte[2 * count];
                    Buffer.BlockCopy(samples, 0, bytes, 0, bytes.Length);
                    return Reply(Rsp.RSP_OK, BitConverter.GetBytes((ushort)count), bytes);
                }
                case Cmd.CMD_STOP_ACQUISITION:
                    Windowed = Continuous = false;
                    return Reply(Rsp.RSP_OK);
                case Cmd.CMD_START_SIGNAL_GENERATION:
                {
                    Output[] outputs = new Output[Outputs.Length];
                    int at = 2;
                    for (int i = 0; i < outputs.Length; i++)
                    {
                        if ((c[1] & (1 << i)) == 0)
                            continue;
                        if (c.Length < at + 41)
                            return Reply(Rsp.RSP_INVALID_FORMAT);
                        outputs[i] = new Output
                        {
                            Type = c[at], Frequency = BitConverter.ToDouble(c, at + 1), Amplitude = BitConverter.ToDouble(c, at + 9),
                            Offset = BitConverter.ToDouble(c, at + 17), DutyCycle = BitConverter.ToDouble(c, at + 25), Phase = BitConverter.ToDouble(c, at + 33)
                        };
                        at += 41;
                    }
                    outputs.CopyTo(Outputs, 0);
                    return Reply(Rsp.RSP_OK);
                }
                case Cmd.CMD_STOP_SIGNAL_GENERATION:
                    Outputs[0] = Outputs[1] = null;
                    return Reply(Rsp.RSP_OK);
                case Cmd.CMD_KEEP_ALIVE:
                    return Reply(Rsp.RSP_OK);
                case Cmd.CMD_CHANGE_IP_ADDRESS:
                    if (c.Length != 5)
                        return Reply(Rsp.RSP_INVALID_FORMAT);
                    if (c[1] != 127)
                        return Reply(Rsp.RSP_INVALID_PARAMETER);
                    moveTo = new IPAddress(new[] { c[1], c[2], c[3], c[4] });
                    return Reply(Rsp.RSP_OK);
                case Cmd.CMD_GET_FIFO_MAXLEVEL:
                    FifoLevel(now);
                    return Reply(Rsp.RSP_OK, BitConverter.GetBytes((ushort)MaxFifoLevel));
                case Cmd.CMD_RESET_FIFO_MAXLEVEL:
                    MaxFifoLevel = 0;
                    return Reply(Rsp.RSP_OK);
                default:
                    return Reply(Rsp.RSP_INVALID_COMMAND);
            }
        }

        private void SetChannels(byte mask)
        {
            for (int i = 0; i < Channels.Length; i++)
                Channels[i] = i < Defines.NumChannels && (mask & (1 << i)) != 0;
        }

        private int CountChannels()
        {
            return Array.FindAll(Channels, x => x).Length;
        }

        /// <summary>The input channel of the n-th enabled channel, the order of interleaving.</summary>
        private int ChannelOf(long n)
        {
            for (int i = 0; i < Channels.Length; i++)
                if (Channels[i] && n-- == 0)
                    return i;
            throw new ArgumentOutOfRangeException("n");
        }

        /// <summary>
        /// Samples not yet handed out; past the FIFO's size the oldest are lost, as on the board.
        /// </summary>
        private int FifoLevel(double now)
        {
            int numChannels = CountChannels();
            long produced = (long)((now - ContinuousStart) / SamplingTime) * numChannels;
            if (produced - SamplesHandedOut > Defines.FifoSize)
                SamplesHandedOut = (produced - Defines.FifoSize) / numChannels * numChannels;
            int level = (int)(produced - SamplesHandedOut);
            MaxFifoLevel = Math.Max(MaxFifoLevel, level);
            return level;
        }

        /// <summary>
        /// Takes a window at the first rising crossing of the trigger level after now (any time when
        /// no trigger channel is set); false when no crossing comes within MaxTriggerSearch samples.
        /// </summary>
        private bool FillWindow(double now)
        {
            double start = now;
            if (TriggerChannel >= 0 && TriggerChannel < Defines.NumChannels)
            {
                short level = ToCounts(TriggerLevel);
                int n = 0;
                while (!(ReadInput(TriggerChannel, now + n * SamplingTime) < level && ReadInput(TriggerChannel, now + (n + 1) * SamplingTime) >= level))
                {
                    if (++n > MaxTriggerSearch)
                        return false;
                }
                start = now + (n + 1) * SamplingTime;
            }
            int numChannels = CountChannels();
            for (int i = 0; i < Window.Length; i++)
                Window[i] = ReadInput(ChannelOf(i % numChannels), start + (i / numChannels) * SamplingTime);
            LastWindowAt = now;
            return true;
        }

        /// <summary>Input channels read the outputs: 2 inputs read outputs 0 and 1, 4 inputs read A, A, B, B.</summary>
        private short ReadInput(int channel, double t)
        {
            Output output = Outputs[channel * Outputs.Length / Defines.NumChannels];
            return ToCounts(output == null ? 0 : Signal(output, t));
        }

        private static double Signal(Output o, double t)
        {
            double cycle = o.Frequency * t + o.Phase / 360.0;
            double fraction = cycle - Math.Floor(cycle);
            switch (o.Type)
            {
                case (byte)SignalType.SINE:
                    return o.Offset + o.Amplitude * Math.Sin(2 * Math.PI * cycle);
                case (byte)SignalType.SQUARE:
                    return o.Offset + (fraction < 1 - o.DutyCycle ? -o.Amplitude : o.Amplitude);
                default:
                    double rise = fraction < o.DutyCycle ? fraction / o.DutyCycle : (1 - fraction) / (1 - o.DutyCycle);
                    return o.Offset + o.Amplitude * (2 * rise - 1);
            }
        }

        /// <summary>The converter: volts clipped to its range and scaled to its counts.</summary>
        private short ToCounts(double volts)
        {
            int max = (1 << Defines.NumBits) - 1;
            double clipped = Math.Max(Defines.MinVolts, Math.Min(Defines.MaxVolts, volts));
            return (short)Math.Round((clipped - Defines.MinVolts) / (Defines.MaxVolts - Defines.MinVolts) * max);
        }
    }
}
