/*
 * Buffers interleaved raw samples in a 16384-entry ring between a producer that calls PutSamples
 * and a consumer that calls GetSamples. Two counting semaphores track filled and empty slots.
 * PutSamples blocks on each sample until a slot is free, while GetSamples never waits and hands
 * out only whole groups of one sample per active channel. Reset sets the channel mask; it replaces
 * both semaphores and clears the indices and any partly read group.
 */
using System;
using System.Threading;
using System.Linq;

namespace Oscilloscope
{
    class SamplesFIFO
    {
        private const uint NumSamples = 0x4000;
        private short[] Samples = new short[NumSamples];
        public bool[] ChannelList { get; private set; }
        private Semaphore FilledSampleSemaphore = new Semaphore(0, (int)NumSamples);
        private Semaphore EmptySampleSemaphore = new Semaphore((int)NumSamples, (int)NumSamples);
        private uint PutIndex;
        private uint GetIndex;
        private short[] TemporarySamples = new short[HardwareDefines.NumADChannels];
        private ushort TemporarySamplesIndex;
        private ushort NumTemporarySamples;

        public SamplesFIFO()
        {
            ChannelList = Enumerable.Repeat<bool>(false, HardwareDefines.NumADChannels).ToArray();
        }

        public void Reset(bool[] channelList)
        {
            FilledSampleSemaphore = new Semaphore(0, (int)NumSamples);
            EmptySampleSemaphore = new Semaphore((int)NumSamples, (int)NumSamples);

            PutIndex = 0;
            GetIndex = 0;

            TemporarySamplesIndex = 0;
            NumTemporarySamples = 0;
            TemporarySamples = Enumerable.Repeat<short>(0, HardwareDefines.NumADChannels).ToArray();

            Array.Copy(channelList, ChannelList, HardwareDefines.NumADChannels);
        }

        /// <summary>
        /// Rounds size down to whole groups (500 with 3 active channels becomes 498), so a
        /// completed group always fits in samples. On return, size holds the count copied and
        /// channelList holds the mask those samples follow.
        /// </summary>
        public void GetSamples(short[] samples, ref uint size, bool[] channelList)
        {
            uint NumSamplesGot = 0;
            uint NumActiveChannels = (uint)ChannelList.Where(x => x).Count();

            Array.Copy(ChannelList, channelList, HardwareDefines.NumADChannels);
            size = (size / NumActiveChannels) * NumActiveChannels;

            // Each sample is read without waiting. Partial groups stay in TemporarySamples until a
            // later call completes them, which keeps the channel order.
            while(NumSamplesGot < size && FilledSampleSemaphore.WaitOne(0))
            {
                TemporarySamples[TemporarySamplesIndex] = Samples[GetIndex];
                if(++GetIndex >= NumSamples)
                {
                    GetIndex = 0;
                }

                if(++TemporarySamplesIndex >= HardwareDefines.NumADChannels)
                {
                    TemporarySamplesIndex = 0;
                }
                ++NumTemporarySamples;

                // Freeing the slot for each sample lets a blocked PutSamples continue as soon as
                // one entry is read.
                EmptySampleSemaphore.Release();

                if(NumTemporarySamples >= NumActiveChannels)
                {
                    Array.Copy(TemporarySamples, 0, samples, NumSamplesGot, NumActiveChannels);
                    NumTemporarySamples = 0;
                    TemporarySamplesIndex = 0;
                    NumSamplesGot += NumActiveChannels;
                }
            }

            size = NumSamplesGot;
        }

        /// <summary>
        /// Blocks on each sample while the ring is full, so the producer can never get more than
        /// the ring size ahead of the reader.
        /// </summary>
        public void PutSamples(short[] samples, uint size)
        {
            for(uint Index = 0; Index < size; ++Index)
            {
                EmptySampleSemaphore.WaitOne();

                Samples[PutIndex] = samples[Index];
                if(++PutIndex >= NumSamples)
                {
                    PutIndex = 0;
                }

                FilledSampleSemaphore.Release();
            }
        }
    }
}
