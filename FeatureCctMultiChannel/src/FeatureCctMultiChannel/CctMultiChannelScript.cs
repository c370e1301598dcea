/*
 * Base class for reading and writing a node's CCT multi-channel settings, kept in three DataTables
 * in FeatureData: default values, the curve count, and curve records. The constructor creates
 * these tables once. ReadValues and WriteValues empty all three and then queue a subclass's
 * ReadValuesData or WriteValuesData for the node. The subclass supplies those two methods and
 * HandleValuesData.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using Utility;
using NetworkLayout;

namespace FeatureCctMultiChannel
{
    /// <summary>
    /// Abstract class for Node specific actions
    /// </summary>
    public abstract class CctMultiChannelScript : FeatureScript
    {
        /// <summary>
        /// Abstract method for reading node values
        /// </summary>
        protected abstract void ReadValuesData(NetworkNode node);

        /// <summary>
        /// Abstract method for writing node values
        /// </summary>
        protected abstract void WriteValuesData(byte[] values, NetworkNode node);

        /// <summary>
        /// Handle Read Values Message
        /// </summary>
        protected abstract void HandleValuesData(CommunicationMessage message);

        #region Constructor
        /// <summary>
        /// Class Contructor
        /// </summary>
        /// <param name="commManager">Reference to comm manager</param>
        protected CctMultiChannelScript(ICommunicationManager commManager) : base(commManager)
        {
            // Add CCT Multichannel datatable to FeatureData dictionary
            DataTable defaultValues = new DataTable(FeatureSet.CctMultiChannel.DefaultValues);
            // Minimum, maximum and current CCT are stored as int, while the two efficacy values
            // are stored as byte, so values outside 0–255 cannot be stored in the efficacy
            // columns.
            defaultValues.Columns.Add(FeatureSet.CctMultiChannel.MinCctValue, typeof(int));
            defaultValues.Columns.Add(FeatureSet.CctMultiChannel.MaxCctValue, typeof(int));
            defaultValues.Columns.Add(FeatureSet.CctMultiChannel.CctValue, typeof(int));
            defaultValues.Columns.Add(FeatureSet.CctMultiChannel.WarmEfficacy, typeof(byte));
            defaultValues.Columns.Add(FeatureSet.CctMultiChannel.ColdEfficacy, typeof(byte));
            FeatureData.Add(FeatureSet.CctMultiChannel.DefaultValues, defaultValues);

            // Add NumberOfCurves Datatable
            DataTable numberOfCurves = new DataTable(FeatureSet.CctMultiChannel.NumberOfCctCurves);
            // This table has one int column named after the table itself.
            numberOfCurves.Columns.Add(FeatureSet.CctMultiChannel.NumberOfCctCurves, typeof(int));
            FeatureData.Add(FeatureSet.CctMultiChannel.NumberOfCctCurves, numberOfCurves);

            // Add Curve Records datatable to FeatureData List
            DataTable curveRecords = new DataTable(FeatureSet.CctMultiChannel.CurveRecords);
            // Each row of this table holds one curve point: an int curve value with its warm and
            // cold percentages, each stored as a byte.
            curveRecords.Columns.Add(FeatureSet.CctMultiChannel.CurveValue, typeof(int));
            curveRecords.Columns.Add(FeatureSet.CctMultiChannel.WarmPercentage, typeof(byte));
            curveRecords.Columns.Add(FeatureSet.CctMultiChannel.ColdPercentage, typeof(byte));
            FeatureData.Add(FeatureSet.CctMultiChannel.CurveRecords, curveRecords);
        }
        #endregion

        /// <summary>
        /// Starts an asynchronous read of the node's values.
        /// </summary>
        public void ReadValues(NetworkNode node)
        {
            // Clear removes the rows but keeps the columns, so old results are gone before the
            // queued work runs.
            FeatureData[FeatureSet.CctMultiChannel.NumberOfCctCurves].Clear();
            FeatureData[FeatureSet.CctMultiChannel.DefaultValues].Clear();
            FeatureData[FeatureSet.CctMultiChannel.CurveRecords].Clear();
            // The lambda captures node, so ReadValuesData runs whenever QueueAction calls it,
            // under the Values key with Read status.
            QueueAction(() => ReadValuesData(node), FeatureSet.CctMultiChannel.Values, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Clears the same three tables as ReadValues, then queues WriteValuesData with the given
        /// bytes under the Values key with Write status.
        /// </summary>
        public void WriteValues(byte[] values, NetworkNode node)
        {
            FeatureData[FeatureSet.CctMultiChannel.NumberOfCctCurves].Clear();
            FeatureData[FeatureSet.CctMultiChannel.DefaultValues].Clear();
            FeatureData[FeatureSet.CctMultiChannel.CurveRecords].Clear();
            QueueAction(() => WriteValuesData(values, node), FeatureSet.CctMultiChannel.Values, ReadWriteStatus.Write, node);
        }
    }
}
