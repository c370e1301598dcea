/*
 * Reads and writes a node's emergency settings and reports bank 5 as its only used memory bank.
 * Each read asks for one byte from bank 5 and passes it through a callback to the matching Handle
 * method. Writes skip the bank and send a command entry with the same arguments 8 and 9 plus a
 * data payload.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

internal class SettingsAccessor : MemoryBankDevice
{
    internal SettingsAccessor(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { 5 };
    }

    protected override void ReadLevelValue(NetworkNode node)
    {
        ReadMemoryBank(5, 4, 1, ProcessEmergencyLevel, node);
    }

    protected override void ReadDimmingState(NetworkNode node)
    {
        ReadMemoryBank(5, 7, 1, ProcessDimmingState, node);
    }

    protected override void ReadEmergencyState(NetworkNode node)
    {
        ReadMemoryBank(5, 6, 1, ProcessEmergencyState, node);
    }

    protected override void WriteLevel(int emergencyLevel, NetworkNode node)
    {
        byte[] data = new byte[2];
        data[0] = Convert.ToByte(emergencyLevel);
        // The level command carries two bytes: the level itself, then the fixed value 4.
        data[1] = 4;
        WriteCommandEntry(8, 9, data, node, true);
    }

    protected override void WriteDimming(bool dimmingEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = (byte)(dimmingEnabled ? 2 : 10);

        WriteCommandEntry(8, 9, data, node, true);
    }

    protected override void WriteFeature(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        // The byte runs opposite to the flag: enabled sends 0 and disabled sends 1.
        data[0] = (byte)(featureEnabled ? 0 : 1);

        WriteCommandEntry(8, 9, data, node, true);
    }

    private void ProcessEmergencyLevel(CommunicationMessage message)
    {
        byte data = message.Data[0];
        HandleEmergencyLevelRead(data);
    }

    private void ProcessEmergencyState(CommunicationMessage message)
    {
        byte data = message.Data[0];
        // Only a byte of exactly 1 counts as true, so 0, 2 or any other value reads as false.
        HandleEmergencyStateRead(data == 1);
    }

    private void ProcessDimmingState(CommunicationMessage message)
    {
        byte data = message.Data[0];
        HandleDimmingStateRead(data == 1);
    }
}
