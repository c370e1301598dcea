/*
 * Reads and writes one value in a single memory bank on a network node, using the same bank number
 * for the read, the write and the unlock and lock around each write. Received messages yield one
 * byte of their data, widened to int.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

using Utility;

internal class MemoryBankController : MemoryBankDriver
{
    public MemoryBankController(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)Constants.kx(5) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.kx(5), 
                        (byte)Constants.kx(4), 
                        (byte)Constants.kx(0),
                        new Action<CommunicationMessage>(co), 
                        node);
    }

    protected override void HandleReceivedMessage(CommunicationMessage message)
    {
        // Uses the same index constant that WriteValueToBank fills, so reads and writes target one
        // position.
        byte num = message.Data[Constants.kx(1)];
        co((int)num);
    }

    protected override void WriteValueToBank(int value, NetworkNode node)
    {
        // The bank is unlocked only for the duration of this one write.
        UnlockMemoryBank((ushort)Constants.kx(5), node);
        byte[] array = new byte[Constants.kx(0)];
        array[Constants.kx(1)] = (byte)value;
        WriteMemoryBank((ushort)Constants.kx(5), (byte)Constants.kx(4), array, node);
        LockMemoryBank((ushort)Constants.kx(5), node);
    }
}
