/*
 * Reads and writes the TxPower feature value through a single device memory bank, the same bank
 * that UsedMemoryBanks reports. A read passes ProcessMessage as its callback, which turns the
 * reply into a row of the TxPower feature table. A write sends the given bytes between an unlock
 * and a lock of that bank.
 */
using System.Collections.Generic;
using System.Data;

class TxPowerMemoryBank : TxPowerScriptBase
{
    // The device data that names this script is not in this source tree; the feature's id
    // (FeatureSet.TxPower.FeatureId) stands as the script id.
    internal const string FileName = "TxPower";

    public TxPowerMemoryBank(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ResourceStrings.kz(4) };
    }

    protected override void OnReadValues(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ResourceStrings.kz(4), (byte)ResourceStrings.kz(3), (byte)ResourceStrings.kz(1), ProcessMessage, node);
    }

    protected override void OnWriteValues(byte[] values, NetworkLayout.NetworkNode node)
    {
        // The write is wrapped in an unlock and a lock of the same bank, in that order, so the
        // bank is locked again after the values are sent.
        UnlockMemoryBank((ushort)ResourceStrings.kz(4), node);
        WriteMemoryBank((ushort)ResourceStrings.kz(4), (byte)ResourceStrings.kz(3), values, node);
        LockMemoryBank((ushort)ResourceStrings.kz(4), node);
    }

    protected override void ProcessMessage(CommLayerInterface.CommunicationMessage message)
    {
        DataRowCollection rows = FeatureData[Utility.FeatureSet.TxPower.TxPower].Rows;
        object[] row = new object[ResourceStrings.kz(1)];
        // The reply's data entry is cast to sbyte, so a byte of 246 is stored as -10. Each message
        // appends exactly one new row to the table.
        row[ResourceStrings.kz(0)] = (sbyte)message.Data[ResourceStrings.kz(0)];
        rows.Add(row);
    }
}
