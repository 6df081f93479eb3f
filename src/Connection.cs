/*
 * Wraps a TCP link to the acquisition board. Connect opens the link on port 5000, checks the
 * protocol and board version, and then starts a keep-alive thread; Disconnect undoes these steps
 * in reverse order. After the check it holds the board's acquisition parameters, which are used to
 * scale raw converter codes to volts. The Cmd methods forward requests to the protocol processor:
 * most return true only for RSP_OK, while two pass the raw response code back. The keep-alive
 * thread handles disconnect notification, using the handler and form set through this class.
 */
using System;
using System.Net;
using System.Windows.Forms;
//-----------------------------------------------------------------------------
namespace Oscilloscope
{
  public class Connection
  {
    //-----------------------------------------------------------------------------
    public delegate void DelegateDisconnect ();
    //-----------------------------------------------------------------------------
    private ProtocolProcessor ProtocolProcessor;
    //-----------------------------------------------------------------------------
    private KeepAliveThread KeepAliveThread;
    //-----------------------------------------------------------------------------
    private AcquisitionDefines AcquisitionDefines;
    //-----------------------------------------------------------------------------
    public string Address { get; set; }
    //-----------------------------------------------------------------------------
    public bool Connected { get { return this.ProtocolProcessor.Connected; } }
    //-----------------------------------------------------------------------------
    public Connection.DelegateDisconnect OnDisconnect { set { this.KeepAliveThread.OnDisconnect = value; } }
    //-----------------------------------------------------------------------------
    public Form CallbackForm { set { this.KeepAliveThread.CallbackForm = value; } }
    //-----------------------------------------------------------------------------
    public TargetVersion TargetVersion{ get; set; }
    //-----------------------------------------------------------------------------
    public Connection()
    {
      // The keep-alive thread is created first because the protocol processor is constructed with
      // it.
      this.KeepAliveThread    = new KeepAliveThread(this);
      this.ProtocolProcessor  = new ProtocolProcessor(ProtocolProcessor.MediaType.MediaTypeTCP, this.KeepAliveThread);
    }
    //-----------------------------------------------------------------------------
    public bool Connect()
    {
      // If already connected, Connect returns true without checking the board again or restarting
      // the keep-alive thread.
      if (this.Connected)
        return true;

      // Every failure in Connect is reported to the user in a message box before it returns false.
      if (!this.ProtocolProcessor.Connect(this.Address, (ushort)5000))
      {
        System.Windows.Forms.MessageBox.Show(ResourceMain.ConnectionFailed,
          ResourceMain.ConnectionFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }

      // If the check fails, the link opened above is closed again through Disconnect before
      // returning false.
      if (!this.VerifyClient())
      {
        this.ProtocolProcessor.Disconnect();
        return false;
      }

      // Keep-alives start only after the check succeeds, so a rejected board never gets a running
      // keep-alive thread.
      this.KeepAliveThread.Start();
      return true;
    }
    //-----------------------------------------------------------------------------
    public void Disconnect()
    {
      // The keep-alive thread is stopped and joined before the link closes, so it cannot send a
      // keep-alive while the link is being closed.
      this.KeepAliveThread.Stop();
      this.ProtocolProcessor.Disconnect();
    }
    //-----------------------------------------------------------------------------
    private bool VerifyClient()
    {
      // Checks run in a fixed order: protocol type, protocol revision, then target version. The
      // first check that fails shows its message box and returns false.
      uint protocolType       = 0;
      byte protocolRevision   = 0;
      TargetVersion target    = new TargetVersion();

      // Check client compatibility
      ProtocolProcessor.ProtocolReponses response = this.ProtocolProcessor.GetProtocolType(ref protocolType);
      if (response == (ProtocolProcessor.ProtocolReponses.RSP_OK))
      {
        // Only ProtocolID is accepted. ProtocolIDOld gets its own message, and any other value
        // is reported as an unexpected client.
        if (protocolType != ProtocolProcessor.ProtocolID)
        {
          if (protocolType == ProtocolProcessor.ProtocolIDOld)
            System.Windows.Forms.MessageBox.Show(ResourceMain.OldProtocol, 
              ResourceMain.OldProtocolCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
          else
            System.Windows.Forms.MessageBox.Show(ResourceMain.UnexpectedClient,
              ResourceMain.UnexpectedClientCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }
      }
      else
      {
        System.Windows.Forms.MessageBox.Show(ResourceMain.UnexpectedResponse, 
          ResourceMain.UnexpectedResponseCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
      
      // The revision only has to be answered with RSP_OK; its value is not compared with anything.
      response = this.ProtocolProcessor.GetProtocolRevision(ref protocolRevision);
      if (response != ProtocolProcessor.ProtocolReponses.RSP_OK)
      {
        System.Windows.Forms.MessageBox.Show(ResourceMain.UnexpectedResponse, 
          ResourceMain.UnexpectedResponseCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }

      // Check target compatibility
      if (!this.CmdGetTargetVersion(ref target))
      {
        System.Windows.Forms.MessageBox.Show(ResourceMain.UnexpectedResponse, 
          ResourceMain.UnexpectedResponseCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false; 
      }
        
      // TargetVersion must already hold the expected board major and minor when Connect is called.
      // Only these two numbers are compared, so any RTL revision is accepted.
      if (this.TargetVersion.BoardMajor != target.BoardMajor || this.TargetVersion.BoardMinor != target.BoardMinor)
      {
        System.Windows.Forms.MessageBox.Show(ResourceMain.IncorrectTarget, 
          ResourceMain.IncorrectTargetCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false; 
      }

      // Update target information
      this.TargetVersion = target;
      // The reported version replaces the expected one, and its RTL revision selects the sample
      // buffer size. For boards other than 1.1 and 2.0, GetAcquisitionDefines returns null, and
      // GetConversionCoeffs then throws.
      this.AcquisitionDefines = HardwareDefines.GetAcquisitionDefines(TargetVersion.BoardMajor, TargetVersion.BoardMinor, TargetVersion.RTLRevision);

      return true;
    }
    //-----------------------------------------------------------------------------
    public void GetConversionCoeffs(ref double coeffA, ref double coeffB)
    {
      // Needs a successful Connect to have set AcquisitionDefines; otherwise it throws, with the
      // class and method name in the message.
      if (this.AcquisitionDefines == null)
        throw new Exception(ResourceMain.InternalError + this.GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": AcquisitionDefines == null");

      // Builds the linear map volts = coeffA * code + coeffB. Example for board 2.0 (12-bit
      // unsigned, 0 to 3.3 V): maxValueAD = 4095, minValueAD = 0, coeffA = 3.3 / 4095 ≈ 0.000806 V
      // per code, and coeffB = 3.3 - 0.000806 * 4095 = 0.
      double maxValueAD, minValueAD;
      if (this.AcquisitionDefines.Signed)
      {
        // Signed codes use two's complement, so 8 bits give a range of -128 to 127.
        maxValueAD = (1 << (this.AcquisitionDefines.NumBits - 1)) - 1;
        minValueAD = -(1 << (this.AcquisitionDefines.NumBits - 1));
      }
      else
      {
        maxValueAD = (1 << this.AcquisitionDefines.NumBits) - 1;
        minValueAD = 0;
      }

      // coeffB makes maxValueAD map to MaxVolts. Because coeffA spans the full code range,
      // minValueAD then maps to MinVolts.
      coeffA = (this.AcquisitionDefines.MaxVolts - this.AcquisitionDefines.MinVolts) / (maxValueAD - minValueAD);
      coeffB = this.AcquisitionDefines.MaxVolts - (coeffA * maxValueAD);
    }
    //-----------------------------------------------------------------------------
    public uint GetNumSamplesADBuffer()
    {
      // Reads the parameters set during Connect, so it needs a successful Connect first.
      return this.AcquisitionDefines.NumSamplesADBuffer;
    }
    //-----------------------------------------------------------------------------
    public bool CmdStartSignalGeneration(bool[] channelList, byte[] type, double[] frequency, double[] amplitude, double[] offset, double[] dutyCycle, double[] phase)
    {
      // The seven arrays are passed on unchanged, and the exact response code is lost, since
      // anything other than RSP_OK becomes false.
      if ((this.ProtocolProcessor.StartSignalGeneration(channelList, type, frequency, amplitude, offset, dutyCycle, phase)) != ProtocolProcessor.ProtocolReponses.RSP_OK)
        return false;
      else
        return true;
    }
    //-----------------------------------------------------------------------------
    public bool CmdStopSignalGeneration()
    {
      if ((this.ProtocolProcessor.StopSignalGeneration()) != ProtocolProcessor.ProtocolReponses.RSP_OK)
        return false;
      else
        return true;
    }
    //-----------------------------------------------------------------------------
    public bool CmdStartWindowedAcquisition(bool[] channelList, int triggerChannel, double samplingTime, double windowTime, double triggerLevel, ref double effectiveSamplingTime, ref uint numSamples)
    {
      // effectiveSamplingTime and numSamples are passed by reference for the protocol processor to
      // fill. The caller learns only success or failure.
      if ((this.ProtocolProcessor.StartWindowedAcquisition(channelList, triggerChannel, samplingTime, windowTime, triggerLevel, ref effectiveSamplingTime, ref numSamples)) != ProtocolProcessor.ProtocolReponses.RSP_OK)
        return false;
      else
        return true;
    }
    //-----------------------------------------------------------------------------
    public ProtocolProcessor.ProtocolReponses CmdGetWindow()
    {
      // Returns the raw response so the caller can tell response codes apart, not just success
      // from failure.
      return (this.ProtocolProcessor.GetWindow());
    }
    //-----------------------------------------------------------------------------
    public bool CmdGetSamples(uint index, ushort count, short[] samples)
    {
      if ((this.ProtocolProcessor.GetSamples(index, count, samples)) != ProtocolProcessor.ProtocolReponses.RSP_OK)
        return false;
      else
        return true;
    }
    //-----------------------------------------------------------------------------
    public bool CmdGetTargetVersion(ref TargetVersion tv)
    {
      // Called by VerifyClient during Connect, before the keep-alive thread is running.
      if ((this.ProtocolProcessor.GetTargetVersion(ref tv)) != ProtocolProcessor.ProtocolReponses.RSP_OK)
        return false;
      else
        return true;
    }
    //-----------------------------------------------------------------------------
    public bool CmdStartContinuousAcquisition(bool[] channelList, double samplingTime, ref double effectiveSamplingTime)
    {
      if ((this.ProtocolProcessor.StartContinuousAcquisition(channelList, samplingTime, ref effectiveSamplingTime)) != ProtocolProcessor.ProtocolReponses.RSP_OK)
        return false;
      else
        return true;
    }
    //-----------------------------------------------------------------------------
    public ProtocolProcessor.ProtocolReponses CmdGetContinuousSamples(ref ushort numSamples, short[] samples)
    {
      // Returns the raw response so ContinuousAcquisition.Run can treat RSP_NO_MORE_DATA as a
      // reason to wait and retry. The caller sets numSamples to the buffer size, and afterwards
      // uses it as the number of samples to store.
      return (this.ProtocolProcessor.GetContinuousSamples(ref numSamples, samples));
    }
    //-----------------------------------------------------------------------------
    public bool CmdStopAcquisition()
    {
      // Called by ContinuousAcquisition.Stop before its thread is joined.
      if ((this.ProtocolProcessor.StopAcquisition()) != ProtocolProcessor.ProtocolReponses.RSP_OK)
        return false;
      else
        return true;
    }
    //-----------------------------------------------------------------------------
    public bool CmdKeepAlive()
    {
      // Sent by KeepAliveThread when its wait times out; a false result ends that thread and posts
      // the disconnect handler.
      if ((this.ProtocolProcessor.ConnectionKeepAlive()) != ProtocolProcessor.ProtocolReponses.RSP_OK)
        return false;
      else
        return true;
    }
    //-----------------------------------------------------------------------------
    public bool CmdSetNewIpAddress(IPAddress newIpAddress)
    {
      if (this.ProtocolProcessor.SetNewIpAddress(newIpAddress) != ProtocolProcessor.ProtocolReponses.RSP_OK)
        return false;
      else
        return true;
    }
    //-----------------------------------------------------------------------------
    public bool CmdGetMaxFifoLevel(ref ushort maxFifoLevel)
    {
      // ContinuousAcquisition reads the peak FIFO level and then resets it, so each reading covers
      // the time since the previous reset.
      if (this.ProtocolProcessor.GetMaxFifoLevel(ref maxFifoLevel) != ProtocolProcessor.ProtocolReponses.RSP_OK)
        return false;
      else
        return true;
    }
    //-----------------------------------------------------------------------------
    public bool CmdResetMaxFifoLevel()
    {
      if (this.ProtocolProcessor.ResetMaxFifoLevel() != ProtocolProcessor.ProtocolReponses.RSP_OK)
        return false;
      else
        return true;
    }
  }
}
