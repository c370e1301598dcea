using System;
using System.Collections.Generic;
using System.Globalization;

namespace Zentevik.FlexUnit
{
    /// <summary>
    /// A partial command stands for every command with its component, function and leading
    /// arguments; a full command for itself only.
    /// </summary>
    public enum CommandOptions
    {
        Full,
        Partial
    }

    /// <summary>
    /// A text command "[Component,Function,argument,...]" as sent to and received from a device.
    /// Arguments are kept as text; numbers are written in invariant culture.
    /// </summary>
    public class Command
    {
        public Command(string component, string function, object[] arguments)
            : this(CommandOptions.Full, component, function, arguments)
        {
        }

        public Command(CommandOptions options, string component, string function)
            : this(options, component, function, new object[0])
        {
        }

        public Command(CommandOptions options, string component, string function, object[] arguments)
        {
            Options = options;
            Component = component;
            Function = function;
            Arguments = new List<string>();
            foreach (object argument in arguments)
            {
                Arguments.Add(Convert.ToString(argument, CultureInfo.InvariantCulture));
            }
        }

        public CommandOptions Options { get; private set; }

        public string Component { get; private set; }

        public string Function { get; private set; }

        public List<string> Arguments { get; private set; }

        /// <summary>
        /// Reads "[Component,Function,argument,...]"; text without the brackets or without a
        /// function gives null.
        /// </summary>
        public static Command Parse(string text)
        {
            text = text.Trim();
            if (!text.StartsWith("[", StringComparison.Ordinal) || !text.EndsWith("]", StringComparison.Ordinal))
            {
                return null;
            }
            string[] parts = text.Substring(1, text.Length - 2).Split(',');
            if (parts.Length < 2)
            {
                return null;
            }
            object[] arguments = new object[parts.Length - 2];
            Array.Copy(parts, 2, arguments, 0, arguments.Length);
            return new Command(parts[0], parts[1], arguments);
        }

        /// <summary>
        /// Equal when component and function match and, if either side is partial, its arguments
        /// begin the other's; two full commands need all arguments equal.
        /// </summary>
        public static bool operator ==(Command left, Command right)
        {
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            {
                return ReferenceEquals(left, right);
            }
            if (left.Component != right.Component || left.Function != right.Function)
            {
                return false;
            }
            Command pattern = left.Options == CommandOptions.Partial && (right.Options == CommandOptions.Full || left.Arguments.Count <= right.Arguments.Count) ? left : right;
            Command other = ReferenceEquals(pattern, left) ? right : left;
            if (pattern.Options == CommandOptions.Full ? pattern.Arguments.Count != other.Arguments.Count : pattern.Arguments.Count > other.Arguments.Count)
            {
                return false;
            }
            for (int i = 0; i < pattern.Arguments.Count; i++)
            {
                if (pattern.Arguments[i] != other.Arguments[i])
                {
                    return false;
                }
            }
            return true;
        }

        public static bool operator !=(Command left, Command right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return this == obj as Command;
        }

        public override int GetHashCode()
        {
            return (Component ?? string.Empty).GetHashCode() ^ (Function ?? string.Empty).GetHashCode();
        }

        public override string ToString()
        {
            List<string> parts = new List<string> { Component, Function };
            parts.AddRange(Arguments);
            return "[" + string.Join(",", parts) + "]";
        }
    }

    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(Command command, DateTime timeReceived)
        {
            Command = command;
            TimeReceived = timeReceived;
        }

        public Command Command { get; private set; }

        public DateTime TimeReceived { get; private set; }
    }
}
