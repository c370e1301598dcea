using System;
using System.Collections.Generic;

namespace Logging
{
    /// <summary>
    /// Where a logger writes: a plain file, or a file rolled over by size.
    /// </summary>
    public enum LogType
    {
        File,
        RollingFile
    }

    /// <summary>
    /// A named logger writing to the files it was created with.
    /// </summary>
    public interface ILogging
    {
        void Info(string message);

        void Warning(string message);

        /// <summary>
        /// The exception, when given, is written after the message.
        /// </summary>
        void Error(string message, Exception exception = null);

        /// <summary>
        /// Writes the message, then each line of details, then the exception.
        /// </summary>
        void Fatal(string message, Exception exception, IEnumerable<string> details = null);

        /// <summary>
        /// Path of the file the logger writes to (the first one when there are several).
        /// </summary>
        string GetLogLocation();
    }
}
