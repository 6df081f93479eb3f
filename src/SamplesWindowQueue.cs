/*
 * Passes whole capture windows from a filling side to a reading side through two reusable
 * WindowData slots used in turn. The filler calls GetEmptyWindow, which blocks until a slot is
 * free or the stop event is set, fills the returned slot and then calls PutFilledWindow. The
 * reader calls GetFilledWindow or GetLastFilledWindow, which never block, and must call
 * PutEmptyWindow when done. Slots are shared rather than copied, so a window must not be used
 * after it has been handed back.
 */
using System;
using System.Threading;
using System.Reflection;
using System.Linq;

namespace Oscilloscope
{
    class SamplesWindowQueue
    {
        private const uint NumWindows = 2;
        private WindowData[] WindowData;
        private Semaphore FilledWindowSemaphore = new Semaphore(0, (int)NumWindows);
        private Semaphore EmptyWindowSemaphore = new Semaphore((int)NumWindows, (int)NumWindows);
        private uint PutIndex;
        private uint GetIndex;

        public SamplesWindowQueue()
        {
            WindowData = Enumerable.Range(0, (int)NumWindows).Select(x => new WindowData()).ToArray();
        }

        /// <summary>
        /// Replaces every slot's sample array, discarding its contents.
        /// </summary>
        public void SetNumSamples(uint numSamples)
        {
            for(int i = 0; i < NumWindows; ++i)
            {
                WindowData[i].SetNumSamples(numSamples);
            }
        }

        public void Reset()
        {
            FilledWindowSemaphore = new Semaphore(0, (int)NumWindows);
            EmptyWindowSemaphore = new Semaphore((int)NumWindows, (int)NumWindows);

            PutIndex = 0;
            GetIndex = 0;
        }

        public WindowData GetEmptyWindow(EventWaitHandle stopEvent)
        {
            WaitHandle[] handles = {stopEvent,
                                    EmptyWindowSemaphore};

            // WaitAny reports the lowest signalled index, so a set stop event wins over a free
            // slot.
            switch(WaitHandle.WaitAny(handles))
            {
                case 0:
                    // The stopEvent has been signaled or abandoned
                    return null;
                case 1:
                    // One of the Semaphore (EmptyWindowSemaphore) has been signaled
                    return WindowData[PutIndex];
                default:
                    throw new Exception(ResourceMain.InternalError + GetType().Name + "." + MethodBase.GetCurrentMethod().Name + ": switch (WaitHandle.WaitAny)");
            }
        }

        public void PutFilledWindow()
        {
            if(++PutIndex >= NumWindows)
            {
                PutIndex = 0;
            }
            FilledWindowSemaphore.Release();
        }

        public WindowData GetFilledWindow()
        {
            if(!FilledWindowSemaphore.WaitOne(0))
            {
                return null;
            }

            return WindowData[GetIndex];
        }

        public void PutEmptyWindow()
        {
            if(++GetIndex >= NumWindows)
                GetIndex = 0;
            EmptyWindowSemaphore.Release();
        }

        /// <summary>
        /// Hands back every filled window except the newest one unread. The newest is returned
        /// still counted as taken, or null is returned when none is filled.
        /// </summary>
        public WindowData GetLastFilledWindow()
        {
            if(!FilledWindowSemaphore.WaitOne(0))
            {
                return null;
            }

            while(true)
            {
                if(!FilledWindowSemaphore.WaitOne(0))
                {
                    return WindowData[GetIndex];
                }
                PutEmptyWindow();
            }
        }
    }
}
