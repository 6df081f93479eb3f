//-----------------------------------------------------------------------------
namespace Oscilloscope
{
  /// <summary>
  /// Converter and buffer limits for one board type, filled by HardwareDefines. NumBits and Signed
  /// set the count range used in the volts conversion.
  /// </summary>
  internal class AcquisitionDefines
  {
    //-----------------------------------------------------------------------------
    public AcquisitionDefines()
    {
    }
    //-----------------------------------------------------------------------------
    public byte NumBits;
    public bool Signed;
    public double MinVolts;
    public double MaxVolts;
    public byte NumChannels;
    //-----------------------------------------------------------------------------
    public uint NumSamplesADBuffer;
    public ushort FifoSize;
  }
}
