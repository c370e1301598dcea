/*
 * Drives a device feature through queued memory bank reads and command writes. The public entry
 * points clear the matching FeatureData table and queue an action. The queued action reads or
 * writes a bank through the base class, and a response handler parses the reply bytes back into a
 * row of that table. Two tables are involved, keyed by FeatureSet.AmpDim.Enabled and
 * FeatureSet.AmpDim.Values, and only the Enabled table is created here. Values are range-checked
 * before a write is queued. Multi-byte fields are packed as high and low byte pairs on write and
 * recombined the same way on read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class MemoryBankTagBase : FeatureDeviceBase
{
    internal MemoryBankTagBase(ICommunicationManager commManager):
            base(commManager)
    {
        // The table and its single Boolean column both take the Enabled key as their name. The
        // table is registered in FeatureData here so that QueueEnabledRead, SetEnabledState and
        // AddEnabledRow can find it.
        System.Data.DataTable ampDimEnabledTable = new System.Data.DataTable(FeatureSet.AmpDim.Enabled);
        ampDimEnabledTable.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(System.Boolean));
        FeatureData.Add(FeatureSet.AmpDim.Enabled, ampDimEnabledTable);
    }

    #region Properties

    /// <summary>
    /// Reports a list holding a single bank address to the base class.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (UInt16)BankAddresses.mr(15) };
    }

    #endregion Properties

    #region Methods

    internal override void QueueValuesRead(NetworkNode node)
    {
        // Clearing first means the table holds only the row that HandleValuesResponse adds once
        // ReadEnabledBank's reply arrives.
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        QueueAction(() => ReadEnabledBank(node), FeatureSet.AmpDim.Values, (ReadWriteStatus)BankAddresses.mr(3), node);
    }

    internal void QueueEnabledRead(NetworkNode node)
    {
        // Mirrors QueueValuesRead for the Enabled table: ReadValuesBank is queued, and its reply
        // is handled by HandleEnabledResponse.
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => ReadValuesBank(node), FeatureSet.AmpDim.Enabled, (ReadWriteStatus)BankAddresses.mr(3), node);
    }

    internal override void SetVoltageAndLevel(Int32 startVoltage, Int32 stopVoltage, Int32 startlevel, Int32 stopLevel, NetworkNode node)
    {
        // Each argument is checked against its own lower and upper bound before anything is
        // cleared or queued. A value out of range throws ArgumentException and leaves FeatureData
        // untouched. Both level checks share the same bounds.
        if (startVoltage < BankAddresses.mr(16) || startVoltage > BankAddresses.mr(17))
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                MessageTable.mo(28400), MessageTable.mo(28413)));
        if (stopVoltage < BankAddresses.mr(18) || stopVoltage > BankAddresses.mr(11))
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                MessageTable.mo(28363), MessageTable.mo(28375)));
        if (startlevel > BankAddresses.mr(6) || startlevel < BankAddresses.mr(1))
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                MessageTable.mo(28380), MessageTable.mo(28331)));
        if (stopLevel > BankAddresses.mr(6) || stopLevel < BankAddresses.mr(1))
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                MessageTable.mo(28339), MessageTable.mo(28331)));

        FeatureData[FeatureSet.AmpDim.Values].Clear();
        QueueAction(() => WriteVoltageLevelCommand(startVoltage, stopVoltage, startlevel, stopLevel, node),
            FeatureSet.AmpDim.Values, (ReadWriteStatus)BankAddresses.mr(2), node);
    }

    internal void SetEnabledState(Boolean enabled, NetworkNode node)
    {
        // Unlike SetVoltageAndLevel, no validation precedes the queued write.
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.AmpDim.Enabled, (ReadWriteStatus)BankAddresses.mr(2), node);
    }

    protected override void ReadEnabledBank(NetworkNode node)
    {
        // The reply to this read is parsed by HandleValuesResponse into four integers.
        ReadMemoryBank((UInt16)BankAddresses.mr(15), (Byte)BankAddresses.mr(2), (Byte)BankAddresses.mr(14), HandleValuesResponse, node);
    }

    protected virtual void ReadValuesBank(NetworkNode node)
    {
        ReadMemoryBank((UInt16)BankAddresses.mr(19), (Byte)BankAddresses.mr(20), (Byte)BankAddresses.mr(0), HandleEnabledResponse, node);
    }

    protected override void WriteVoltageLevelCommand(Int32 startVoltage, Int32 stopVoltage, Int32 startlevel, Int32 stopLevel, NetworkNode node)
    {
        // Both levels are multiplied by the same factor that HandleValuesResponse divides its
        // third and fourth fields by.
        Int32 startLevelScaled = startlevel * BankAddresses.mr(6);
        Int32 stopLevelScaled = stopLevel * BankAddresses.mr(6);
        Byte[] command = new Byte[BankAddresses.mr(14)];
        // Each field is split into a high byte, taken by shifting right and then masking, and a
        // low byte, masked alone. A value v therefore becomes (v >> s) & m and v & m. Stop level,
        // start level, stop voltage and start voltage each fill one index pair.
        command[BankAddresses.mr(1)] = (Byte)(stopLevelScaled >> BankAddresses.mr(14) & BankAddresses.mr(21));
        command[BankAddresses.mr(0)] = (Byte)(stopLevelScaled & BankAddresses.mr(21));
        command[BankAddresses.mr(3)] = (Byte)(startLevelScaled >> BankAddresses.mr(14) & BankAddresses.mr(21));
        command[BankAddresses.mr(4)] = (Byte)(startLevelScaled & BankAddresses.mr(21));
        command[BankAddresses.mr(2)] = (Byte)(stopVoltage >> BankAddresses.mr(14) & BankAddresses.mr(21));
        command[BankAddresses.mr(13)] = (Byte)(stopVoltage & BankAddresses.mr(21));
        command[BankAddresses.mr(12)] = (Byte)(startVoltage >> BankAddresses.mr(14) & BankAddresses.mr(21));
        command[BankAddresses.mr(20)] = (Byte)(startVoltage & BankAddresses.mr(21));

        WriteCommandEntry((UInt16)BankAddresses.mr(22), (Byte)BankAddresses.mr(23), command, node, BankAddresses.mr(0) != 0);
    }

    protected virtual void WriteEnabledCommand(Boolean enabled, NetworkNode node)
    {
        // The command carries a fixed first byte and a second byte chosen by the enabled flag.
        Byte[] command = new Byte[BankAddresses.mr(3)];
        command[BankAddresses.mr(0)] = (Byte)BankAddresses.mr(20);
        command[BankAddresses.mr(1)] = (Byte)(enabled ? BankAddresses.mr(0) : BankAddresses.mr(1));
        WriteCommandEntry((UInt16)BankAddresses.mr(22), (Byte)BankAddresses.mr(3), command, node, BankAddresses.mr(0) != 0);
    }

    protected void AddEnabledRow(Boolean enabled)
    {
        DataRowCollection rows = FeatureData[FeatureSet.AmpDim.Enabled].Rows;
        // Only one slot of the row array is set. Any other slots stay null when the array is added
        // as a row.
        Object[] values = new Object[BankAddresses.mr(0)];
        values[BankAddresses.mr(1)] = enabled;
        rows.Add(values);
    }

    protected virtual void HandleEnabledResponse(CommunicationMessage message)
    {
        // One reply byte is masked, and any result above the threshold counts as enabled.
        Boolean enabled = (message.Data[BankAddresses.mr(1)] & BankAddresses.mr(24)) > BankAddresses.mr(1);
        AddEnabledRow(enabled);
    }

    private void HandleValuesResponse(CommunicationMessage message)
    {
        // Each integer is rebuilt as its high byte shifted left plus its low byte, read from the
        // same index pairs that WriteVoltageLevelCommand fills. Only the third and fourth integers
        // are divided by the level factor, and integer division drops any remainder.
        Int32 firstValue = (message.Data[BankAddresses.mr(1)] << BankAddresses.mr(14)) + message.Data[BankAddresses.mr(0)];
        Int32 secondValue = (message.Data[BankAddresses.mr(3)] << BankAddresses.mr(14)) + message.Data[BankAddresses.mr(4)];
        Int32 thirdValue = ((message.Data[BankAddresses.mr(2)] << BankAddresses.mr(14)) + message.Data[BankAddresses.mr(13)]) / BankAddresses.mr(6);
        Int32 fourthValue = ((message.Data[BankAddresses.mr(12)] << BankAddresses.mr(14)) + message.Data[BankAddresses.mr(20)]) / BankAddresses.mr(6);
        AddAmpDimValuesRow(firstValue, secondValue, thirdValue, fourthValue);
    }

    #endregion Methods
}
