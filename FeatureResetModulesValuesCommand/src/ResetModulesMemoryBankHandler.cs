/*
 * Reads and writes one node memory bank, numbered by ConstantTable.kw(12). Each read response goes
 * to SendMessage, which decodes an address and a validity flag from the message bytes and appends
 * them as a row to the feature's Values table. Writes unlock the bank, write the values, then lock
 * it again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using FeatureGenerics;

internal class ResetModulesValuesCommandApplicationScript : ResetModulesValuesCommandScript {
    public ResetModulesValuesCommandApplicationScript(CommLayer.ICommunicationManager commManager) : base(commManager) {
    }
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new System.Collections.Generic.List<ushort>(){(ushort)ConstantTable.kw(12)};
    }
    protected override void ReadNodeValues(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantTable.kw(12), (byte)ConstantTable.kw(10), (byte)ConstantTable.kw(2), new System.Action<CommLayerInterface.CommunicationMessage>(SendMessage), node);
    }

    protected override void WriteNodeValues(byte[] values, NetworkLayout.NetworkNode node) {
        base.UnlockMemoryBank((ushort)ConstantTable.kw(12), node);
        // The bank is unlocked first and locked last, so it is left locked once the values are
        // written.
        base.WriteMemoryBank((ushort)ConstantTable.kw(12), (byte)ConstantTable.kw(10), values, node);
        base.LockMemoryBank((ushort)ConstantTable.kw(12), node);
    }

    protected override void SendMessage(CommLayerInterface.CommunicationMessage message) {
        bool IsValid;
        // Four data bytes are shifted and OR-ed into one 32-bit address; the byte at index kw(10)
        // fills the lowest bits unshifted.
        uint address = (uint)message.Data[ConstantTable.kw(3)] << ConstantTable.kw(4) | (uint)message.Data[ConstantTable.kw(6)] << ConstantTable.kw(7) | (uint)message.Data[ConstantTable.kw(8)] << ConstantTable.kw(9) | message.Data[ConstantTable.kw(10)];
        // Any nonzero flag byte reads as true.
        IsValid = System.Convert.ToBoolean(message.Data[ConstantTable.kw(11)]);
        System.Data.DataRowCollection rows = base.FeatureData[Utility.FeatureSet.ResetModulesValuesCommand.Values].Rows;
        // Only the address and flag slots are filled; the other columns stay null.
        object[] row = new object[ConstantTable.kw(6)];
        row[ConstantTable.kw(0)] = address;
        row[ConstantTable.kw(3)] = IsValid;
        rows.Add(row);
    }
}
