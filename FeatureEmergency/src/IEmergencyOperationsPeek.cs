/*
 * Reads and writes a network node's emergency level, dimming state and feature state through
 * memory bank operations inherited from MemoryBankDeviceBase. LightSettingsAccessor issues each
 * read as a ReadMemoryBank call on one bank with a callback, and sends its writes as command
 * entries through WriteCommandEntry. The two subclasses keep those reads but override the three
 * writes. They do an unlock, a write at a fixed offset and a lock on that same bank, in that
 * order.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;

/// <summary>
/// Writes go straight into the bank that UsedMemoryBanks reports, instead of through the base
/// class's command entries.
/// </summary>
internal class LightSettingsWriter : LightSettingsAccessor
{
    internal LightSettingsWriter(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }
    protected override void WriteEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        // Convert.ToByte throws OverflowException for an emergencyLevel outside 0..255. It runs
        // before UnlockMemoryBank, so such a call sends nothing to the node.
        byte[] data = new byte[ProtocolConstants.mb(1)];
        data[ProtocolConstants.mb(0)] = Convert.ToByte(emergencyLevel);
        UnlockMemoryBank((ushort)ProtocolConstants.mb(5), node);
        WriteMemoryBank((ushort)ProtocolConstants.mb(5), (byte)ProtocolConstants.mb(4), data, node);
        LockMemoryBank((ushort)ProtocolConstants.mb(5), node);
    }
    protected override void WriteDimmingCommand(bool dimmingEnabled, NetworkNode node)
    {
        byte[] data = new byte[ProtocolConstants.mb(1)];
        // The flag becomes one of two constant values, ProtocolConstants.mb(1) for true and
        // ProtocolConstants.mb(0) for false.
        data[ProtocolConstants.mb(0)] = (byte)(dimmingEnabled ? ProtocolConstants.mb(1) : ProtocolConstants.mb(0));
        UnlockMemoryBank((ushort)ProtocolConstants.mb(5), node);
        WriteMemoryBank((ushort)ProtocolConstants.mb(5), (byte)ProtocolConstants.mb(6), data, node);
        LockMemoryBank((ushort)ProtocolConstants.mb(5), node);
    }
    protected override void WriteFeatureCommand(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[ProtocolConstants.mb(1)];
        data[ProtocolConstants.mb(0)] = (byte)(featureEnabled ? ProtocolConstants.mb(1) : ProtocolConstants.mb(0));
        UnlockMemoryBank((ushort)ProtocolConstants.mb(5), node);
        WriteMemoryBank((ushort)ProtocolConstants.mb(5), (byte)ProtocolConstants.mb(7), data, node);
        LockMemoryBank((ushort)ProtocolConstants.mb(5), node);
    }
}

/// <summary>
/// Supplies the reads for all three settings, plus command-entry writes that the subclasses
/// replace.
/// </summary>
internal class LightSettingsAccessor : MemoryBankDeviceBase
{
    internal LightSettingsAccessor(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }
    /// <summary>
    /// Every read and every direct write in these classes targets this one bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ProtocolConstants.mb(5) };
    }
    protected override void ReadEmergencyLevel(NetworkNode node)
    {
        // The value is not returned here. It reaches OnEmergencyLevelReceived as a
        // CommunicationMessage when the read completes.
        ReadMemoryBank((ushort)ProtocolConstants.mb(5), (byte)ProtocolConstants.mb(4), (byte)ProtocolConstants.mb(1), new Action<CommunicationMessage>(OnEmergencyLevelReceived), node);
    }
    protected override void ReadDimmingState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.mb(5), (byte)ProtocolConstants.mb(7), (byte)ProtocolConstants.mb(1), new Action<CommunicationMessage>(OnDimmingStateReceived), node);
    }
    protected override void ReadFeatureState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.mb(5), (byte)ProtocolConstants.mb(6), (byte)ProtocolConstants.mb(1), new Action<CommunicationMessage>(OnFeatureStateReceived), node);
    }
    protected override void WriteEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        // The payload carries two slots. The level goes in slot mb(0), and slot mb(1) holds mb(4),
        // the same constant used elsewhere as the level's offset in the bank.
        byte[] data = new byte[ProtocolConstants.mb(2)];
        data[ProtocolConstants.mb(1)] = (byte)ProtocolConstants.mb(4);
        data[ProtocolConstants.mb(0)] = Convert.ToByte(emergencyLevel);
        // The final argument is a bool, computed from the comparison of ProtocolConstants.mb(1)
        // with zero.
        WriteCommandEntry((ushort)ProtocolConstants.mb(8), (byte)ProtocolConstants.mb(9), data, node, ProtocolConstants.mb(1) != 0);
    }
    protected override void WriteDimmingCommand(bool dimmingEnabled, NetworkNode node)
    {
        byte[] data = new byte[ProtocolConstants.mb(1)];
        // The true and false cases send different constants here (mb(2) or mb(10)), not the mb(1)
        // or mb(0) encoding the subclasses write.
        data[ProtocolConstants.mb(0)] = (byte)(dimmingEnabled ? ProtocolConstants.mb(2) : ProtocolConstants.mb(10));
        WriteCommandEntry((ushort)ProtocolConstants.mb(8), (byte)ProtocolConstants.mb(9), data, node, ProtocolConstants.mb(1) != 0);
    }
    protected override void WriteFeatureCommand(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[ProtocolConstants.mb(1)];
        // The payload is chosen between mb(0) and mb(1) by the flag.
        data[ProtocolConstants.mb(0)] = (byte)(featureEnabled ? ProtocolConstants.mb(0) : ProtocolConstants.mb(1));
        WriteCommandEntry((ushort)ProtocolConstants.mb(8), (byte)ProtocolConstants.mb(9), data, node, ProtocolConstants.mb(1) != 0);
    }
    private void OnEmergencyLevelReceived(CommunicationMessage message)
    {
        // Only the byte at index mb(0) of the reply is used. Any further bytes are ignored.
        byte value = message.Data[ProtocolConstants.mb(0)];
        dd((int)value);
    }
    private void OnFeatureStateReceived(CommunicationMessage message)
    {
        byte value = message.Data[ProtocolConstants.mb(0)];
        // Only a byte equal to ProtocolConstants.mb(1) yields true. Every other value is passed on
        // as false.
        de(value == ProtocolConstants.mb(1));
    }
    private void OnDimmingStateReceived(CommunicationMessage message)
    {
        byte value = message.Data[ProtocolConstants.mb(0)];
        // The same equality test as the feature callback, with the bool passed to the dd overload
        // that takes a bool.
        dd(value == ProtocolConstants.mb(1));
    }
}

/// <summary>
/// Behaves like LightSettingsWriter, except that the unlock is sent before the payload is built.
/// </summary>
internal class LightSettingsMemoryWriter : LightSettingsAccessor
{
    internal LightSettingsMemoryWriter(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }
    protected override void WriteEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ProtocolConstants.mb(5), node);
        byte[] data = new byte[ProtocolConstants.mb(1)];
        // In an unchecked context the cast keeps only the low eight bits, so 300 becomes 44
        // instead of throwing.
        data[ProtocolConstants.mb(0)] = (byte)emergencyLevel;
        WriteMemoryBank((ushort)ProtocolConstants.mb(5), (byte)ProtocolConstants.mb(4), data, node);
        LockMemoryBank((ushort)ProtocolConstants.mb(5), node);
    }
    protected override void WriteDimmingCommand(bool dimmingEnabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ProtocolConstants.mb(5), node);
        byte[] data = new byte[ProtocolConstants.mb(1)];
        // Utility.Conversion.ToByte turns the flag into the stored byte.
        data[ProtocolConstants.mb(0)] = Utility.Conversion.ToByte(dimmingEnabled);
        WriteMemoryBank((ushort)ProtocolConstants.mb(5), (byte)ProtocolConstants.mb(6), data, node);
        LockMemoryBank((ushort)ProtocolConstants.mb(5), node);
    }
    protected override void WriteFeatureCommand(bool featureEnabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ProtocolConstants.mb(5), node);
        byte[] data = new byte[ProtocolConstants.mb(1)];
        data[ProtocolConstants.mb(0)] = Utility.Conversion.ToByte(featureEnabled);
        WriteMemoryBank((ushort)ProtocolConstants.mb(5), (byte)ProtocolConstants.mb(7), data, node);
        LockMemoryBank((ushort)ProtocolConstants.mb(5), node);
    }
}
