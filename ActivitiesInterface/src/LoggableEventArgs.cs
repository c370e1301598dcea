using System;

namespace ActivitiesInterface
{
	/// <summary>
	/// A log message raised by an activity or the executor.
	/// </summary>
	public class LoggableEventArgs : EventArgs
	{
		public enum Levels
		{
			Mandatory,
			Minimal,
			Medium,
			Error,
			Warning,
			Info,
			Host,
			Debug,
			Verbose,
			Trace
		}

		public enum Type
		{
			Unknown,
			Info,
			Activity,
			Communication,
			File,
			Report,
			Production,
			Complete,
			FinalStatus,
			Invisible
		}

		public LoggableEventArgs(string message, DateTime time, Levels level)
			: this(message, time, level, Type.Unknown)
		{ }

		public LoggableEventArgs(string message, DateTime time, Levels level, Type logType)
		{
			Message = message;
			Time = time;
			Level = level;
			LogType = logType;
		}

		public string Message { get; private set; }
		public DateTime Time { get; private set; }
		public Levels Level { get; private set; }
		public Type LogType { get; private set; }
	}
}
