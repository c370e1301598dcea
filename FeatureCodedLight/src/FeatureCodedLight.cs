using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// This feature represents a coded light feature which
/// allows to control a small light on lock/access point reader devices.
/// </summary>
internal class BankReaderBase : BankAccessBase
{
    /// <param name="commManager">
    /// The communication manager object.
    /// </param>
    public BankReaderBase(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <returns>
    /// The list of the banks which this feature will set/get.
    /// </returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // No memory bank is listed because this variant writes through WriteCommandEntry rather
        // than a memory bank write.
        return new List<ushort>();
    }

    /// <summary>
    /// Gets the encoding of the coded light memory.
    /// </summary>
    protected override void FeatureRetrieved(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.Get(4), (byte)ProtocolConstants.Get(5),
                       (byte)ProtocolConstants.Get(0), new Action<CommunicationMessage>(HandleFeatureGet), node);
    }

    /// <summary>
    /// Sets the mode of the coded light feature.
    /// </summary>
    protected override void SetBankEnabled(bool enabled, NetworkNode node)
    {
        // the encoded value
        byte value = (byte)(enabled ? ProtocolConstants.Get(0) : ProtocolConstants.Get(1));

        // allocate memory for the bytes of the operation
        byte[] data = new byte[ProtocolConstants.Get(2)];
        data[ProtocolConstants.Get(1)] = value;
        // The other slot of the command payload is filled with the payload length constant, not
        // the on/off value.
        data[ProtocolConstants.Get(0)] = (byte)ProtocolConstants.Get(2);

        // The last argument is computed from a comparison rather than written as a literal.
        WriteCommandEntry((ushort)ProtocolConstants.Get(6), (byte)ProtocolConstants.Get(0), data, node,
                          ProtocolConstants.Get(0) != 0);
    }

    /// <summary>
    /// Extracts the on/off value from the message and calls the callback.
    /// </summary>
    protected override void HandleBankMessage(CommunicationMessage message)
    {
        // call the callback
        HandleFeatureGet((message.Data[ProtocolConstants.Get(1)] & ProtocolConstants.Get(3)) > ProtocolConstants.Get(1));
    }
}

/// <summary>
/// Implementation of the coded light feature that uses the user memory bank.
/// </summary>
internal class BankReader : BankReaderBase
{
    /// <param name="commManager">
    /// The communication manager object.
    /// </param>
    public BankReader(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <returns>
    /// The list of the banks which this feature will set/get.
    /// </returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // This must name the same bank that FeatureRetrieved reads and SetBankEnabled unlocks,
        // writes and relocks.
        return new List<ushort>() { (ushort)ProtocolConstants.Get(7) };
    }

    /// <summary>
    /// Gets the encoding of the coded light memory.
    /// </summary>
    protected override void FeatureRetrieved(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.Get(7), (byte)ProtocolConstants.Get(8),
                       (byte)ProtocolConstants.Get(0), new Action<CommunicationMessage>(HandleFeatureGet), node);
    }

    /// <summary>
    /// Unlocks the memory bank, sets the encoding of the coded light memory and locks the bank again.
    /// </summary>
    protected override void SetBankEnabled(bool enabled, NetworkNode node)
    {
        // This encoding must match the comparison in HandleBankMessage, or a value written here
        // will read back as the opposite state.
        byte value = (byte)(enabled ? ProtocolConstants.Get(0) : ProtocolConstants.Get(1));

        // The write below sits between this unlock and the relock; moving it outside that pair
        // changes how the bank is left.
        UnlockMemoryBank((ushort)ProtocolConstants.Get(7), node);

        // set the value
        int bank = ProtocolConstants.Get(7);
        int word = ProtocolConstants.Get(8);
        byte[] data = new byte[ProtocolConstants.Get(0)];
        data[ProtocolConstants.Get(1)] = value;
        WriteMemoryBank((ushort)bank, (byte)word, data, node);

        // Relocking comes last so the bank is left locked again after the write, whichever state
        // was written.
        LockMemoryBank((ushort)ProtocolConstants.Get(7), node);
    }

    /// <summary>
    /// Extracts the on/off value from the message and calls the callback.
    /// </summary>
    protected override void HandleBankMessage(CommunicationMessage message)
    {
        // The light reads as on only when this byte exactly equals the value SetBankEnabled writes
        // for "enabled"; any other byte reads as off.
        bool enabled = message.Data[ProtocolConstants.Get(1)] == ProtocolConstants.Get(0);
        HandleFeatureGet(enabled);
    }
}
