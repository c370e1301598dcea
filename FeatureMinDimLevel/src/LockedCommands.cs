/*
 * Writes the enabled flag and the scaled value straight into memory bank ci(5), wrapping each
 * write in an unlock before and a lock after. It reads them back through the same bank. Reading
 * the value and handling its reply are inherited from PrimaryCommands, which reads bank ci(5) at
 * offset ci(3) and divides by ci(2). That undoes the multiply done here before writing to that
 * same offset.
 */
using System;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class LockedCommands : PrimaryCommands
{
    public LockedCommands(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void ResetNode(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.ci(5), (byte)ConstantTable.ci(13), (byte)ConstantTable.ci(0), HandleDeviceMessage, node);
    }

    protected override void SendEnabledToDevice(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.ci(5), node);
        var content = new byte[ConstantTable.ci(0)];
        // Only slot ci(1) is filled; the other slots of the ci(0)-long buffer stay zero.
        content[ConstantTable.ci(1)] = Convert.ToByte(enabled);
        WriteMemoryBank((ushort)ConstantTable.ci(5), (byte)ConstantTable.ci(13), content, node);
        // Relocking straight after each write keeps the bank locked between writes.
        LockMemoryBank((ushort)ConstantTable.ci(5), node);
    }

    protected override void HandleDeviceMessage(CommunicationMessage message)
    {
        // Enabled only when the byte equals ci(0) exactly, unlike the masked bit test in
        // PrimaryCommands.
        bool val = message.Data[ConstantTable.ci(1)] == ConstantTable.ci(0);
        AddEnabledRow(val);
    }

    protected override void SendValueToDevice(int value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.ci(5), node);
        var content = new byte[ConstantTable.ci(0)];
        content[ConstantTable.ci(1)] = (byte)(value * ConstantTable.ci(2));
        WriteMemoryBank((ushort)ConstantTable.ci(5), (byte)ConstantTable.ci(3), content, node);
        LockMemoryBank((ushort)ConstantTable.ci(5), node);
    }

    protected override void ReadPhysicalValueFromDevice(NetworkNode node)
    {
        // The lambda captures the node so the response handler knows which node replied.
        ReadMemoryBank((ushort)ConstantTable.ci(14), (byte)ConstantTable.ci(3), (byte)ConstantTable.ci(0), m => HandleDeviceResponse(m, node), node);
    }

    protected override void HandleDeviceResponse(CommunicationMessage message, NetworkNode node)
    {
        int value = message.Data[ConstantTable.ci(1)];
        value = Dali.ArcPowerToLightLevel(value);
        AddPhysicalValueRow(value);
    }
}
