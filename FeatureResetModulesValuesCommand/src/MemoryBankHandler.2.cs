/*
 * Ties the reset-modules feature to memory bank 0x000C: reads pass OnMemoryBankValueReceive as the
 * callback, writes are wrapped in unlock and lock calls, and each reset response adds one row to
 * the Values table.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using FeatureGenerics;
using CommLayerInterface;
using Utility;

class MemoryBankHandler : BankCommandBase
{
    public MemoryBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { 0x000C };
    }

    protected override void ReadMemory(NetworkNode node)
    {
        ReadMemoryBank((ushort)0x000C, (byte)0x0A, (byte)0x02, OnMemoryBankValueReceive, node);
    }

    protected override void ApplyBankWrite(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)0x000C, node);
        WriteMemoryBank((ushort)0x000C, (byte)0x0A, values, node);
        LockMemoryBank((ushort)0x000C, node);
    }

    protected override void HandleResetModulesResponse(CommunicationMessage message)
    {
        bool SimpleValueActive = default(bool);

        // Builds the address with byte 3 as the most significant and bytes 6, 8 and 10 below it,
        // so 0x12, 0x34, 0x56, 0x78 gives 0x12345678; Data needs at least 12 bytes, since byte 11
        // is read next.
        uint calculateAddress = (((uint)message.Data[3]) << 24) |
                                   (((uint)message.Data[6]) << 16) |
                                   (((uint)message.Data[8]) << 8) |
                                   (message.Data[10]);

        SimpleValueActive = Convert.ToBoolean(message.Data[11]);
        // Only columns 0 and 3 are set; the other four stay null.
        object[] rowValues = new object[6];
        rowValues[0] = calculateAddress;
        rowValues[3] = SimpleValueActive;
        FeatureData[FeatureSet.ResetModulesValuesCommand.Values].Rows.Add(rowValues);
    }
}
