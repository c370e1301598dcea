using System;
using Zentevik.FlexUnit;

namespace ZigbeeIoLib.DongleCommandHandler
{
  /// <summary>
  /// ZigBee Commissioning ScanData message.
  /// </summary>
  internal class ScanDataMessage : DeviceMessage
  {
    /// <summary>
    /// Command constructor.
    /// </summary>
    /// <param name="timestamp">Time tag for message.</param>
    /// <param name="cmd">Command to decode.</param>
    /// <exception cref="ArgumentException">
    /// If command specified is not of correct type.
    /// </exception>
    public ScanDataMessage(DateTime timestamp, Command cmd)
      : base(timestamp)
    {
      // Compared against the partial REQ-less response pattern, so only ScanData responses pass.
      if (cmd != COMMAND_MESSAGE)
      {
        throw new ArgumentException("Specified cmd not of type " +
                                    GetType().Name);
      }

      // Arguments are expected as: 0 response marker, 1 sequence number, 2 error code, 3 device
      // index, 4 and 5 hex values with a two-character prefix.
      if (cmd.Arguments.Count > 2)
      {
        // Responses whose sequence number differs from the last one sent leave every field at its
        // default, so ErrorResult reads as the enum's zero value.
        if (byte.Parse(cmd.Arguments[1]) == sequenceNr)
        {
          command = AbstractDeviceMonitor.MakeCopyOfCommand(cmd);
          errorResult = (Error) byte.Parse(cmd.Arguments[2]);
          if (errorResult == Error.ERR_SUCCESS)
          {
            if (cmd.Arguments.Count > 5)
            {
              deviceIndex = byte.Parse(cmd.Arguments[3]);
              // Substring(2) drops the prefix before hex parsing; for example "0x00178801" parses
              // to 0x178801.
              ieeeAddress = ulong.Parse(cmd.Arguments[4].Substring(2),
                                        System.Globalization.NumberStyles.
                                          HexNumber);
              extPanId = ulong.Parse(cmd.Arguments[5].Substring(2),
                                     System.Globalization.NumberStyles.
                                       HexNumber);
            }
            else
            {
              // A success code with too few arguments is downgraded to a failure so callers never
              // read unset device fields as valid.
              errorResult = Error.ERR_FAILED;
            }
          }
        }
      }
    }

    /// <summary>
    /// Parse command into specific commissioning message.
    /// </summary>
    /// <param name="timestamp">Time tag for message.</param>
    /// <param name="cmd">Command to decode.</param>
    public static DeviceMessage Parse(DateTime timestamp,
                                      Command cmd)
    {
      return new ScanDataMessage(timestamp, cmd);
    }

    /// <summary>
    /// Create command to send a ScanData message.
    /// </summary>
    /// <param name="sequenceNr">Sequence number.</param>
    /// <param name="deviceNr">Device number.</param>
    /// <returns>Command containing the message.</returns>
    public static Command SendMessage(byte sequenceNr, byte deviceNr)
    {
      // Stored statically, so only the most recent request's sequence number is recognised; this
      // is shared by all instances and threads.
      ScanDataMessage.sequenceNr = sequenceNr;
      return new Command(component, function, new object[] {request, sequenceNr,
                         deviceNr});
    }

    /// <summary>
    /// ErrorResult property.
    /// </summary>
    public Error ErrorResult { get { return errorResult; } }

    /// <summary>
    /// DeviceIndex property.
    /// </summary>
    public byte DeviceIndex { get { return deviceIndex; } }

    /// <summary>
    /// IeeeAddress property.
    /// </summary>
    public ulong IeeeAddress { get { return ieeeAddress; } }

    /// <summary>
    /// ExtPanId property.
    /// </summary>
    public ulong ExtPanId { get { return extPanId; } }

    /// <summary>
    /// Type property.
    /// </summary>
    public static Command Type { get { return COMMAND_MESSAGE; } }

    #region Private members

    private static byte sequenceNr;
    private static string component = "Commissioning";
    private static string function = "ScanData";
    private static readonly string request = "REQ";
    private static readonly string response = "RSP";
    private static readonly Command COMMAND_MESSAGE =
      new Command(CommandOptions.Partial, component, function,
                  new object[] {response});
    private Command command;
    private byte deviceIndex;
    private ulong ieeeAddress;
    private ulong extPanId;
    private Error errorResult;
    #endregion
  }
}
