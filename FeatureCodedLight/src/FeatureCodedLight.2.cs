/*
 * Two tri-state features switch a node flag on or off and read it back through HandleInitialRead.
 * The base class writes a two-byte command entry into the Temp bank and tests one bit of the Flags
 * word. The subclass overrides all three steps to write and read a single byte at the PLC Command
 * word.
 */
using CommLayer;
using CommLayerInterface;
using System;
using System.Collections.Generic;

class ReadBankTagCommands : TriStateFeature
{
    public ReadBankTagCommands(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // No bank is listed, since this class writes through WriteCommandEntry, not
        // WriteMemoryBank.
        return new List<ushort>();
    }

    protected override void ApplyEnableState(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte value = (byte)(enabled ? 1 : 0);

        WriteCommandEntry((ushort)MemoryBankID.Temp, 1, new byte[]
        {
                value,
                2
        }, node, true);
    }

    protected override void HandleReplyFlag(CommunicationMessage message)
    {
        // Only the CodeLightModeFinish bit decides the result; other bits in the byte are ignored.
        SetTriStateBool((message.Data[0] & (byte)TempFlagsFieldBits.CodeLightModeFinish) > 0);
    }

    protected override void PerformReadFromNode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBankID.Temp, (byte)TempWords.Flags, 1, HandleInitialRead, node);
    }
}

class WriteBankTagCommands : ReadBankTagCommands
{
    public WriteBankTagCommands(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryBankID.PLC };
    }

    protected override void ApplyEnableState(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte value = (byte)(enabled ? 1 : 0);

        // The PLC write sits between an unlock and a lock, and PLC is the bank UsedMemoryBanks
        // reports.
        UnlockMemoryBank((ushort)MemoryBankID.PLC, node);
        WriteMemoryBank((ushort)MemoryBankID.PLC, (byte)PLCWords.Command, new byte[]
        {
                value
        }, node);
        LockMemoryBank((ushort)MemoryBankID.PLC, node);
    }

    protected override void HandleReplyFlag(CommunicationMessage message)
    {
        // This is an exact comparison, so a byte of 2 reads as false, unlike the bit test in the
        // base class.
        bool state = message.Data[0] == 1;
        SetTriStateBool(state);
    }

    protected override void PerformReadFromNode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBankID.PLC, (byte)PLCWords.Command, 1, HandleInitialRead, node);
    }
}
