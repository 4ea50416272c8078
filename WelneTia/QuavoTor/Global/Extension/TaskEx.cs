/*
 * Continues a task on a pool thread and hands its result to the UI thread through
 * CommonHelper.InvokeOnUI.
 */
using System;
using System.Threading.Tasks;
using QuavoTor.Common.Utility;

namespace QuavoTor.Global.Extension
{
    /// <summary>
    /// Task 扩展
    /// </summary>
    public static class TaskEx
    {
        /// <summary>
        /// 任务完成后在界面线程上处理结果
        /// </summary>
        public static Task ContinueOnUI<T>(this Task<T> task, Action<T> action)
        {
            // t.Result is read inside the UI callback, so a faulted or canceled task throws there
            // and action is not run.
            return task.ContinueWith(t => CommonHelper.InvokeOnUI(() => action(t.Result)));
        }
    }
}
