/*
 * Base for motor control scripts. It registers a single table under the Values key in FeatureData,
 * with one boolean column and six integer columns. ReadValues and WriteValues clear that table and
 * then queue the subclass's read or write as an action tagged with the Values key, direction and
 * node. Subclasses do the memory bank access, and HandleValuesData turns a reply into rows whose
 * values follow the column order.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureMotorControl
{
    public abstract class MotorControlScript : FeatureScript
    {
        protected abstract void ReadValuesData(NetworkNode node);
        protected abstract void WriteValuesData(byte[] values, NetworkNode node);
        protected abstract void HandleValuesData(CommunicationMessage message);

        protected MotorControlScript(ICommunicationManager commManager)
            : base(commManager)
        {
            DataTable valuesDataTable = new DataTable(FeatureSet.MotorControl.FeatureId);

            // The table is registered before its columns are added; it is the same object, so the
            // added columns appear in FeatureData too.
            FeatureData.Add(FeatureSet.MotorControl.Values, valuesDataTable);
            valuesDataTable.Columns.Add(Strings.ro, typeof(bool));
            valuesDataTable.Columns.Add(Strings.sl, typeof(int));
            valuesDataTable.Columns.Add(Strings.sj, typeof(int));
            valuesDataTable.Columns.Add(Strings.rp, typeof(int));
            valuesDataTable.Columns.Add(Strings.sm, typeof(int));
            valuesDataTable.Columns.Add(Strings.sk, typeof(int));
            valuesDataTable.Columns.Add(Strings.rn, typeof(int));
        }

        public void ReadValues(NetworkNode node)
        {
            // Clearing before queueing keeps a new read from appending to rows left by an earlier
            // one.
            FeatureData[FeatureSet.MotorControl.Values].Clear();

            QueueAction(() => ReadValuesData(node), FeatureSet.MotorControl.Values, ReadWriteStatus.Read, node);
        }

        public void WriteValues(byte[] values, NetworkNode node)
        {
            // A write also empties the table, so no values are shown until a later read fills it
            // again.
            FeatureData[FeatureSet.MotorControl.Values].Clear();

            QueueAction(() => WriteValuesData(values, node), FeatureSet.MotorControl.Values, ReadWriteStatus.Write, node);
        }
    }
}
