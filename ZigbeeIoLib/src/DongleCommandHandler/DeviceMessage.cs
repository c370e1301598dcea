using System;
using System.Collections.Generic;
using Zentevik.FlexUnit;

namespace ZigbeeIoLib.DongleCommandHandler
{
    /// <summary>
    /// A message from the dongle, made from a received command.
    /// </summary>
    internal abstract class DeviceMessage
    {
        protected DeviceMessage(DateTime timestamp)
        {
            Timestamp = timestamp;
        }

        public DateTime Timestamp { get; private set; }
    }

    internal delegate void DeviceMessageReceivedDelegate(DeviceMessage message);

    internal delegate DeviceMessage DeviceMessageParser(DateTime timestamp, Command cmd);

    /// <summary>
    /// The dongle's acknowledgement of a request: "[Component,Function,ACK,sequence,error]".
    /// </summary>
    internal class AcknowledgeMessage : DeviceMessage
    {
        private AcknowledgeMessage(DateTime timestamp, byte sequenceNumber, Error errorResult)
            : base(timestamp)
        {
            SequenceNumber = sequenceNumber;
            ErrorResult = errorResult;
        }

        public byte SequenceNumber { get; private set; }

        public Error ErrorResult { get; private set; }

        /// <summary>
        /// Null when the command is no acknowledgement.
        /// </summary>
        public static DeviceMessage Parse(DateTime timestamp, Command cmd)
        {
            byte sequenceNumber;
            byte errorResult;
            if (cmd.Arguments.Count > 2 && cmd.Arguments[0] == "ACK" && byte.TryParse(cmd.Arguments[1], out sequenceNumber) &&
                byte.TryParse(cmd.Arguments[2], out errorResult))
            {
                return new AcknowledgeMessage(timestamp, sequenceNumber, (Error)errorResult);
            }
            return null;
        }
    }

    /// <summary>
    /// Any other message: a response "[Component,Function,RSP,sequence,error,data...]" or an
    /// indication "[Component,Function,IND,data...]".
    /// </summary>
    internal class DongleMessage : DeviceMessage
    {
        public DongleMessage(DateTime timestamp, Command cmd)
            : base(timestamp)
        {
            Arguments = new List<string>(cmd.Arguments);
        }

        public List<string> Arguments { get; private set; }

        public static DeviceMessage Parse(DateTime timestamp, Command cmd)
        {
            return new DongleMessage(timestamp, cmd);
        }
    }
}
