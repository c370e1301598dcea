namespace SoftwareUpdateInterface
{
    /// <summary>
    /// Update parameters a device reports: its packet size and its wait times. The number of
    /// packets is worked out by the executor from the file size and the packet size.
    /// </summary>
    public class UpdateParameters
    {
        public UpdateParameters(ushort packetSize, byte waitTimeBetweenPackets, byte waitTimeAfterSwitch)
        {
            PacketSize = packetSize;
            WaitTimeBetweenPackets = waitTimeBetweenPackets;
            WaitTimeAfterSwitch = waitTimeAfterSwitch;
        }

        public ushort PacketSize { get; }

        public byte WaitTimeBetweenPackets { get; }

        public byte WaitTimeAfterSwitch { get; }

        public ushort CalculatedNumberOfPackets { get; set; }
    }
}
