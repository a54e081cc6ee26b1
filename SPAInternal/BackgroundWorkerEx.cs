using System.ComponentModel;
using System.Threading;

namespace SPAInternal
{
    /// <summary>
    /// A BackgroundWorker whose work can be ended at once.
    /// </summary>
    public class BackgroundWorkerEx : BackgroundWorker
    {
        /// <summary>
        /// This is set only while the work runs. workThreadLock lets StopImmediately and the end of
        /// the work agree on whether an abort may still land.
        /// </summary>
        private Thread workThread;
        private readonly object workThreadLock = new object();

        /// <summary>
        /// Ends the running work at once; the run then completes as cancelled.
        /// </summary>
        public void StopImmediately()
        {
            lock (workThreadLock)
            {
                Thread thread = workThread;
                if (thread != null)
                {
                    CancelAsync();
                    // The cancel comes first so the run reports cancelled. The abort reaches
                    // OnDoWork as a ThreadAbortException.
                    thread.Abort();
                }
            }
        }

        /// <summary>
        /// Runs the work on the worker's thread, which StopImmediately may abort.
        /// </summary>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            workThread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
                lock (workThreadLock)
                {
                    // once the work is done the thread goes back to the pool: no abort may reach it
                    workThread = null;
                }
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true;
                // Without ResetAbort, the exception would rethrow at the end of the catch. With
                // it, the thread carries on and the run completes as cancelled.
                Thread.ResetAbort();
            }
            finally
            {
                workThread = null;
            }
        }
    }
}
