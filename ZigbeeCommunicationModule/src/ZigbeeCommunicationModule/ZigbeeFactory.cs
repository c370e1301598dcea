namespace ZigbeeCommunicationModule
{
    /// <summary>
    /// Builds the ZigBee communication handler the program registers for CommType.Zigbee.
    /// </summary>
    public static class ZigbeeFactory
    {
        /// <summary>
        /// A handler over the ZigBee USB dongle, offering the computer's serial ports.
        /// </summary>
        public static ZigbeeCommHandler CreateZigbeeCommHandler()
        {
            return new ZigbeeCommHandler(new ZigbeeDongleController(), new SerialPortDetector());
        }
    }
}
