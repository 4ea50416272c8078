using System.IO;

namespace QuavoTor.Common.Logging
{
    /// <summary>
    /// 日志文件
    /// </summary>
    public static class FileLogger
    {
        /// <summary>
        /// 日志文件路径，{0} 为日期 yyyy_MM_dd
        /// </summary>
        public static string LOG_FILENAME_FORMAT => Path.Combine(Logger.LogFolder, "{0}.log");

        /// <summary>
        /// 崩溃日志文件路径
        /// </summary>
        public static string CRASH_FILENAME => string.Format(LOG_FILENAME_FORMAT, "crash");
    }
}
