//-----------------------------------------------------------------------------
namespace Oscilloscope
{
  internal class HardwareDefines
  {
    //-----------------------------------------------------------------------------
    public const int NumADChannels = 4;
    //-----------------------------------------------------------------------------
    public const int NumDAChannels = 2;
    //-----------------------------------------------------------------------------
    public static AcquisitionDefines GetAcquisitionDefines(byte hwMajor, byte hwMinor, byte rtlRev)
    {
      AcquisitionDefines def = new AcquisitionDefines();

      // Only boards 1.1 and 2.0 are known, and any other pair returns null. Board 1.1 is 8-bit
      // unsigned over 0 to 1 V on two channels, and board 2.0 is 12-bit unsigned over 0 to 3.3 V
      // on four channels.
      if (hwMajor == 1 && hwMinor == 1)
      {
        def.NumBits     = 8;
        def.Signed      = false;
        def.MinVolts    = 0.0;
        def.MaxVolts    = 1.0;
        def.NumChannels = 2;

        // RTL revision 0 gets a 502-sample buffer, and every other revision gets 1024.
        if (rtlRev == 0)
          def.NumSamplesADBuffer = 502;
        else
          def.NumSamplesADBuffer = 1024;

        def.FifoSize = 512;

        return def;
      }
      else if (hwMajor == 2 && hwMinor == 0)
      {
        def.NumBits     = 12;
        def.Signed      = false;
        def.MinVolts    = 0.0;
        def.MaxVolts    = 3.3;
        def.NumChannels = 4;

        if (rtlRev == 0)
          def.NumSamplesADBuffer = 502;
        else
          def.NumSamplesADBuffer = 1024;

        def.FifoSize = 512;

        return def;
      }

      return null;
    }
    //-----------------------------------------------------------------------------
    public static string[] GetOscilloscopeChannelLabels(byte hwMajor, byte hwMinor)
    {
      // Returns five labels: four input slots, then a last slot labelled "T". Board 1.1 has only
      // two inputs, so slots 2 and 3 get empty labels. Unknown boards get null.
      if (hwMajor == 1 && hwMinor == 1)
      {
        string[] labels = new string[5];
        labels[0] = "0";
        labels[1] = "1";
        labels[2] = "";
        labels[3] = "";
        labels[4] = "T";
        return labels;
      }
      else if (hwMajor == 2 && hwMinor == 0)
      {
        string[] labels = new string[5];
        labels[0] = "1A";
        labels[1] = "2A";
        labels[2] = "1B";
        labels[3] = "2B";
        labels[4] = "T";
        return labels;
      }
      return null;
    }
    //-----------------------------------------------------------------------------
    public static string[] GetSignalGeneratorChannelLabels(byte hwMajor, byte hwMinor)
    {
      // Two labels, one per signal-generator output, matching NumDAChannels; unknown boards get
      // null.
      if (hwMajor == 1 && hwMinor == 1)
      {
        string[] labels = new string[2];
        labels[0] = "0";
        labels[1] = "1";
        return labels;
      }
      else if (hwMajor == 2 && hwMinor == 0)
      {
        string[] labels = new string[2];
        labels[0] = "A";
        labels[1] = "B";
        return labels;
      }
      return null;
    }
  }
}
