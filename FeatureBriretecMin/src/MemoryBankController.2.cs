/*
 * Reads and writes one byte in a single memory bank of a network node, passing each byte that is
 * read, whether from a bank read or an incoming message, to OnLedStateRead.
 */
using System;
using System.Collections.Generic;

internal class MemoryBankController : MemoryBankAccessBase
{
    public MemoryBankController(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    public override List<UInt16> UsedMemoryBanks()
    {
        var result = new List<UInt16>();
        result.Add((UInt16)MagicValues.kx(5));
        return result;
    }
    /// <summary>
    /// Starts a read of the same bank the class reports as used, with OnLedStateRead as the
    /// callback.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((UInt16)MagicValues.kx(5), (Byte)MagicValues.kx(4), (Byte)MagicValues.kx(0), OnLedStateRead, node);
    }
    protected override void OnMessageReceived(CommLayerInterface.CommunicationMessage message)
    {
        // Takes a single byte from the message payload.
        byte value = message.Data[MagicValues.kx(1)];
        OnLedStateRead(value);
    }
    protected override void WriteByteToBank(Int32 value, NetworkLayout.NetworkNode node)
    {
        // The write is placed between an unlock and a lock of that same bank.
        UnlockMemoryBank((UInt16)MagicValues.kx(5), node);
        byte[] buffer = new byte[MagicValues.kx(0)];
        buffer[MagicValues.kx(1)] = (Byte)value;
        WriteMemoryBank((UInt16)MagicValues.kx(5), (Byte)MagicValues.kx(4), buffer, node);
        LockMemoryBank((UInt16)MagicValues.kx(5), node);
    }
}
