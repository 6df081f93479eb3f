using System;
using System.Linq; // Count, Where
using System.Windows.Forms; // Form

namespace Oscilloscope
{
    /// <summary>
    /// Background thread that repeatedly polls the board for a triggered window, reads its samples
    /// in chunks, and hands the filled windows to the UI through WindowQueue.
    /// </summary>
    class WindowedAcquisition : BaseThread
    {
        private const int TimeBetweenGetWindow = 50; // ms
        private const ushort NumSamplesPerGetCommand = 1000; // must be 1000 (see protocol description)

        public System.Windows.Forms.Form CallbackForm { get; set; }
        public Oscilloscope.DelegateDisconnect OnDisconnect { get; set; }

        public uint NumTimeDivisions { get; set; }
        public double SecByDivision { get; set; }
        public double TriggerLevel { get; set; }
        public int TriggerChannel { get; set; }
        public bool[] ChannelList { get; set; }     // which ADC channels are enabled

        private Connection Connection;

        private SamplesWindowQueue WindowQueue = new SamplesWindowQueue();

        public WindowedAcquisition(Connection connection)
            : base("WindowedAcquisitionThread")
        {
            Connection = connection;
        }

        /// <summary>
        /// Without a connection the thread is not started; the queue is reset first so windows from
        /// a previous run are not handed out.
        /// </summary>
        public override void Start()
        {
            if (Connection.Connected == false)
            {
                return;
            }

            WindowQueue.Reset();
            base.Start();
        }

        public override void Stop()
        {
            // The board is told to stop before the thread is signalled.
            Connection.CmdStopAcquisition();
            base.Stop();
        }

        public WindowData GetLastFilledWindow()
        {
            return WindowQueue.GetLastFilledWindow();
        }

        public void PutEmptyWindow()
        {
            WindowQueue.PutEmptyWindow();
        }

        public override void Run()
        {
            // With no channel enabled this is zero and the division below is integer division by
            // zero, so at least one channel must be enabled.
            uint numCHEnableBits = (uint)ChannelList.Where(x => x == true).Count();
            double time = SecByDivision * NumTimeDivisions;
            // Example: 10 divisions of 1 ms, a 10000-sample buffer and 2 channels give 0.01 / 5000
            // = 2e-6 per sample.
            double samplingTime = time / (Connection.GetNumSamplesADBuffer() / numCHEnableBits);

            uint NumRequestedSamplesPerChannel = 0;
            double effectiveSamplingTime = 0;
            bool connected = Connection.CmdStartWindowedAcquisition(ChannelList, TriggerChannel, samplingTime, time,
                TriggerLevel, ref effectiveSamplingTime, ref NumRequestedSamplesPerChannel);
            if (connected == false)
            {
                // A disconnect caused by a stop request is not reported to the form.
                if (StopEvent.WaitOne(0) == false)
                {
                    CallbackForm.BeginInvoke(OnDisconnect);
                }

                return;
            }
            
            WindowQueue.SetNumSamples(NumRequestedSamplesPerChannel);
            
            while (true)
            {
                // Get an empty window. This call blocks while there is no empty window in the buffer
                WindowData windowData = WindowQueue.GetEmptyWindow(StopEvent);

                // Check for thread exit request
                if (StopEvent.WaitOne(0))
                {
                    return;
                }

                // Test for new window data
                ProtocolProcessor.ProtocolReponses response;
                while (true)
                {
                    // Check for thread exit request
                    if (StopEvent.WaitOne(0))
                    {
                        return;
                    }

                    response = Connection.CmdGetWindow();
                    if (response == ProtocolProcessor.ProtocolReponses.RSP_OK)
                    {
                        break;
                    }
                    // if the response was no_more_data, block during TimeBetweenGetWindow ms.
                    // Otherwise check what was the received response and act accordingly
                    else if (response == ProtocolProcessor.ProtocolReponses.RSP_NO_MORE_DATA)
                    {
                        // if not interrupted by Stop event
                        if (StopEvent.WaitOne(TimeBetweenGetWindow) == false)
                        {
                            continue;
                        }
                        // else Stop event
                        return;
                    }
                    // if there was an error receiving the response or the response received is not the correct one
                    else
                    {
                        if (StopEvent.WaitOne(0) == false)
                        {
                            // go to the main thread's processing context and call the disconnect routine
                            // don't wait for termination
                            CallbackForm.BeginInvoke(OnDisconnect);
                        }
                        // don't call StopAcquisition()
                        return;
                    }
                }

                // Get all samples of the acquisition window
                uint SamplesOffset;
                // Full 1000-sample chunks are read first; e.g. 2500 samples take offsets 0 and
                // 1000, then the remaining 500 are read from offset 2000.
                for (SamplesOffset = 0; SamplesOffset < NumRequestedSamplesPerChannel / NumSamplesPerGetCommand; SamplesOffset++)
                {
                    if (StopEvent.WaitOne(0))
                    {
                        return;
                    }

                    if (Connection.CmdGetSamples(SamplesOffset * NumSamplesPerGetCommand, NumSamplesPerGetCommand, windowData.Samples) == false)
                    {
                        // error communicating with the board

                        if (StopEvent.WaitOne(0) == false)
                        {
                            CallbackForm.BeginInvoke(OnDisconnect);
                        }
                        return;
                    }
                }

                // Get remaining samples, if the maximum allowed number in a GetSamples is greater than the remaining samples
                if (NumRequestedSamplesPerChannel % NumSamplesPerGetCommand > 0)
                {
                    if (Connection.CmdGetSamples(NumRequestedSamplesPerChannel / NumSamplesPerGetCommand * NumSamplesPerGetCommand, (ushort)(NumRequestedSamplesPerChannel % NumSamplesPerGetCommand),
                        windowData.Samples) == false)
                    {
                        // error communicating with the board

                        if (StopEvent.WaitOne(0) == false)
                        {
                            CallbackForm.BeginInvoke(OnDisconnect);
                        }

                        return;
                    }
                }

                // The metadata is copied into the window before PutFilledWindow, so the consumer
                // always sees a complete window.
                ChannelList.CopyTo(windowData.SamplesChannelList, 0);
                windowData.SamplingTime = effectiveSamplingTime;
                windowData.NumTimeDivisions = NumTimeDivisions;

                WindowQueue.PutFilledWindow();
            }
        }
    }
}
