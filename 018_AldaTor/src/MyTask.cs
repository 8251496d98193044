using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///     Generic propuse task (thread)
/// </summary>
public class MyTask : IDisposable {

  /// <summary>
  ///     Task (thread) state
  /// </summary>
  public enum ThreadState {
    Stopping=3,	//Task is stopped running and deallocating resources
    Running=2,  //Task is running and can exchange messages
    Startup=1,  //Task is starting and initializing resources
    Stopped=0   //Task is not running
  };

  private byte fDoRun;
  private Queue fQueue;
  private Object fRunParam;
  protected Thread fThr;
  protected Mutex fExclusive;
  protected Queue fSyncQueue;
  protected ThreadState State;

  private void RunWrapper (Object param) {
    Run (param);
  }

  /// <summary>
  /// Caller must hold fExclusive; dependent tasks are stopped first, then the worker is signalled
  /// and joined before fThr is cleared.
  /// </summary>
  private void StopUnsafe () {
    StopDependentTasks();
    DoRun = false;
    Thread.VolatileWrite (ref fDoRun, 0);
    fThr.Join ();
    fThr = null;
    State = ThreadState.Stopped;
  }

  /// <summary>
  ///     If DoRun==false Run will be stopped.
  ///     If DoRun==true Run will be launched
  /// </summary>
  protected bool DoRun {
    get {return Thread.VolatileRead (ref fDoRun) != 0;}
    set {
      int x = (value ? 1 : 0);
      Thread.VolatileWrite (ref fDoRun, (byte)x);
    }
  }

  /// <summary>
  ///     This parameter was transferd to the Start routine
  /// </summary>
  protected Object RunParam {
    get { return fRunParam;}
  }

  private void ez () {
  }

  /// <summary>
  ///     This is virtual wrapper for ses of Initial, Loop and Final.
  ///     You can override this method, but if you override, you must call
  ///     Initial, run loop while Loop return true and Final
  /// </summary>
  protected virtual void Run (Object param) {
    if (Initial (param)) {
      State = ThreadState.Running;
      if (DoRun) {
	// DoRun is checked after each Loop call, so a Loop that blocks delays stopping until it
	// returns.
	while (Loop (param) && DoRun) {}
      }
    }
    State = ThreadState.Stopping;
    Final (param);
  }

  /// <summary>
  ///     This is virtual method called as first. It called in worker thread context.
  /// </summary>
  protected virtual bool Initial (Object param) {
    ClearQueue ();
    return true;
  }

  /// <summary>
  ///     This is virtual method called in loop until return false or DoRun become as false. 
  ///     It called in worker thread context.
  /// </summary>
  protected virtual bool Loop (Object param) {
    return true;
  }

  /// <summary>
  ///     This is virtual method called as last. It called in worker thread context.
  /// </summary>
  protected virtual void Final (Object param) {
    ClearQueue ();
  }

  protected readonly List<MyTask> DependentTasks = new List<MyTask>();

  /// <summary>
  ///     Construct new task, put in Stopped state
  /// </summary>
  public MyTask () {
    fExclusive = new Mutex();
    fQueue = new Queue();
    fSyncQueue = Queue.Synchronized (fQueue);
    State = ThreadState.Stopped;
  }

  /// <summary>
  ///     Start worker task (if task is not started before). Pass parameter to Run.
  /// </summary>
  public void Start (Object param) {
    // fExclusive serialises Start and Stop; a running task is stopped and joined before a new
    // thread is created.
    fExclusive.WaitOne ();
    if (State != ThreadState.Stopped)
      StopUnsafe ()
      ;
    fRunParam = param;
    State = ThreadState.Startup;
    fThr = new Thread (new ParameterizedThreadStart (RunWrapper));
    // DoRun is set before the thread starts so Run does not see the flag from the previous stop.
    DoRun = true;
    fThr.Start (param);
    fExclusive.ReleaseMutex ();
  }

  /// <summary>
  ///     Stop worker task
  /// </summary>
  public void Stop () {
    fExclusive.WaitOne ();
    if (State != ThreadState.Stopped)
      StopUnsafe ();
    fRunParam = null;
    fExclusive.ReleaseMutex ();
  }

  /// <summary>
  ///     Send qrgument to worker task
  /// </summary>
  public void PostMsg (Object msg) {
    fSyncQueue.Enqueue (msg);
  }

  /// <summary>
  ///     Deallocate messages
  /// </summary>
  public void ClearQueue () {
    fSyncQueue.Clear ();
  }

  /// <summary>
  ///     Waint msecs milliseconds messages, and return first message or null if no messages.
  /// </summary>
  public Object ReceiveMsg (uint msecs) {
    Object msg = null;
    // Polls every 1 ms; a msecs value of N waits about 2N ms, and 0 gives one 1 ms check. Returns
    // null once DoRun is cleared.
    while (fSyncQueue.Count == 0) {
      if (msecs != 0) Thread.Sleep (1);
      Thread.Sleep (1);
      if (! DoRun) return null;
      if ( msecs-- == 0) return null;
    }
    msg = fSyncQueue.Dequeue ();
    return msg;
  }

  /// <summary>
  ///     Wait indefinitly messages, and return first message or null if worker task DoRun value fails.
  /// </summary>
  public Object ReceiveMsg () {
    Object msg = null;
    while (fSyncQueue.Count == 0) {
      Thread.Sleep (1);
      if (! DoRun) return null;
    }
    msg = fSyncQueue.Dequeue ();
    return msg;
  }

  /// <summary>
  ///     Add dependent task. When task stopped all nested dependent tasks will be stopped.
  /// </summary>
  public void AddDependentTask (MyTask task) {
    DependentTasks.Add (task);
  }

  /// <summary>
  ///     Stop all nested dependent tasks.
  /// </summary>
  public void StopDependentTasks () {
    // Stop is called on each dependent, which in turn stops its own dependents, so the whole chain
    // is stopped before this task's thread.
    foreach (MyTask t in DependentTasks) t.Stop ();
  }

  /// <summary>
  ///     True when invoke from worker task or false in client tasks
  /// </summary>
  public bool IsInMyThread {
    // True only while a worker thread exists; after Stop, fThr is null.
    get { return Thread.CurrentThread == fThr;}
  }

  protected virtual void Dispose (bool disposing) {
    if (disposing) ez ();
  }
  public void Dispose () {
    Dispose (true);
    GC.SuppressFinalize (this);
  }
}
