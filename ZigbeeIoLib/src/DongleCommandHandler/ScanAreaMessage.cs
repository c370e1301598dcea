using Zentevik.FlexUnit;

namespace ZigbeeIoLib.DongleCommandHandler
{
    /// <summary>
    /// Scan Area Message Class.
    /// This class represents the scan area message parsed from handled FlexUnit Command.
    /// </summary>
    internal class ScanAreaMessage : DeviceMessage
    {
        private const string component = "Commissioning";
        private const string function = "ScanArea";
        private const string request = "REQ";
        private const string response = "RSP";
        private static byte sequenceNr = 0;

        /// <summary>
        /// The matcher is partial and holds only the response marker, so any Commissioning/ScanArea
        /// response compares equal to it whatever its sequence number or result.
        /// </summary>
        private static Command COMMAND_MESSAGE = new Command(CommandOptions.Partial, component, function, new object[] { response });

        /// <summary>
        /// Type of Message.
        /// </summary>
        public static Command Type
        {
            get
            {
                return COMMAND_MESSAGE;
            }
        }

        /// <summary>
        /// Scan Area Message.
        /// Creates a new instance of Scan Area Message by parsing the data from the command.
        /// </summary>
        /// <param name="timestamp">Indicate the event time stamp.</param>
        /// <param name="cmd">object containing Scan Area Message Class</param>
        public ScanAreaMessage(System.DateTime timestamp, Command cmd) : base(timestamp)
        {
            if (cmd != COMMAND_MESSAGE)
            {
                throw new System.ArgumentException("Specified cmd not of type " + this.GetType().Name);
            }
            // Only a reply carrying the sequence number of the last sent request is taken;
            // otherwise command stays null, the count stays 0 and the error stays at its default.
            if ((cmd.Arguments.Count > 2) && (byte.Parse(cmd.Arguments[1]) == sequenceNr))
            {
                command = global::ZigbeeIoLib.DongleCommandHandler.AbstractDeviceMonitor.MakeCopyOfCommand(cmd);
                // Arguments[2] is the result byte cast straight to Error; byte.Parse throws on
                // text outside 0 to 255.
                errorResult = (Error)byte.Parse(cmd.Arguments[2]);
                if (errorResult == Error.ERR_OK)
                {
                    if (cmd.Arguments.Count > 3)
                    {
                        numberOfDevicesFound = byte.Parse(cmd.Arguments[3]);
                    }
                    else
                    {
                        // A reply that says OK but carries no device count is downgraded to a
                        // failure, so callers never read a count of 0 as a real result.
                        errorResult = Error.ERR_FAILED;
                    }
                }
            }
        }

        /// <summary>
        /// Parser for creating the instance of ScanAreaMessage
        /// by parsing the received command.
        /// </summary>
        /// <param name="timestamp">Indicate the event time stamp.</param>
        /// <param name="cmd">Received Command.</param>
        /// <returns>Scan Area Message</returns>
        public static DeviceMessage Parse(System.DateTime timestamp, Command cmd)
        {
            return new ScanAreaMessage(timestamp, cmd);
        }

        /// <summary>
        /// Method to trigger the sending of scan area message.
        /// </summary>
        /// <param name="sequenceNr">sequence number of the scan area command.</param>
        /// <param name="nrOfDevices">Number of devices to scan.</param>
        /// <returns>Scan Area Command.</returns>
        public static Command SendMessage(byte sequenceNr, byte nrOfDevices)
        {
            // The static field is shared by every instance, so only the most recent request's
            // reply can be matched; overlapping scans would drop the earlier replies.
            ScanAreaMessage.sequenceNr = sequenceNr;
            return new Command(component, function, new object[] { request, sequenceNr, nrOfDevices });
        }

        private Command command;
        private byte numberOfDevicesFound;
        private Error errorResult;

        /// <summary>
        /// Gets the number of devices found in the scan area.
        /// </summary>
        public byte NumberOfDevicesFound
        {
            get
            {
                return numberOfDevicesFound;
            }
        }

        /// <summary>
        /// Gets the error value from the Scan Area operation.
        /// </summary>
        public Error ErrorResult
        {
            get
            {
                return errorResult;
            }
        }
    }
}
