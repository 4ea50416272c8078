using System;

namespace QuavoTor.Common.Logging
{
    /// <summary>
    /// Every write is asynchronous, so callers cannot assume the entry is written when the call
    /// returns.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// 异步写日志
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        void LogAsync(LogType type, string message);

        /// <summary>
        /// 异步写日志
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        /// <param name="exception">异常信息</param>
        void LogAsync(LogType type, string message, Exception exception = null);

        /// <summary>
        /// 记录crash日志
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        void LogCrashAsync(string message, Exception exception);
    }
}
