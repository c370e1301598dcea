// Stands in for the IOLab generic library (namespace IOLab.Generic): the library's logger, which
// hands each message to the sinks its users add.
using System.Collections.Generic;

namespace IOLab.Generic
{
    public enum Severity
    {
        Debug,
        Info,
        Warning,
        Error
    }

    public delegate void LogSink(Severity severity, string origin, string message);

    public sealed class Logger
    {
        private readonly List<LogSink> _sinks = new List<LogSink>();

        public static Logger Instance { get; } = new Logger();

        public void AddSink(LogSink sink)
        {
            lock (_sinks)
                _sinks.Add(sink);
        }

        internal void Log(Severity severity, string origin, string message)
        {
            LogSink[] sinks;
            lock (_sinks)
                sinks = _sinks.ToArray();
            foreach (LogSink sink in sinks)
                sink(severity, origin, message);
        }
    }
}
