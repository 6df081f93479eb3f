/*
 * Runs a continuous acquisition on a background thread. Run starts acquisition on the board, then
 * repeatedly fetches up to 256 samples per request into a local FIFO, which callers drain through
 * GetSamples. About once a second it also reads and resets the board's peak FIFO level and exposes
 * it as MaxFifoLevel. If any command fails while no stop is pending, it posts OnDisconnect to
 * CallbackForm's UI thread and ends. ChannelList, SamplingTime, OnDisconnect and CallbackForm must
 * be set before Start.
 */
using System.Diagnostics;
using System.Windows.Forms;
//-----------------------------------------------------------------------------
namespace Oscilloscope
{
  internal class ContinuousAcquisition : BaseThread
  {
    //-----------------------------------------------------------------------------
    private const int NumSamplesPerGet = 256;
    private const int TimeBetweenGetSamples = 50; // ms
    private const int TimeBetweenGetFifoMaxLevel = 1000; // ms
    //-----------------------------------------------------------------------------
    private Connection Connection;
    //-----------------------------------------------------------------------------
    private SamplesFIFO SamplesFifo = new SamplesFIFO();
    //-----------------------------------------------------------------------------
    public uint MaxFifoLevel { get; private set; }
    //-----------------------------------------------------------------------------
    public bool[] ChannelList { get; set; }
    //-----------------------------------------------------------------------------
    public double SamplingTime { get; set; }
    //-----------------------------------------------------------------------------
    public Oscilloscope.DelegateDisconnect OnDisconnect { get; set; }
    //-----------------------------------------------------------------------------
    public Form CallbackForm { get; set; }
    //-----------------------------------------------------------------------------
    public ContinuousAcquisition(Connection connection)
      : base("ContinuousAcquisitionThread")
    {
      this.Connection = connection;
      MaxFifoLevel = 0;
    }
    //-----------------------------------------------------------------------------
    public override void Start()
    {
      // Start does nothing without a connection. The FIFO is reset with the current channel list
      // before the thread runs.
      if (!this.Connection.Connected)
        return;
      this.SamplesFifo.Reset(this.ChannelList);
      base.Start();
    }
    //-----------------------------------------------------------------------------
    public override void Stop()
    {
      // The stop command is sent before the thread is joined, and its result is ignored, so the
      // join still happens if the link is already down.
      this.Connection.CmdStopAcquisition();
      base.Stop();
    }
    //-----------------------------------------------------------------------------
    public void GetSamples(short[] samples, ref uint size, bool[] channelList)
    {
      this.SamplesFifo.GetSamples(samples, ref size, channelList);
    }
    //-----------------------------------------------------------------------------
    public override void Run()
    {
      short[] samples = new short[ContinuousAcquisition.NumSamplesPerGet];
      Stopwatch stopWatch = new Stopwatch();

      stopWatch.Start();

      double effectiveSamplingTime = this.SamplingTime;

      if (this.Connection.CmdStartContinuousAcquisition(this.ChannelList, this.SamplingTime, ref effectiveSamplingTime) == false)
      {
        // A failure while a stop is pending is not reported; otherwise the disconnect handler is
        // posted to the UI thread.
        if (!this.StopEvent.WaitOne(0))
          this.CallbackForm.BeginInvoke(this.OnDisconnect);
        return;
      }

      while(true)
      {
        if (this.StopEvent.WaitOne(0))
          return;

        // numSamples is set back to the buffer size on every pass, because the previous request
        // may have changed it through ref.
        ushort numSamples = ContinuousAcquisition.NumSamplesPerGet;
        ProtocolProcessor.ProtocolReponses response = this.Connection.CmdGetContinuousSamples(ref numSamples, samples);

        if (response == ProtocolProcessor.ProtocolReponses.RSP_OK)
          this.SamplesFifo.PutSamples(samples, numSamples);
        else
        {
          // RSP_NO_MORE_DATA means wait: if 50 ms pass with no stop request, the loop retries and
          // skips the FIFO-level check for that pass. If a stop arrives during the wait, Run
          // returns without reporting. Any other response is treated as a lost connection.
          if (response == ProtocolProcessor.ProtocolReponses.RSP_NO_MORE_DATA)
          {
            if (!this.StopEvent.WaitOne(ContinuousAcquisition.TimeBetweenGetSamples))
              continue;
          }
          else
            if (!this.StopEvent.WaitOne(0))
              this.CallbackForm.BeginInvoke(this.OnDisconnect);
          return;
        }

        // The check fires on the first pass after the stopwatch reaches 1000 ms, and the stopwatch
        // is then restarted. The peak is read, then reset on the board, so each MaxFifoLevel is
        // roughly the last second's maximum. If either command fails, the thread ends as on a lost
        // connection.
        if (stopWatch.Elapsed.TotalMilliseconds >= ContinuousAcquisition.TimeBetweenGetFifoMaxLevel)
        {
          stopWatch.Restart();
          ushort maxFifoLevel = 0;
          if (this.Connection.CmdGetMaxFifoLevel(ref maxFifoLevel))
          {
            if (this.Connection.CmdResetMaxFifoLevel())
              MaxFifoLevel = maxFifoLevel;
            else
            {
              if (!this.StopEvent.WaitOne(0))
                this.CallbackForm.BeginInvoke(this.OnDisconnect);
              return;
            }
          }
          else
          {
            if (!this.StopEvent.WaitOne(0))
              this.CallbackForm.BeginInvoke(this.OnDisconnect);
            return;
          }
        }
      }
    }
  }
}
