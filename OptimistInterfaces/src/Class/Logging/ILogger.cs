/*
 * Logging contract with debug, info, warn, error and fatal levels, where error and fatal can take
 * an exception, plus the log file's name.
 */
using System;

namespace Optimist.Class.Logging
{
    public interface ILogger
    {
        void Debug(string message);

        void Error(string message);

        void Error(string message, Exception exception);

        void Fatal(string message);

        void Fatal(string message, Exception exception);

        void Info(string message);

        void Warn(string message);

        void Error(Exception ex);

        string LogFileName { get; }
    }
}
