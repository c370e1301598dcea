/*
 * Reads the ADC memory bank of a network node and passes received messages to a handler that
 * stores each one's first data byte as an auxiliary supply voltage row. Writing values back to the
 * same bank happens between an unlock and a relock.
 */
using System;
using Utility;
using System.Linq;
using CommLayer;
using System.Threading;
using NetworkLayout;
using FeatureGenerics;
using CommLayerInterface;
using System.Collections.Generic;

internal class MemoryBankHandler : MemoryBankDevice
{
    public MemoryBankHandler(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { MemBank.ADC };
    }

    protected override void OnStart(NetworkNode node)
    {
        this.ReadMemoryBank(MemBank.ADC, MemBank.NoofReadAdcValues, MemBank.AdcRegAddrForNoofValues, this.AppendSupplyVoltageRow, node);
    }

    protected override void AppendSupplyVoltageRow(CommunicationMessage message)
    {
        // Only the first byte of the message data becomes a row, and any further bytes are
        // ignored.
        FeatureData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows.Add(message.Data[0]);
    }

    protected override void WriteBankValues(Byte[] values, NetworkNode node)
    {

        /* Complete reading from bank, release the lock. */
        this.UnlockMemoryBank(MemBank.ADC, node);

        /* Write the values to the DUT. */
        this.WriteMemoryBank(MemBank.ADC, MemBank.NoofReadAdcValues, values, node);

        /* Lock the memory bank again. */
        this.LockMemoryBank(MemBank.ADC, node);
    }
}
