using System.Data;

namespace FeatureLanralinMultiChannel
{
    using CommLayer;

    using NetworkLayout;


    using CommLayerInterface;

    /// <summary>
    /// The abstract LANRALIN multichannel script.
    /// </summary>
    /// <seealso cref="FeatureGenerics.Scripts.FeatureScript" />
    public abstract class LanralinMultiChannelScript : FeatureGenerics.Scripts.FeatureScript
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LanralinMultiChannelScript"/> class.
        /// </summary>
        /// <param name="commManager">
        /// The communications manager
        /// </param>
        protected LanralinMultiChannelScript(ICommunicationManager commManager)
            : base(commManager)
        {
            // Each table is registered under the same key as its name, and the read and write
            // methods below clear it through that key.
            var enabledTable = new DataTable(Utility.FeatureSet.LanralinMultiChannel.Enabled);
            enabledTable.Columns.Add(Utility.FeatureSet.LanralinMultiChannel.Enabled, typeof(bool));
            FeatureData.Add(Utility.FeatureSet.LanralinMultiChannel.Enabled, enabledTable);

            var numberOfActiveChannels = new DataTable(Utility.FeatureSet.LanralinMultiChannel.NumberOfActiveChannels);
            numberOfActiveChannels.Columns.Add(Utility.FeatureSet.LanralinMultiChannel.NumberOfActiveChannels, typeof(int));
            FeatureData.Add(Utility.FeatureSet.LanralinMultiChannel.NumberOfActiveChannels, numberOfActiveChannels);

            // One row per channel, each holding a single current value.
            var data = new DataTable(Utility.FeatureSet.LanralinMultiChannel.Channels);
            data.Columns.Add(Utility.FeatureSet.LanralinMultiChannel.Current, typeof(int));
            FeatureData.Add(Utility.FeatureSet.LanralinMultiChannel.Channels, data);
        }
        #region FeatureScript Implementation

        /// <summary>
        /// Gets the enabled from the specified network node.
        /// </summary>
        /// <param name="node">The network node.</param>
        public void ReadEnabled(NetworkNode node)
        {
            this.FeatureData[Utility.FeatureSet.LanralinMultiChannel.Enabled].Clear();

            // Reads are queued with the executing status and writes with the scheduled status;
            // both use the enabled key.
            QueueAction(() => this.ReadEnabledData(node), Utility.FeatureSet.LanralinMultiChannel.Enabled, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Sets the enabled in the specified network node.
        /// </summary>
        /// <param name="enabled">The enabled value.</param>
        /// <param name="node">The network node.</param>
        public void WriteEnabled(bool enabled, NetworkNode node)
        {
            this.FeatureData[Utility.FeatureSet.LanralinMultiChannel.Enabled].Clear();

            // The value is captured by the lambda, so the write uses the value given at call time
            // even if it runs later.
            QueueAction(() => this.WriteEnabledData(enabled, node), Utility.FeatureSet.LanralinMultiChannel.Enabled, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Gets the values from the specified network node.
        /// </summary>
        /// <param name="node">The network node.</param>
        public void ReadValues(NetworkNode node)
        {
            this.FeatureData[Utility.FeatureSet.LanralinMultiChannel.NumberOfActiveChannels].Clear();
            this.FeatureData[Utility.FeatureSet.LanralinMultiChannel.Channels].Clear();

            // Queued under the values key rather than under either table's key.
            QueueAction(() => this.ReadValuesData(node), Utility.FeatureSet.LanralinMultiChannel.Values, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Sets the values in the specified network node.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="node">The network node.</param>
        public void WriteValues(byte[] values, NetworkNode node)
        {
            // Both tables are cleared before the write so no stale values remain while it is
            // pending.
            this.FeatureData[Utility.FeatureSet.LanralinMultiChannel.Channels].Clear();
            this.FeatureData[Utility.FeatureSet.LanralinMultiChannel.NumberOfActiveChannels].Clear();

            // The byte array is captured by reference, so changes the caller makes before the
            // queued write runs will be written.
            QueueAction(() => this.WriteValuesData(values, node), Utility.FeatureSet.LanralinMultiChannel.Values, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Protected method called by ReadEnabled. This method should implement the specific 
        /// communication layer.
        /// </summary>
        /// <param name="node">
        /// The node to read from
        /// </param>
        protected abstract void ReadEnabledData(NetworkNode node);

        /// <summary>
        /// Protected method called by WriteEnabled. This method should implement the specific 
        /// communication layer.
        /// </summary>
        /// <param name="enabled">
        /// The value to write
        /// </param>
        /// <param name="node">
        /// The node to write to
        /// </param>
        protected abstract void WriteEnabledData(bool enabled, NetworkNode node);

        /// <summary>
        /// The method handling the reading of the current values.
        /// </summary>
        /// <param name="node">The network node to read from.</param>
        protected abstract void ReadValuesData(NetworkNode node);

        /// <summary>
        /// The method handling the writing of the Lanralin channel current values.
        /// </summary>
        /// <param name="values">The Lanralin channel current values to write.</param>
        /// <param name="node">The network node to write to.</param>
        protected abstract void WriteValuesData(byte[] values, NetworkNode node);

        /// <summary>
        /// Handle incoming read data
        /// </summary>
        /// <param name="message">The message.</param>
        protected abstract void HandleEnabledData(CommunicationMessage message);

        /// <summary>
        /// Handle reading of values within a device.
        /// </summary>
        /// <param name="message">Contains the message to parse.</param>
        protected abstract void HandleValuesData(CommunicationMessage message);
        #endregion
    }
}
