/*
 * Appends timestamped log lines to a per-day file in the user's Logs folder, and crash entries to
 * a separate crash file. Every public method ends in Write, which joins the time, level name,
 * message and optional exception text into one entry.
 */
using System;
using System.IO;

namespace QuavoTor.Common.Logging
{
    /// <summary>
    /// 日志：按天写入用户目录下的 Logs 文件夹，崩溃另写 crash.log
    /// </summary>
    public static class Logger
    {
        private static readonly object SyncRoot = new object();

        public static string LogFolder => Path.Combine(Config.UserFolder, "Logs");

        public static void Log(LogType type, string message, Exception exception = null)
        {
            Write(type.ToString(), message, exception);
        }

        public static void LogCrash(string message, Exception exception)
        {
            Log(LogType.Crash, message, exception);
        }

        public static void LogError(string message, Exception exception = null)
        {
            Log(LogType.Error, message, exception);
        }

        public static void LogException(string message, Exception exception)
        {
            Log(LogType.Exception, message, exception);
        }

        public static void LogInfo(string message)
        {
            Log(LogType.Information, message);
        }

        public static void LogFile(string format, params object[] args)
        {
            // With no args the text is logged as it is, so a plain message containing braces
            // doesn't make string.Format throw.
            Log(LogType.Information, args.Length == 0 ? format : string.Format(format, args));
        }

        public static void LogDebug(string format, params object[] args)
        {
            Write("Debug", args.Length == 0 ? format : string.Format(format, args), null);
        }

        private static void Write(string level, string message, Exception exception)
        {
            try
            {
                // The lock serialises folder creation and appends across threads in this process.
                lock (SyncRoot)
                {
                    Directory.CreateDirectory(LogFolder);
                    // Only the level text "Crash" selects the crash file; any other level goes to
                    // the day's file, e.g. an error logged on a given day lands in that day's
                    // yyyy_MM_dd.log as "HH:mm:ss.fff [Error] message".
                    File.AppendAllText(level == nameof(LogType.Crash) ? FileLogger.CRASH_FILENAME : string.Format(FileLogger.LOG_FILENAME_FORMAT, DateTime.Now.ToString("yyyy_MM_dd")),
                        $"{DateTime.Now:HH:mm:ss.fff} [{level}] {message}{(exception == null ? "" : Environment.NewLine + exception)}{Environment.NewLine}");
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
