/*
 * Reads and writes a one-byte value in a single memory bank of a node; reads and incoming messages
 * both end in ReaderCallback, and each write is wrapped in an unlock and a lock of that bank.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class MemoryBankController : MemoryBankDevice
{
    public MemoryBankController(ICommunicationManager commManager)
        : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)LayoutConstants.kx(5) };
    }

    protected override void ReadValue(NetworkNode node)
    {
        // read
        ReadMemoryBank((ushort)LayoutConstants.kx(5), (byte)LayoutConstants.kx(4), (byte)LayoutConstants.kx(0), new Action<CommunicationMessage>(ReaderCallback), node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        byte data = message.Data[LayoutConstants.kx(1)];
        // The byte is widened to int unchanged, so reported values stay within 0 to 255.
        ReaderCallback((int)data);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)LayoutConstants.kx(5), node);

        // write to memory
        byte[] buffer = new byte[LayoutConstants.kx(0)];
        // The cast keeps only the low eight bits of value, so 300 is stored as 44.
        buffer[LayoutConstants.kx(1)] = (byte)value;
        WriteMemoryBank((ushort)LayoutConstants.kx(5), (byte)LayoutConstants.kx(4), buffer, node);

        LockMemoryBank((ushort)LayoutConstants.kx(5), node);
    }
}
