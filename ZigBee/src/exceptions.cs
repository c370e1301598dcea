/*
 * Two serializable exception types report a problem with a ZigBeeCommand; each prefixes the
 * command's ToString output with the given text and a colon, and keeps the command in a public
 * field for catchers.
 */
using System;
using System.Runtime.Serialization;

namespace ZigBee
{
    [Serializable]
    public class MalformedCommandException : Exception
    {
        public ZigBeeCommand command;

        /// <summary>
        /// command must be non-null, as its ToString runs while building the base message.
        /// </summary>
        public MalformedCommandException(string message, ZigBeeCommand command) : base(String.Format("{0}: {1}", message, command.ToString()))
        {
            this.command = command;
        }

        public MalformedCommandException(string message, ZigBeeCommand command, Exception inner) : base(String.Format("{0}: {1}", message, command.ToString()), inner)
        {
            this.command = command;
        }

        /// <summary>
        /// Deserialization constructor; restores only base Exception state.
        /// </summary>
        public MalformedCommandException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class MatchHeaderException : Exception
    {
        public ZigBeeCommand command;

        public MatchHeaderException(string message, ZigBeeCommand command) : base(String.Format("{0}: {1}", message, command.ToString()))
        {
            this.command = command;
        }

        /// <summary>
        /// Passes inner on as InnerException, with the same message format.
        /// </summary>
        public MatchHeaderException(string message, ZigBeeCommand command, Exception inner) : base(String.Format("{0}: {1}", message, command.ToString()), inner)
        {
            this.command = command;
        }

        public MatchHeaderException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
