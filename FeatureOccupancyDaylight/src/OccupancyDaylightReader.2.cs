/*
 * Reads and writes two one-byte settings, an occupancy mode and an eco level, which sit at
 * separate addresses in one memory bank of a network node. Each Queue method empties the matching
 * result table and then passes a read or write action to the base class queue. That action is
 * tagged with the feature key, a Retry status and the node. Reads request one byte and send the
 * reply to ParseMemoryBank, which adds that byte as a row to the table chosen by the reply's
 * address. Writes place the single-byte write between an unlock and a lock of the bank.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class OccupancyDaylightReader : OccupancySensorDevice
    {
        internal OccupancyDaylightReader(ICommunicationManager commManager) : base(commManager)
        {
            // Each setting gets its own table with a single byte column named after its feature
            // key, so parsed replies can be added as one-value rows and found later under the same
            // key.
            DataTable ecoLevelTable = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
            DataTable occupancyModeTable = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
            ecoLevelTable.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
            occupancyModeTable.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
            FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, ecoLevelTable);
            FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, occupancyModeTable);
        }

        internal void QueueOccupancyRead(NetworkNode node)
        {
            // Clearing first means the table holds only the outcome of this request and none of
            // the rows left by earlier ones.
            FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
            QueueAction(() => ReadOccupancyMode(node), FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.Retry, node);
        }

        internal void QueueEcoLevelRead(NetworkNode node)
        {
            FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
            QueueAction(() => ReadEcoLevel(node), FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.Retry, node);
        }

        internal void QueueOccupancyWrite(byte occupancyMode, NetworkNode node)
        {
            FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
            // The lambda captures occupancyMode, so the value written is the one passed in when
            // the action was queued.
            QueueAction(() => SetOccupancyMode(occupancyMode,node), FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.Retry, node);
        }

        internal void QueueEcoLevelWrite(byte ecoLevel, NetworkNode node)
        {
            FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
            QueueAction(() => SetEcoLevel(ecoLevel, node), FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.Retry, node);
        }

        private void ReadOccupancyMode(NetworkNode node)
        {
            ReadMemoryBank((ushort)FeatureSet.OccupancyDaylight.MemoryBank, (byte)FeatureSet.OccupancyDaylight.OccupancyModeBank,
                 1, ParseMemoryBank, node);
        }

        private void ReadEcoLevel(NetworkNode node)
        {
            ReadMemoryBank((ushort)FeatureSet.OccupancyDaylight.MemoryBank, (byte)FeatureSet.OccupancyDaylight.EcoLevelBank,
                1, ParseMemoryBank, node);
        }

        private void SetOccupancyMode(byte occupancyMode, NetworkNode node)
        {
            // The write is placed between unlocking and relocking the bank, so the bank is locked
            // again once the step sequence has run.
            UnlockMemoryBank((ushort)FeatureSet.OccupancyDaylight.MemoryBank, node);

            byte[] data = new byte[1];
            data[0] = occupancyMode;

            WriteMemoryBank((ushort)FeatureSet.OccupancyDaylight.MemoryBank, (byte)FeatureSet.OccupancyDaylight.OccupancyModeBank, data, node);
            LockMemoryBank((ushort)FeatureSet.OccupancyDaylight.MemoryBank, node);
        }

        private void SetEcoLevel(byte ecoLevel, NetworkNode node)
        {
            UnlockMemoryBank((ushort)FeatureSet.OccupancyDaylight.MemoryBank, node);

            byte[] data = new byte[1];
            data[0] = ecoLevel;

            WriteMemoryBank((ushort)FeatureSet.OccupancyDaylight.MemoryBank, (byte)FeatureSet.OccupancyDaylight.EcoLevelBank,
                data, node);
            LockMemoryBank((ushort)FeatureSet.OccupancyDaylight.MemoryBank, node);
        }

        private void ParseMemoryBank(CommunicationMessage message)
        {
            // Replies are matched by their address, not by which read was queued, and only the
            // first data byte is used. A reply at the eco level address with data {3} adds a row
            // holding 3 to the eco level table. A message at any other address is ignored.
            if (message.Addr == FeatureSet.OccupancyDaylight.OccupancyModeBank)
            {
                FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Rows.Add(message.Data[0]);
            }
            else if (message.Addr == FeatureSet.OccupancyDaylight.EcoLevelBank)
            {
                FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Rows.Add(message.Data[0]);
            }
        }
    }
