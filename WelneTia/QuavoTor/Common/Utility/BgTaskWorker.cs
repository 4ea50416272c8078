/*
 * Runs queued actions one after another on one BackgroundWorker thread, so callers can hand work
 * off without blocking. AddWork enqueues under a lock on the queue and starts the worker when it
 * is idle. BgWorker_DoWork drains the queue. BgWorker_RunWorkerCompleted restarts the worker when
 * actions arrived too late for the loop to take them. Exceptions thrown by an action or by
 * starting the worker are swallowed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 利用线程回调路由通知后台任务
    /// </summary>
    public class BgTaskWorker
    {
        #region private
        private Queue<Action> _loaderQue;
        private BackgroundWorker bgWorker;
        public BgTaskWorker()
        {
            _loaderQue = new Queue<Action>();
            bgWorker = new BackgroundWorker();
            bgWorker.DoWork += BgWorker_DoWork;
            bgWorker.RunWorkerCompleted += BgWorker_RunWorkerCompleted;
        }
        public void AddWork(Action action)
        {
            try
            {
                lock (_loaderQue)
                {
                    _loaderQue.Enqueue(action);
                }
                // If the loop has already found the queue empty but the worker has not completed
                // yet, IsBusy is still true; the action then waits in the queue until
                // BgWorker_RunWorkerCompleted restarts the worker.
                if (!bgWorker.IsBusy)
                {
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception)
            {

            }
        }

        private void BgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (_loaderQue.Count > 0)
            {
                Action task = null;
                // Dequeue runs under the same lock AddWork uses, and the inner check keeps it from
                // running on an empty queue.
                lock (_loaderQue)
                {
                    if (_loaderQue.Count > 0)
                    {
                        task = _loaderQue.Dequeue();
                    }
                }
                if (task != null)
                {
                    // A throwing action is swallowed, so the loop goes on with the next one.
                    try
                    {
                        task();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        private void BgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_loaderQue.Count > 0)
            {
                if (!bgWorker.IsBusy)
                {
                    bgWorker.RunWorkerAsync();
                }
            }
        }
        #endregion
    }
}
