/*
 * Log severities numbered from 0, with Crash as the last value.
 */
using System;

namespace QuavoTor.Common.Logging
{
    public enum LogType
    {
        Information = 0,
        Warning,
        Error,
        Exception,
        Unknown,
        Crash
    }
}
