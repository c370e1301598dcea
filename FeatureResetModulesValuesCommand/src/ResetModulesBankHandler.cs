/*
 * Reads and writes one node memory bank that holds a reset-modules-values command. A read requests
 * the bank from its base address, and the confirmation callback decodes the reply into a module ID
 * and a reset-to-factory flag. It then adds them as a row to the feature's value table. A write
 * wraps the raw bytes between an unlock and a lock of the same bank.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

class ResetModulesBankHandler : BankHandlerBase
{
    public ResetModulesBankHandler(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> {
            (UInt16)MemoryBankIndex.ResetModulesValuesCommand
        };
    }

    protected override void ReadFromNode(NetworkNode node)
    {
        byte offset = (byte)MemoryBanks.MemoryBankAddress;
        byte size = (byte)ResetModulesValuesCommand.MAX_SIZE;
        // The reply is handled by OnReadMemoryBankConfirmation, which adds the table row.
        ReadMemoryBank((UInt16)MemoryBankIndex.ResetModulesValuesCommand, offset, size, OnReadMemoryBankConfirmation, node);
    }

    protected override void WriteToNode(byte[] values, NetworkNode node)
    {
        // Unlock, write and lock are issued in this order for the same bank index.
        UnlockMemoryBank((UInt16)MemoryBankIndex.ResetModulesValuesCommand, node);

        byte offset = (byte)MemoryBanks.MemoryBankAddress;
        WriteMemoryBank((UInt16)MemoryBankIndex.ResetModulesValuesCommand, offset, values, node);

        LockMemoryBank((UInt16)MemoryBankIndex.ResetModulesValuesCommand, node);

        return;
    }

    protected override void OnReadMemoryBankConfirmation(CommunicationMessage message)
    {
        // Big-endian assembly, e.g. bytes 0x01,0x02,0x03,0x04 give 0x01020304.
        UInt32 modID = ((UInt32)(message.Data[(int)ResetModulesValuesCommand.ModIDMostSignificantByte]) << 24) |
                        ((UInt32)(message.Data[(int)ResetModulesValuesCommand.ModIDNextSignificantByte]) << 16) |
                        ((UInt32)(message.Data[(int)ResetModulesValuesCommand.ModIDNextLeastSignificantByte]) << 8) |
                        message.Data[(int)ResetModulesValuesCommand.ModIDLeastSignificantByte];

        // Any nonzero byte gives true; only zero gives false.
        Boolean resetToFactory = Convert.ToBoolean(message.Data[(int)ResetModulesValuesCommand.ResetToFactory]);
        // Row values follow column order: module ID first, then the flag.
        FeatureData[FeatureSet.ResetModulesValuesCommand.Values].Rows.Add(new Object[] { modID, resetToFactory });
    }
}
