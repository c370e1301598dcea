/*
 * Reads one-byte emergency values from a node's memory bank asynchronously, reporting each through
 * a callback, and sends changes as access-coded command entries rather than direct bank writes.
 * Subclasses override only the writes, so this read path is shared.
 */
using System;
using System.Collections.Generic;
using Utility;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;
using FeatureGenerics.Interface;

internal class StatusCommandChannel : MemoryBankDeviceBase
{
    internal StatusCommandChannel(ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {EMERGENCY_MEMORY_BANK};
    }

    protected override void ReadDimmingLevel(NetworkNode node)
    {
        // The byte comes back later in _emergencyLevelCallback, not as a return value.
        ReadMemoryBank(EMERGENCY_MEMORY_BANK, EMERGENCY_LEVEL_ADDRESS, 1,
            _emergencyLevelCallback, node);
    }

    private void _emergencyLevelCallback(CommunicationMessage message)
    {
        // Only the first byte is used, matching the one-byte read; widening to int is unsigned, so
        // a stored 200 reports 200.
        byte emergencyLevel = message.Data[0];
        _receivedEmergencyLevel((int)emergencyLevel);
    }

    protected override void ReadEmergencyStatus(NetworkNode node)
    {
        ReadMemoryBank(EMERGENCY_MEMORY_BANK, DIMMING_REQUIRED_ADDRESS, 1,
            _dimmingEnabledCallback, node);
    }

    private void _dimmingEnabledCallback(CommunicationMessage message)
    {
        byte dimEnabled = message.Data[0];
        // Reports true only when the byte equals Conversion.ToByte(true); any other value reports
        // false.
        _receivedDIMRequired(dimEnabled == Conversion.ToByte(true));
    }

    protected override void ReadDimmingStatus(NetworkNode node)
    {
        ReadMemoryBank(EMERGENCY_MEMORY_BANK, EMERGENCY_ENABLE_ADDRESS, 1,
            _emergencyEnableCallback, node);
    }

    private void _emergencyEnableCallback(CommunicationMessage message)
    {
        byte emergencyEnable = message.Data[0];
        _receivedEnabled(emergencyEnable == Conversion.ToByte(true));
    }

    protected override void _SetEmergency(int emergencyLevel, NetworkNode node)
    {
        byte[] data = new byte[2];
        data[0] = Convert.ToByte(emergencyLevel);
        // The level address constant travels as the second byte. Convert.ToByte throws before
        // anything is sent if the level is outside 0 to 255.
        data[1] = EMERGENCY_LEVEL_ADDRESS;
        
        WriteCommandEntry(EMERGENCY_COMMAND_ENTRY, COMMAND_ACCESS_CODE, data, node, true);
    }

    protected override void WriteDimmingCommand(bool dimmingEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = (byte) (dimmingEnabled ? 2 : DIMMING_OFF_COMMAND);

        WriteCommandEntry(EMERGENCY_COMMAND_ENTRY, COMMAND_ACCESS_CODE, data, node, true);
    }

    protected override void WriteFeatureCommand(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        // The value is inverted: enabling sends 0 and disabling sends 1.
        data[0] = (byte)(featureEnabled ? 0 : 1);

        WriteCommandEntry(EMERGENCY_COMMAND_ENTRY, COMMAND_ACCESS_CODE, data, node, true);
    }
}
