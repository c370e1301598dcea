/*
 * Reads and writes a node's reserved memory bank for the reset-modules feature, and turns each
 * reset response into a row of the feature's values table. Writes unlock the bank, write, then
 * lock it again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

using Common;
using Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class ResetModulesCommandHandler : MemoryBankAccessBase
{
    public ResetModulesCommandHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)EMemoryBank.Reserved };
    }

    protected override void ReadFunction(NetworkNode node)
    {
        // Reads the reserved region at its offset and length, and hands the result to
        // ReadFunctionCallback rather than returning it.
        ReadMemoryBank((ushort)EMemoryBank.Reserved, (byte)EMemoryOffset.ReservedMemory, (byte)EMemoryLength.ReservedMemory, ReadFunctionCallback, node);
    }

    protected override void ApplyBankWrite(byte[] values, NetworkNode node)
    {
        // The bank stays unlocked only between these calls, so the write must come after unlock
        // and before lock.
        UnlockMemoryBank((ushort)EMemoryBank.Reserved, node);
        WriteMemoryBank((ushort)EMemoryBank.Reserved, (byte)EMemoryOffset.ReservedMemory, values, node);
        LockMemoryBank((ushort)EMemoryBank.Reserved, node);
    }

    protected override void StoreResetModuleValues(CommunicationMessage message)
    {
        // Builds a big-endian index from three bytes starting at OCR1_ModuleIndex plus the
        // OCR1_Value byte; for example 00 00 01 02 gives 258.
        UInt32 index = (UInt32)(message.Data[(byte)EReadResetValuesResponse.OCR1_ModuleIndex] << 24 | 
            message.Data[(byte)EReadResetValuesResponse.OCR1_ModuleIndex + 1] << 16 |
            message.Data[(byte)EReadResetValuesResponse.OCR1_ModuleIndex + 2] << 8 |
            message.Data[(byte)EReadResetValuesResponse.OCR1_Value]);
        // A nonzero byte gives true and zero gives false.
        Boolean value = Convert.ToBoolean(message.Data[(byte)EReadResetValuesResponse.ResettedValue]);

        FeatureData[FeatureSet.ResetModulesValuesCommand.Values].Rows.Add(new System.Object[] { index, value });
    }
}
