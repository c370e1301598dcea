using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using Utility;

internal class AuxSupplyBankAccess : MemoryBankDevice
{
    /// <inheritdoc />
    public AuxSupplyBankAccess(ICommunicationManager commManager) : base(commManager)
    {
        // All required initialization is done in the base class constructor
    }

    /// <summary>
    /// Reports the single bank this feature reads and writes, the same bank used by the read and
    /// write sequences below.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>{(ushort)ConstantTable.kv(4)};
    }

    protected override void ReadNodeValues(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.kv(4), (byte)ConstantTable.kv(3), (byte)ConstantTable.kv(1), ProcessMessage, node);
    }

    protected override void WriteNodeValues(byte[] values, NetworkNode node)
    {
        // The bank is unlocked before the write and locked again afterwards, so the write lands
        // inside that window and the bank is left locked once the sequence finishes.
        UnlockMemoryBank((ushort)ConstantTable.kv(4), node);

        // Write Aux Supply Voltage
        WriteMemoryBank((ushort)ConstantTable.kv(4), (byte)ConstantTable.kv(3), values, node);
        
        LockMemoryBank((ushort)ConstantTable.kv(4), node);
    }

    /// <summary>
    ///     Adds a row holding the aux supply voltage from the reply
    /// </summary>
    /// <param name="message"> Reply message </param>
    protected override void ProcessMessage(CommunicationMessage message)
    {
        DataRowCollection rows = FeatureData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows;
        // The row has exactly one column, filled from the first byte of the reply data.
        object[] rowValues = new object[ConstantTable.kv(1)];
        rowValues[ConstantTable.kv(0)] = message.Data[ConstantTable.kv(0)];
        rows.Add(rowValues);
    }
}
