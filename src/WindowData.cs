/*
 * Holds one captured window: interleaved raw samples, the channel mask they follow, the sampling
 * period and the division count at capture. Clone and the copy constructor copy both arrays, so a
 * copy stays unchanged when the original slot is refilled. SetNumSamples must run before a copy is
 * made, since Samples starts unset.
 */
using System;
using System.Linq;

namespace Oscilloscope
{
    class WindowData : ICloneable
    {
        public short[] Samples;
        public bool[] SamplesChannelList;
        public double SamplingTime;
        public double NumTimeDivisions;

        public WindowData()
        {
            SamplesChannelList = Enumerable.Repeat<bool>(false, HardwareDefines.NumADChannels).ToArray();
        }

        public WindowData Clone()
        {
            return new WindowData(this);
        }

        #region 'ICloneable'

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        public WindowData(WindowData wd)
        {
            Samples = (short[])wd.Samples.Clone();
            SamplesChannelList = (bool[])wd.SamplesChannelList.Clone();
            SamplingTime = wd.SamplingTime;
            NumTimeDivisions = wd.NumTimeDivisions;
        }

        public void SetNumSamples(uint numSamples)
        {
            Samples = new short[numSamples];
        }
    }
}
