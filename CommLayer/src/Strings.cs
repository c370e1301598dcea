namespace CommLayer
{
    /// <summary>
    /// Texts of the communication layer's messages and exceptions.
    /// </summary>
    internal static class Strings
    {
        internal const string CommunicationProtocolDoesNotExist = "Communication protocol {0} does not exist.";
        internal const string NodeTypeNotSupported = "The node type is not supported by any communication protocol.";
        internal const string Connected = "Connected";
        internal const string ExceptionClassNotInitialized = "Class not initialized";
        internal const string GroupQuery = "Querying the groups of this node is not supported.";
        internal const string NetworkNodeNull = "The network node is null.";
        internal const string NodeParameterName = "node";
        internal const string DeviceOrNetworkNull = "The device or the network to remove it from is null.";
    }

    /// <summary>
    /// Names the interfaces use in their settings.
    /// </summary>
    internal static class Protocol
    {
        /// <summary>
        /// The USB interface, whose port is named after the interface itself.
        /// </summary>
        internal const string UsbProtocolName = "USB";
    }
}

namespace CommLayer.Properties
{
    internal static class Strings
    {
        internal const string InvalidHandlerCastExceptionMessageString = "The communication handler of this node does not support this operation.";
    }
}
