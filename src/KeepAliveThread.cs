/*
 * Keeps the board link alive. Run waits up to 5 s for either the stop event or the reset event,
 * and sends a keep-alive command only if neither is signalled in that time. Calling Set restarts
 * the wait, so keep-alives are sent only after 5 s with no Set. If a keep-alive fails and no stop
 * is pending, OnDisconnect is posted to CallbackForm's UI thread and the thread ends.
 */
using System.Threading;
using System.Windows.Forms;
//-----------------------------------------------------------------------------
namespace Oscilloscope
{
  public class KeepAliveThread : BaseThread
  {
    //-----------------------------------------------------------------------------
    private const int KeepAliveTimeout = 5000;
    //-----------------------------------------------------------------------------
    private AutoResetEvent KeepAliveResetEvent = new AutoResetEvent(false);
    //-----------------------------------------------------------------------------
    private Connection Connection;
    //-----------------------------------------------------------------------------
    public Form CallbackForm { get; set; }
    //-----------------------------------------------------------------------------
    public Connection.DelegateDisconnect OnDisconnect { get; set; }
    //-----------------------------------------------------------------------------
    public KeepAliveThread(Connection connection)
      : base("KeepAliveThread")
    {
      this.Connection = connection;
    }
    //-----------------------------------------------------------------------------
    public override void Run()
    {
      WaitHandle[] waitHandleArray = new WaitHandle[2];
      waitHandleArray[0] = this.StopEvent;
      waitHandleArray[1] = this.KeepAliveResetEvent;

      while (true)
      {
        // WaitAny returns 0 for a stop, 1 for Set, or WaitHandle.WaitTimeout; the timeout case
        // falls through the switch and sends a keep-alive.
        switch (WaitHandle.WaitAny(waitHandleArray, KeepAliveThread.KeepAliveTimeout))
        {
          case 0:
            return;

          case 1:
            continue;
        }

        if (!this.Connection.CmdKeepAlive())
          break;
      }

      // Reached only when a keep-alive fails; a failure during shutdown is not reported.
      if (!this.StopEvent.WaitOne(0))
        this.CallbackForm.BeginInvoke(this.OnDisconnect);
    }
    //-----------------------------------------------------------------------------
    public void Set()
    {
      if (KeepAliveResetEvent != null)
        KeepAliveResetEvent.Set();
    }
  }
}
