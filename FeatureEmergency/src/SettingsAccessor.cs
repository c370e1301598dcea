/*
 * Reads and writes a node's emergency settings, kept at fixed byte addresses in memory bank 5.
 * Each read fetches one byte and hands it to a private callback, which converts it and raises the
 * matching received event. The setters do not write the bank themselves. They send a command entry
 * with command 8 and target 9, and its payload carries the encoded value. Subclasses override
 * these setters to write the bank directly.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class SettingsAccessor : MemoryBankDevice
{
    /// <summary>
    /// Offsets 4, 6 and 7 below are byte addresses within this bank, and the subclasses write to
    /// the same addresses.
    /// </summary>
    protected const ushort SettingsMemoryBank = 5;
    protected const byte EmergencyLevelAddress = 4;
    protected const byte DimmingAddress = 6;
    protected const byte FeatureEnabledAddress = 7;

    private const ushort WriteMemoryBankCommand = 8;
    private const byte CommandEntryTarget = 9;

    internal SettingsAccessor(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { SettingsMemoryBank };
    }

    protected override void ReadBrightnessLevel(NetworkNode node)
    {
        ReadMemoryBank(SettingsMemoryBank,
            EmergencyLevelAddress, 1, OnEmergencyFeatureReceivedCallback, node);
    }

    protected override void ReadDimmingState(NetworkNode node)
    {
        ReadMemoryBank(SettingsMemoryBank,
            FeatureEnabledAddress, 1, OnEmergencyFeatureStateReceivedCallback, node);
    }

    protected override void ReadFeatureState(NetworkNode node)
    {
        ReadMemoryBank(SettingsMemoryBank,
            DimmingAddress, 1, OnEmergencyDimmingReceivedCallback, node);
    }

    protected override void ImplementSetEmergencyFeature(int emergencyLevel, NetworkNode node)
    {
        // The payload is the level byte followed by the address it belongs to. Convert.ToByte
        // throws OverflowException for levels outside 0–255, such as 256, so nothing is sent then.
        var data = new byte[2];

        // Command entry
        data[0] = Convert.ToByte(emergencyLevel);
        data[1] = EmergencyLevelAddress;
        WriteCommandEntry(WriteMemoryBankCommand, CommandEntryTarget, data, node,
            true);
    }

    protected override void ApplyDimming(bool dimmingEnabled, NetworkNode node)
    {
        var data = new byte[1];

        // Command entry
        data[0] = (byte)(dimmingEnabled ? 2 : 10);
        WriteCommandEntry(WriteMemoryBankCommand, CommandEntryTarget, data, node,
            true);
    }

    protected override void SetFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        var data = new byte[1];

        // Command entry
        data[0] = (byte)(featureEnabled ? 0 : 1);
        WriteCommandEntry(WriteMemoryBankCommand, CommandEntryTarget, data, node,
            true);
    }

    #region Event handling

    private void OnEmergencyFeatureReceivedCallback(CommunicationMessage message)
    {
        // Only the first byte of the reply is used, and it is raised unchanged as the level, so
        // 0x32 raises 50.
        var data = message.Data[0];
        RaiseEmergencyReceived((int)data);
    }

    private void OnEmergencyDimmingReceivedCallback(CommunicationMessage message)
    {
        var data = message.Data[0];
        // Only a byte of exactly 1 counts as true, so 0, 2 or any other value raises false.
        RaiseEmergencyDimmingReceived(data == 1);
    }

    private void OnEmergencyFeatureStateReceivedCallback(CommunicationMessage message)
    {
        var data = message.Data[0];
        RaiseIsEmergencyFeatureEnabledReceived(data == 1);
    }

    #endregion
}
