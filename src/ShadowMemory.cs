/*
 * Keeps one copy of every device setting in public fields, each starting from a fixed default set
 * by its initializer; per-channel values sit in parallel arrays whose lengths come from
 * HardwareDefines, so index i of every input array describes the same channel.
 */
using System.Drawing;
using System.Linq;

namespace Oscilloscope
{
    /// <summary>
    /// Holds the settings last applied to the device. Input arrays are indexed by oscilloscope
    /// channel and output arrays by generator channel.
    /// </summary>
    public class ShadowMemory
    {
        public double InputTriggerLevel = 0;
        public int InputTriggerChannel = 0;
        /// <summary>
        /// Enumerable.Repeat(...).ToArray() gives one element per channel, so a channel index past
        /// HardwareDefines.NumADChannels - 1 throws IndexOutOfRangeException.
        /// </summary>
        public bool[] InputChannelList = Enumerable.Repeat(false, HardwareDefines.NumADChannels).ToArray();
        public string InputSecByDivKey = "10 ms";
        public string[] InputVoltsByDivKeyList = Enumerable.Repeat("100 mV", HardwareDefines.NumADChannels).ToArray();
        public double[] InputOffsetList = Enumerable.Repeat(0D, HardwareDefines.NumADChannels).ToArray();
        public bool[] OutputChannelList = Enumerable.Repeat(false, HardwareDefines.NumDAChannels).ToArray();
        public int[] OutputSignalTypeList = Enumerable.Repeat(0, HardwareDefines.NumDAChannels).ToArray();
        public double[] OutputFrequencyList = Enumerable.Repeat(0D, HardwareDefines.NumDAChannels).ToArray();
        public string[] OutputFrequencyMultiplierKeyList = Enumerable.Repeat("Hz", HardwareDefines.NumDAChannels).ToArray();
        public double[] OutputAmplitudeList = Enumerable.Repeat(0D, HardwareDefines.NumDAChannels).ToArray();
        public double[] OutputOffsetList = Enumerable.Repeat(0D, HardwareDefines.NumDAChannels).ToArray();
        public double[] OutputPhaseList = Enumerable.Repeat(0D, HardwareDefines.NumDAChannels).ToArray();
        public double[] OutputDutyCycleList = Enumerable.Repeat(0D, HardwareDefines.NumDAChannels).ToArray();
        public TargetVersion Target = new TargetVersion();
        public uint OscilloscopeNumTimeDivisions = 10U;
        public uint OscilloscopeNumVoltsDivisions = 8U;
        /// <summary>
        /// Unlike the other per-channel arrays, this length is fixed at 5; every new Color element
        /// is default(Color), which equals Color.Empty, until it is assigned.
        /// </summary>
        public Color[] OscilloscopeColorList = new Color[5];
        public Color[] SignalGeneratorColorList = new Color[HardwareDefines.NumDAChannels];
        public Color[] CustomColorList = new Color[FormPreferences.NumCustomColors];
        /// <summary>
        /// The body is empty because the field initializers run before it and set every default.
        /// </summary>
        public ShadowMemory()
        {
        }
    }
}
