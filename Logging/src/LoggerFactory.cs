using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Logging
{
    /// <summary>
    /// Builds log4net loggers in code: one appender per (type, file path) pair.
    /// </summary>
    public static class LoggerFactory
    {
        private const string Pattern = "%date [%thread] %-5level %logger - %message%newline%exception";

        /// <summary>
        /// Rolling files are kept under this size, with this many older files beside them.
        /// </summary>
        private const string MaximumFileSize = "1MB";
        private const int MaxSizeRollBackups = 5;

        /// <param name="name">Logger name, written on each line.</param>
        /// <param name="logTargets">Type and file path of each file to write.</param>
        /// <param name="additive">Whether lines also go to the appenders of the root logger.</param>
        public static ILogging CreateLogger(string name, List<Tuple<LogType, string>> logTargets, bool additive)
        {
            ILog log = LogManager.GetLogger(typeof(LoggerFactory).Assembly, name);
            Logger logger = (Logger)log.Logger;
            foreach (Tuple<LogType, string> target in logTargets)
            {
                logger.AddAppender(CreateAppender(name, target.Item1, target.Item2));
            }
            logger.Additivity = additive;
            logger.Level = Level.All;
            logger.Hierarchy.Configured = true;
            return new Log4NetLogging(log, logTargets.Select(target => target.Item2).FirstOrDefault());
        }

        private static IAppender CreateAppender(string name, LogType logType, string path)
        {
            PatternLayout layout = new PatternLayout(Pattern);
            layout.ActivateOptions();
            FileAppender appender = logType == LogType.RollingFile
                ? new RollingFileAppender
                {
                    RollingStyle = RollingFileAppender.RollingMode.Size,
                    MaximumFileSize = MaximumFileSize,
                    MaxSizeRollBackups = MaxSizeRollBackups,
                    StaticLogFileName = true
                }
                : new FileAppender();
            appender.Name = name + " " + logType;
            appender.File = path;
            appender.AppendToFile = true;
            appender.Layout = layout;
            appender.ActivateOptions();
            return appender;
        }

        private class Log4NetLogging : ILogging
        {
            private readonly ILog _log;
            private readonly string _location;

            public Log4NetLogging(ILog log, string location)
            {
                _log = log;
                _location = location;
            }

            public void Info(string message)
            {
                _log.Info(message);
            }

            public void Warning(string message)
            {
                _log.Warn(message);
            }

            public void Error(string message, Exception exception = null)
            {
                _log.Error(message, exception);
            }

            public void Fatal(string message, Exception exception, IEnumerable<string> details = null)
            {
                if (details != null)
                {
                    message = string.Join(Environment.NewLine, new[] { message }.Concat(details));
                }
                _log.Fatal(message, exception);
            }

            public string GetLogLocation()
            {
                return _location;
            }
        }
    }
}
