/*
 * Reads and writes one memory bank on a network node through the base handler's helpers, and turns
 * received messages into rows of the auxiliary supply voltage table. Writes unlock the bank, write
 * it and lock it again.
 */
using System.Collections.Generic;

internal class SupplyVoltageReader : MemoryBankHandler
{
    public SupplyVoltageReader(CommLayer.ICommunicationManager commManager) : base(commManager)
    {

    }

    /// <summary>
    /// Every read and write below uses this same bank number, so changing it here means changing it
    /// in each call.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantLookup.kv(4) };
    }

    protected override void WriteStart(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.kv(4), (byte)ConstantLookup.kv(3), (byte)ConstantLookup.kv(1),
            cn, node);
    }

    protected override void WriteBankValues(byte[] values, NetworkLayout.NetworkNode node)
    {
        //Unlock the memory bank, write the values and lock it again
        UnlockMemoryBank((ushort)ConstantLookup.kv(4), node);
        WriteMemoryBank((ushort)ConstantLookup.kv(4), (byte)ConstantLookup.kv(3), values, node);
        LockMemoryBank((ushort)ConstantLookup.kv(4), node);
    }

    /// <summary>
    /// Each message adds one row to the supply voltage table, holding one element copied from the
    /// message data.
    /// </summary>
    protected override void AddSupplyVoltageRow(CommLayerInterface.CommunicationMessage message)
    {
        object[] row = new object[ConstantLookup.kv(1)];
        row[ConstantLookup.kv(0)] = message.Data[ConstantLookup.kv(0)];
        FeatureData[Utility.FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows.Add(row);
    }
}
