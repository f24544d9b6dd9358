/*
 * Appends each log call to the file named at construction as one line of local time, level and
 * message, with any exception's text on the lines after it. Every public method passes its level
 * to Write. Write builds the text outside the lock, then creates the folder and appends the text
 * under one lock, so that lines written from several threads do not mix.
 */
using System;
using System.Globalization;
using System.IO;

namespace Optimist.Class.Logging
{
    /// <summary>
    /// Appends timestamped lines to a log file; the folder is created on the first write. A log
    /// that cannot be written is skipped, so logging never breaks the program.
    /// </summary>
    internal class FileLogger : ILogger
    {
        /// <summary>
        /// Held by all writes of this instance only; a second FileLogger on the same file has its
        /// own lock.
        /// </summary>
        private readonly object _lock = new object();

        internal FileLogger(string logFileName)
        {
            LogFileName = logFileName;
        }

        public string LogFileName { get; private set; }

        public void Debug(string message) { Write("DEBUG", message, null); }

        public void Info(string message) { Write("INFO", message, null); }

        public void Warn(string message) { Write("WARN", message, null); }

        public void Error(string message) { Write("ERROR", message, null); }

        public void Error(string message, Exception exception) { Write("ERROR", message, exception); }

        public void Error(Exception ex) { Write("ERROR", ex.Message, ex); }

        public void Fatal(string message) { Write("FATAL", message, null); }

        public void Fatal(string message, Exception exception) { Write("FATAL", message, exception); }

        private void Write(string level, string message, Exception exception)
        {
            // Invariant culture keeps the timestamp's digits and separators the same whatever the
            // user's locale is.
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " " + level + " " + message + Environment.NewLine;
            // The exception's ToString text, including its type, message and stack trace, follows
            // on its own lines.
            if (exception != null)
                line += exception + Environment.NewLine;
            try
            {
                lock (_lock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFileName));
                    File.AppendAllText(LogFileName, line);
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
