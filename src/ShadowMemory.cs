using System.Drawing;
using System.Linq;

namespace Oscilloscope
{
    /// <summary>
    /// Holds the settings last applied to the device. Input arrays are indexed by oscilloscope
    /// channel (4) and output arrays by generator channel (2), so their lengths must stay in step
    /// with those counts.
    /// </summary>
    public class ShadowMemory
    {
        public double InputTriggerLevel = 0;
        public int InputTriggerChannel = 0;
        public bool[] InputChannelList = Enumerable.Repeat(false, 4).ToArray();
        public string InputSecByDivKey = "10 ms";
        public string[] InputVoltsByDivKeyList = Enumerable.Repeat("100 mV", 4).ToArray();
        public double[] InputOffsetList = Enumerable.Repeat(0D, 4).ToArray();
        public bool[] OutputChannelList = Enumerable.Repeat(false, 2).ToArray();
        public int[] OutputSignalTypeList = Enumerable.Repeat(0, 2).ToArray();
        public double[] OutputFrequencyList = Enumerable.Repeat(0D, 2).ToArray();
        public string[] OutputFrequencyMultiplierKeyList = Enumerable.Repeat("Hz", 2).ToArray();
        public double[] OutputAmplitudeList = Enumerable.Repeat(0D, 2).ToArray();
        public double[] OutputOffsetList = Enumerable.Repeat(0D, 2).ToArray();
        public double[] OutputPhaseList = Enumerable.Repeat(0D, 2).ToArray();
        public double[] OutputDutyCycleList = Enumerable.Repeat(0D, 2).ToArray();
        public TargetVersion Target = new TargetVersion();
        public uint OscilloscopeNumTimeDivisions = 10U;
        public uint OscilloscopeNumVoltsDivisions = 8U;
        /// <summary>
        /// One more colour than there are input channels, so this index range is not the channel
        /// index range.
        /// </summary>
        public Color[] OscilloscopeColorList = new Color[5];
        public Color[] SignalGeneratorColorList = new Color[2];
        /// <summary>
        /// Sixteen slots, matching the custom colour list of the standard Windows colour dialog.
        /// </summary>
        public Color[] CustomColorList = new Color[16];
        public ShadowMemory()
        {
        }
    }
}
