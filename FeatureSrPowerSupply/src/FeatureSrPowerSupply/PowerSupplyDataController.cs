/*
 * Adds four boolean tables to the power-supply controller, one for each setting, and fills them
 * with the values last read from a node. ResetAndQueueRead empties the tables and queues a bank
 * read through QueueAction. When the response arrives, UpdateHeartBeat decodes four bytes and
 * appends one row to each table. QueueFeatureWrite queues an unlock, a write of the given bytes
 * and a relock, at the same bank and offset that the read starts from.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureSrPowerSupply
{
    class PowerSupplyDataController : PowerSupplyController
    {
        public PowerSupplyDataController(ICommunicationManager commManager) : base(commManager)
        {
            // Each table is keyed and named by its setting and has a single bool column with that
            // same name, so each table holds one flag per row.
            FeatureData.Add(FeatureSet.SrPowerSupply.SrPsuCurrentSelect, new DataTable(FeatureSet.SrPowerSupply.SrPsuCurrentSelect));
            FeatureData[FeatureSet.SrPowerSupply.SrPsuCurrentSelect].Columns.Add(FeatureSet.SrPowerSupply.SrPsuCurrentSelect, typeof(bool));
            FeatureData.Add(FeatureSet.SrPowerSupply.SrPsuAutoDisable, new DataTable(FeatureSet.SrPowerSupply.SrPsuAutoDisable));
            FeatureData[FeatureSet.SrPowerSupply.SrPsuAutoDisable].Columns.Add(FeatureSet.SrPowerSupply.SrPsuAutoDisable, typeof(bool));
            FeatureData.Add(FeatureSet.SrPowerSupply.SrPsuHeartBeat, new DataTable(FeatureSet.SrPowerSupply.SrPsuHeartBeat));
            FeatureData[FeatureSet.SrPowerSupply.SrPsuHeartBeat].Columns.Add(FeatureSet.SrPowerSupply.SrPsuHeartBeat, typeof(bool));
            FeatureData.Add(FeatureSet.SrPowerSupply.SrPsuLastGasp, new DataTable(FeatureSet.SrPowerSupply.SrPsuLastGasp));
            FeatureData[FeatureSet.SrPowerSupply.SrPsuLastGasp].Columns.Add(FeatureSet.SrPowerSupply.SrPsuLastGasp, typeof(bool));
        }
        internal void ResetAndQueueRead(NetworkNode node)
        {
            // The tables are cleared before the read is queued, so after the response each one
            // holds only this read's row instead of collecting rows from earlier reads; if no
            // response arrives, they stay empty.
            FeatureData[FeatureSet.SrPowerSupply.SrPsuHeartBeat].Clear();
            FeatureData[FeatureSet.SrPowerSupply.SrPsuAutoDisable].Clear();
            FeatureData[FeatureSet.SrPowerSupply.SrPsuCurrentSelect].Clear();
            FeatureData[FeatureSet.SrPowerSupply.SrPsuLastGasp].Clear();
            QueueAction(() => ReadSrPsu(node), FeatureSet.SrPowerSupply.Values, (ReadWriteStatus)ConstantProvider.cd(1), node);
        }
        internal void QueueFeatureWrite(byte[] values, NetworkNode node)
        {
            // The values are written unchanged, starting at the offset ReadSrPsu reads from, so
            // the array's length decides how many bytes change.
            QueueAction(() => UpdateSrPsu(values, node), FeatureSet.SrPowerSupply.Values, (ReadWriteStatus)ConstantProvider.cd(3), node);
        }
        private void ReadSrPsu(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantProvider.cd(5), (byte)ConstantProvider.cd(6), (byte)ConstantProvider.cd(3), UpdateHeartBeat, node);
        }
        private void UpdateSrPsu(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank((ushort)ConstantProvider.cd(5), node);
            WriteMemoryBank((ushort)ConstantProvider.cd(5), (byte)ConstantProvider.cd(6), values, node);
            LockMemoryBank((ushort)ConstantProvider.cd(5), node);
        }
        private void UpdateHeartBeat(CommunicationMessage message)
        {
            // Each flag is true only when its byte is exactly 1; the first two flags come from
            // bytes 0 and 1, and the other two come from indexes supplied by ConstantProvider.
            var current = message.Data[0] == 1;
            var autoDisable = message.Data[1] == 1;
            var heartBeat = message.Data[ConstantProvider.cd(1)] == 1;
            var lastGasp = message.Data[ConstantProvider.cd(4)] == 1;
            FeatureData[FeatureSet.SrPowerSupply.SrPsuCurrentSelect].Rows.Add(current);
            FeatureData[FeatureSet.SrPowerSupply.SrPsuAutoDisable].Rows.Add(autoDisable);
            FeatureData[FeatureSet.SrPowerSupply.SrPsuHeartBeat].Rows.Add(heartBeat);
            FeatureData[FeatureSet.SrPowerSupply.SrPsuLastGasp].Rows.Add(lastGasp);
        }
    }
}
