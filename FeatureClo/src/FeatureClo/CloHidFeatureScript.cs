/*
 * Holds the per-item DataTables for the CloHid feature and queues device operations on them,
 * leaving the actual messaging to subclasses through the abstract read and write methods. The
 * constructor registers two tables, Enabled and ResetEnabled, each with one bool column of the
 * same name. Each Queue method clears its table before handing a lambda to QueueAction, so rows
 * from an earlier run are not mixed with new ones. Subclasses fill the Enabled table through
 * AddEnabledRow, and the data handler reads its first row.
 */
using System.Data;

using FeatureGenerics.Scripts;
using Utility;

using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;

using FeatureGenerics;

namespace FeatureClo
{
    internal abstract class CloHidFeatureScript : FeatureScript
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        protected CloHidFeatureScript(ICommunicationManager commManager)
            : base(commManager)
        {
            // Table names match the item keys the data handler uses.
            DataTable enabledData = new DataTable(FeatureSet.CloHid.Enabled);
            DataTable resetData = new DataTable(FeatureSet.CloHid.ResetEnabled);

            //clo&hid enabled
            {
                enabledData.Columns.Add(FeatureSet.CloHid.Enabled, typeof(bool));
                this.FeatureData.Add(FeatureSet.CloHid.Enabled, enabledData);

            }
            //reset
            {
                resetData.Columns.Add(FeatureSet.CloHid.ResetEnabled, typeof(bool));
                this.FeatureData.Add(FeatureSet.CloHid.ResetEnabled, resetData);


            }
            
        }
        #endregion

        #region Abstract Implementation
        /// <summary>
        /// Read implementation for feature enabled
        /// </summary>
        protected abstract void ReadResetEnabled(NetworkNode node);

        /// <summary>
        /// Send a communication message
        /// </summary>
        protected abstract void SendMessage(CommunicationMessage message);

        /// <summary>
        /// Write implementation for feature enabled
        /// </summary>
        protected abstract void WriteEnabled(bool enabled, NetworkNode node);

        /// <summary>
        /// Write implementation for reset enabled
        /// </summary>
        protected abstract void WriteResetEnabled(bool reset, NetworkNode node);
        #endregion

        #region Written and Read Variable Implementation

        internal void QueueReadEnabled(NetworkNode node)
        {
            // Clear collected data
            this.FeatureData[FeatureSet.CloHid.Enabled].Clear();

            // Queues the ReadResetEnabled implementation under the Enabled item with Read status.
            this.QueueAction(() => this.ReadResetEnabled(node),
                FeatureSet.CloHid.Enabled, ReadWriteStatus.Read, node);
        }

        internal void QueueWriteEnabled(bool enabled, NetworkNode node)
        {
            // Clear collected data
            this.FeatureData[FeatureSet.CloHid.Enabled].Clear();

            // The value is captured by the lambda when queued, not read again when the action
            // runs.
            this.QueueAction(() => this.WriteEnabled(enabled, node),
                FeatureSet.CloHid.Enabled, ReadWriteStatus.Write, node);
        }


        internal void QueueWriteResetEnabled(bool reset, NetworkNode node)
        {
            // Clear collected data
            this.FeatureData[FeatureSet.CloHid.ResetEnabled].Clear();

            // Tracked under ResetEnabled, separately from the Enabled item.
            this.QueueAction(() => this.WriteResetEnabled(reset, node),
                FeatureSet.CloHid.ResetEnabled, ReadWriteStatus.Write, node);
        }
        #endregion

        #region Data
        /// <summary>
        /// Add the enabled value to the collected data
        /// </summary>
        protected void AddEnabledRow(bool enabled)
        {
            // Each call appends a row; only the Queue methods clear the table, so two calls leave
            // two rows and the handler reads the first.
            this.FeatureData[FeatureSet.CloHid.Enabled].Rows.Add(enabled);
        }
        #endregion
    }
}
