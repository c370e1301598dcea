internal class MemoryBankController : MemoryBankAccessBase
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    public MemoryBankController(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Method to get the memory banks that are used by the feature that will perform exclusive tag access
    /// </summary>
    /// <returns>list of memory banks</returns>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        // This bank id must match the one used by the read, unlock, write and lock calls.
        return new System.Collections.Generic.List<ushort>() { (ushort)ProtocolConstants.kx(5) };
    }

    /// <summary>
    /// Method that starts reading the value from the node
    /// </summary>
    /// <param name="node">The node to read from</param>
    protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ProtocolConstants.kx(5), (byte)ProtocolConstants.kx(4), (byte)ProtocolConstants.kx(0), HandleMessage, node);
    }

    /// <summary>
    /// Method that gets invoked when the reading is complete
    /// </summary>
    /// <param name="message">The message received from the device</param>
    protected override void HandleMessage(CommLayerInterface.CommunicationMessage message)
    {
        // Reads the same byte offset that WriteValueToNode fills, so a written value reads back
        // unchanged.
        byte temp = message.Data[ProtocolConstants.kx(1)];
        co((int)temp);
    }

    /// <summary>
    /// Method that writes the value to the node
    /// </summary>
    /// <param name="value">The value to write</param>
    /// <param name="node">The node to write to</param>
    protected override void WriteValueToNode(int value, NetworkLayout.NetworkNode node)
    {
        // The bank must be unlocked before the write and locked again after it. The three calls
        // run in this order.
        base.UnlockMemoryBank((ushort)ProtocolConstants.kx(5), node);

        // The buffer length is the same constant used as the read length.
        byte[] data = new byte[ProtocolConstants.kx(0)];
        data[ProtocolConstants.kx(1)] = (byte)value;
        // The byte cast keeps only the low 8 bits of value, so 300 is stored as 44.
        base.WriteMemoryBank((ushort)ProtocolConstants.kx(5), (byte)ProtocolConstants.kx(4), data, node);

        base.LockMemoryBank((ushort)ProtocolConstants.kx(5), node);
    }
}
