/*
 * Gives worker threads a shared start and stop lifecycle. Start resets a manual-reset stop event
 * and runs Run on a newly created named thread. Stop sets that event, waits for Run to return,
 * clears the thread and resets the event, so the object can be started again. Subclasses write Run
 * as a loop that checks StopEvent and returns once it is set.
 */
using System.Threading;
//-----------------------------------------------------------------------------
namespace Oscilloscope
{
  public abstract class BaseThread
  {
    private Thread Thread;
    private string ThreadName;
    protected EventWaitHandle StopEvent;
    //-----------------------------------------------------------------------------
    public BaseThread(string name)
    {
      this.ThreadName = name;
      // Manual reset keeps the event signalled, so every check inside Run sees the stop request
      // until Stop resets it after the join.
      this.StopEvent  = new EventWaitHandle(false, EventResetMode.ManualReset);
    }
    //-----------------------------------------------------------------------------
    public virtual void Start()
    {
      this.StopEvent.Reset();
      ThreadStart threadStart = new ThreadStart(this.Run);
      this.Thread             = new Thread(threadStart);
      this.Thread.Name        = this.ThreadName;
      this.Thread.Start();
    }
    //-----------------------------------------------------------------------------
    public void Join()
    {
      this.Thread.Join();
    }
    //-----------------------------------------------------------------------------
    public virtual void Stop()
    {
      // Stop does nothing if the thread was never started or has already been stopped.
      if (this.Thread == null)
        return;

      this.StopEvent.Set();
      this.Thread.Join ();
      this.Thread = null;
      this.StopEvent.Reset();
    }
    //-----------------------------------------------------------------------------
    public abstract void Run();
  }
}
