/*
 * Keeps seven single-column byte tables in the inherited FeatureData and queues reads and writes
 * for a network node through the base class's action queue. The constructor creates the tables,
 * each keyed and named by a Dali202 constant. DatabaseQuery empties all seven tables and then
 * queues the two abstract reads, while SetAutoTest queues one abstract write that carries two byte
 * arrays. Subclasses supply the device-specific work in the three abstract methods.
 */
using GenFeature = FeatureGenerics.Scripts.FeatureScript;
using static Utility.FeatureSet;
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

namespace FeatureDali202
{
    /// <summary>
    /// Concrete subclasses must implement the three protected abstract methods; this class only
    /// decides when they are queued and under which key and status.
    /// </summary>
    abstract class Dali202FeatureScript : GenFeature
    {
        protected Dali202FeatureScript(ICommunicationManager commManager)
          : base(commManager)
        {
            // Each table's name, its only column and its FeatureData key are the same constant, so
            // the lookups in DatabaseQuery, such as FeatureData[Dali202.ProlongTime], find the
            // table created here.
            DataTable emergencyLevel = new DataTable(Dali202.EmergencyLevel);
            emergencyLevel.Columns.Add(Dali202.EmergencyLevel, typeof(Byte));
            this.FeatureData.Add(Dali202.EmergencyLevel, emergencyLevel);

            DataTable prolongTime = new DataTable(Dali202.ProlongTime);
            prolongTime.Columns.Add(Dali202.ProlongTime, typeof(Byte));
            this.FeatureData.Add(Dali202.ProlongTime, prolongTime);

            DataTable functionTestInterval = new DataTable(Dali202.FunctionTestInterval);
            functionTestInterval.Columns.Add(Dali202.FunctionTestInterval, typeof(Byte));
            this.FeatureData.Add(Dali202.FunctionTestInterval, functionTestInterval);

            DataTable durationTestInterval = new DataTable(Dali202.DurationTestInterval);
            durationTestInterval.Columns.Add(Dali202.DurationTestInterval, typeof(Byte));
            this.FeatureData.Add(Dali202.DurationTestInterval, durationTestInterval);

            DataTable testExecutionTimeout = new DataTable(Dali202.TestExecutionTimeout);
            testExecutionTimeout.Columns.Add(Dali202.TestExecutionTimeout, typeof(Byte));
            this.FeatureData.Add(Dali202.TestExecutionTimeout, testExecutionTimeout);

            DataTable lampEmergencyTime = new DataTable(Dali202.LampEmergencyTime);
            lampEmergencyTime.Columns.Add(Dali202.LampEmergencyTime, typeof(Byte));
            this.FeatureData.Add(Dali202.LampEmergencyTime, lampEmergencyTime);

            DataTable lampTotalOperationTime = new DataTable(Dali202.LampTotalOperationTime);
            lampTotalOperationTime.Columns.Add(Dali202.LampTotalOperationTime, typeof(Byte));
            this.FeatureData.Add(Dali202.LampTotalOperationTime, lampTotalOperationTime);
        }

        internal void DatabaseQuery(NetworkNode node)
        {
            // Clear removes rows but keeps the column, and it runs at once, before the reads are
            // queued, so values from an earlier query are gone before new ones arrive.
            this.FeatureData[Dali202.DurationTestInterval].Clear();
            this.FeatureData[Dali202.FunctionTestInterval].Clear();
            this.FeatureData[Dali202.TestExecutionTimeout].Clear();
            this.FeatureData[Dali202.LampEmergencyTime].Clear();
            this.FeatureData[Dali202.LampTotalOperationTime].Clear();
            this.FeatureData[Dali202.ProlongTime].Clear();
            this.FeatureData[Dali202.EmergencyLevel].Clear();

            // Both reads are queued together in this order, under Dali202.Values and marked
            // Read, so the second read runs as part of the same request.
            this.QueueActions(new List<Action>() { () => this._DatabaseQuery(node),
                                                   () => this._DatabaseQuery2(node)},
                                                    Dali202.Values, ReadWriteStatus.Read, node);
        }

        internal void SetAutoTest(byte[] firstValues,byte[] secondValues,NetworkNode node)
        {
            // The lambda captures the array references, not copies, so changes the caller makes to
            // the arrays before the queued write runs are seen by _SetAutoTest.
            this.QueueAction(() => this._SetAutoTest(firstValues, secondValues, node), Dali202.Values, ReadWriteStatus.Write,node);
        }

        /// <summary>
        /// DatabaseQuery queues this method first and _DatabaseQuery2 second.
        /// </summary>
        protected abstract void _DatabaseQuery(NetworkNode node);
        protected abstract void _DatabaseQuery2(NetworkNode node);
        protected abstract void _SetAutoTest(byte[] firstData, byte[] secondData, NetworkNode node);
    }
}
