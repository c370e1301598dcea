/*
 * Reads and writes the aux supply voltage memory bank of a network node through base-class bank
 * helpers, and records each received message as one row of the aux supply voltage table.
 */
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class AuxSupplyMemoryBank : BankedDeviceBase
{
    public AuxSupplyMemoryBank(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// The list holds just this one bank number.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
               {
                   (ushort)Memory.PQMMemoryBanks.AUX_SUPPLY_VOLTAGE
               };
    }

    protected override void performFeatureInternal(NetworkNode node)
    {
        ReadMemoryBank((ushort)Memory.PQMMemoryBanks.AUX_SUPPLY_VOLTAGE, (byte)BankSizes.AUX_SUPPLY_VOLTAGE, (byte)Registers.TOTAL_REGISTERS, cn, node);
    }

    protected override void OnWriteBank(byte[] values, NetworkNode node)
    {
        // The write sits between unlock and lock, so the bank is left locked again once the write
        // returns.
        UnlockMemoryBank((ushort)Memory.PQMMemoryBanks.AUX_SUPPLY_VOLTAGE, node);
        WriteMemoryBank((ushort)Memory.PQMMemoryBanks.AUX_SUPPLY_VOLTAGE, (byte)BankSizes.AUX_SUPPLY_VOLTAGE, values, node);
        LockMemoryBank((ushort)Memory.PQMMemoryBanks.AUX_SUPPLY_VOLTAGE, node);
    }

    protected override void AddFeatureRow(CommunicationMessage message)
    {
        // Only the first data byte becomes the row's single value.
        FeatureData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows.Add(new object[]
                                                                         {
                                                                             message.Data[0]
                                                                         });
    }
}
