/*
 * Keeps the read-back power supply settings as four one-column boolean tables in FeatureData,
 * keyed by setting name, and reads or writes them through a single memory bank. Reads and writes
 * are not issued directly but handed to QueueAction with the SrPowerSupply.Values key and a status
 * value, so the bank access runs when the queue reaches it. A read reply is split into four flags,
 * and each flag is appended as a row to its table. A write sends the caller's raw bytes unchanged.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using static Utility.FeatureSet;

internal class PowerSupplyMonitorScript : MemoryBankWriter
{
    #region ReadWriteStates

    public PowerSupplyMonitorScript(ICommunicationManager commManager)
        : base(commManager)
    {
        var PSU_Enable = new DataTable(SrPowerSupply.SrPsuCurrentSelect);
        PSU_Enable.Columns.Add(SrPowerSupply.SrPsuCurrentSelect, typeof(bool));
        FeatureData.Add(SrPowerSupply.SrPsuCurrentSelect, PSU_Enable);

        DataTable PSU_Disable = new DataTable(SrPowerSupply.SrPsuAutoDisable);
        PSU_Disable.Columns.Add(SrPowerSupply.SrPsuAutoDisable, typeof(bool));
        FeatureData.Add(SrPowerSupply.SrPsuAutoDisable, PSU_Disable);

        DataTable heartBeatSignal = new DataTable(SrPowerSupply.SrPsuHeartBeat);
        heartBeatSignal.Columns.Add(SrPowerSupply.SrPsuHeartBeat, typeof(bool));
        FeatureData.Add(SrPowerSupply.SrPsuHeartBeat, heartBeatSignal);

        DataTable lastGaspSignal = new DataTable(SrPowerSupply.SrPsuLastGasp);
        lastGaspSignal.Columns.Add(SrPowerSupply.SrPsuLastGasp, typeof(bool));
        FeatureData.Add(SrPowerSupply.SrPsuLastGasp, lastGaspSignal);

    }

    internal void ReadSrPowerSupplyData(NetworkNode node)
    {
        // Emptying the tables before the read is queued means a table holds only the rows added by
        // replies that arrive after this call.
        FeatureData[SrPowerSupply.SrPsuCurrentSelect].Clear();
        FeatureData[SrPowerSupply.SrPsuAutoDisable].Clear();
        FeatureData[SrPowerSupply.SrPsuHeartBeat].Clear();
        FeatureData[SrPowerSupply.SrPsuLastGasp].Clear();
        QueueAction(() => ReadMemoryBankforPSU(node), SrPowerSupply.Values, (ReadWriteStatus)ConstantTable.cc(1), node);
    }

    internal void WriteSrPowerSupplyData(byte[] values, NetworkNode node)
    {
        // The bytes are passed through as given, so their length and layout are up to the caller,
        // starting at the offset used by WriteMemoryBankforPSU.
        QueueAction(() => WriteMemoryBankforPSU(values, node), SrPowerSupply.Values, (ReadWriteStatus)ConstantTable.cc(3), node);
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Reads from the same bank and offset that WriteMemoryBankforPSU writes to, and
    /// HandlePSuReadReply receives the reply.
    /// </summary>
    private void ReadMemoryBankforPSU(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.cc(5), (byte)ConstantTable.cc(6), (byte)ConstantTable.cc(3), HandlePSuReadReply, node);
    }
    private void WriteMemoryBankforPSU(byte[] values, NetworkNode node)
    {
        // Unlock
        UnlockMemoryBank((ushort)ConstantTable.cc(5), node);

        // Write
        WriteMemoryBank((ushort)ConstantTable.cc(5), (byte)ConstantTable.cc(6), values, node);

        // Relocks the bank after the write, matching the unlock above, so a write never leaves it
        // unlocked on the normal path.
        LockMemoryBank((ushort)ConstantTable.cc(5), node);
    }
    //PSU Read Response
    private void HandlePSuReadReply(CommunicationMessage message)
    {
        // Each flag is true only when its byte in the reply equals cc(0). For example, a reply
        // whose byte at index cc(2) equals cc(0) stores true for the current select setting.
        bool currentSelect = message.Data[ConstantTable.cc(2)] == ConstantTable.cc(0);
        bool autoDisableEn = message.Data[ConstantTable.cc(0)] == ConstantTable.cc(0);
        bool heartBeat = message.Data[ConstantTable.cc(1)] == ConstantTable.cc(0);
        bool lastGaspSyncMessage = message.Data[ConstantTable.cc(4)] == ConstantTable.cc(0);

        // Rows are added without clearing first. Clearing is left to ReadSrPowerSupplyData, so a reply
        // that arrives without a prior reset adds a second row.
        FeatureData[SrPowerSupply.SrPsuCurrentSelect].Rows.Add(currentSelect);
        FeatureData[SrPowerSupply.SrPsuAutoDisable].Rows.Add(autoDisableEn);
        FeatureData[SrPowerSupply.SrPsuHeartBeat].Rows.Add(heartBeat);
        FeatureData[SrPowerSupply.SrPsuLastGasp].Rows.Add(lastGaspSyncMessage);
    }

    #endregion
}
