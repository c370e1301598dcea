using System.Data;
using CommLayer;
using FeatureGenerics.Scripts;
using Utility;
using DeviceLayerInterface;
using CommLayerInterface;
using NetworkLayout;

namespace FeatureLanralinDualChannel
{
    /// <summary>
    /// This script controls device operations
    /// </summary>
    public abstract class LanralinDualChannelScript : FeatureScript
    {
        /// <summary>
        /// This is a constructor of LanralinDualChannelscript
        /// </summary>
        /// <param name="commManager">CommManager interface</param>
        protected LanralinDualChannelScript(ICommunicationManager commManager)
            : base(commManager)
        {
            // Each DataTable is named after, and keyed in FeatureData by, the same FeatureSet
            // constant that the public methods later use to clear it.
            DataTable enabledTable =
                new DataTable(FeatureSet.LanralinDualChannel.Enabled);
            enabledTable.Columns.Add(FeatureSet.LanralinDualChannel.Enabled, typeof(bool));
            FeatureData.Add(FeatureSet.LanralinDualChannel.Enabled, enabledTable);

            DataTable numberOfActiveChannelsTable = new DataTable(FeatureSet.LanralinDualChannel.NumberOfActiveChannels);
            numberOfActiveChannelsTable.Columns.Add(
                FeatureSet.LanralinDualChannel.NumberOfActiveChannels, typeof(int));
            FeatureData.Add(FeatureSet.LanralinDualChannel.NumberOfActiveChannels, numberOfActiveChannelsTable);

            // Channel values are stored one per row in a single Current column under the Channels
            // key, not as one column per channel.
            DataTable channelsTable =
                new DataTable(FeatureSet.LanralinDualChannel.Channels);
            channelsTable.Columns.Add(FeatureSet.LanralinDualChannel.Current, typeof(int));
            FeatureData.Add(FeatureSet.LanralinDualChannel.Channels, channelsTable);
        }

        /// <summary>
        /// This method is for reading LANRALIN Enabled using edge layer APIs.
        /// </summary>
        /// <param name="node">Node interface for communication</param>
        public void ReadEnabled(NetworkNode node)
        {
            // Old results are removed before the request is queued, so readers of FeatureData do
            // not see the previous value while the queued action is pending.
            FeatureData[FeatureSet.LanralinDualChannel.Enabled].Clear();
            // The work is deferred; the node is captured by the lambda and used only when the
            // queued action runs, tagged with the Enabled key and Read status.
            QueueAction(
                    () =>
                    {
                        ReadEnabledData(node);
                    },
                    FeatureSet.LanralinDualChannel.Enabled,
                    ReadWriteStatus.Read,
                    node
                );
        }

        /// <summary>
        /// This method is for changing LANRALIN Enabled
        /// </summary>
        /// <param name="enabled">If the Lanralin Dual channel is going to be enabled or disabled</param>
        /// <param name="node">Node interface for communication.</param>
        public void WriteEnabled(bool enabled, NetworkNode node)
        {
            // The Enabled table is cleared on a write as well, so its contents afterwards come
            // only from whatever the queued write stores.
            FeatureData[FeatureSet.LanralinDualChannel.Enabled].Clear();
            QueueAction(
                    () =>
                    {
                        WriteEnabledData(enabled, node);
                    },
                    FeatureSet.LanralinDualChannel.Enabled,
                    ReadWriteStatus.Write,
                    node);
        }

        /// <summary>
        /// This method is for reading LANRALIN values.
        /// </summary>
        /// <param name="node">Node interface for communication</param>
        public void ReadValues(NetworkNode node)
        {
            // Values covers both the active-channel count and the channel values, so both tables
            // are cleared even though a single Values key is queued.
            FeatureData[FeatureSet.LanralinDualChannel.NumberOfActiveChannels].Clear();
            FeatureData[FeatureSet.LanralinDualChannel.Channels].Clear();
            QueueAction(
                    () =>
                    {
                        ReadValuesData(node);
                    },
                    FeatureSet.LanralinDualChannel.Values,
                    ReadWriteStatus.Read,
                    node
                );
        }

        /// <summary>
        /// This method is for changing LANRALIN Values.
        /// </summary>
        /// <param name="values">Byte array which contains bew values for LANRALIN.</param>
        /// <param name="node">Device node interface for communication.</param>
        public void WriteValues(byte[] values, NetworkNode node)
        {
            // The byte array is captured by reference in the lambda, so changing it before the
            // queued write runs changes what is sent.
            FeatureData[FeatureSet.LanralinDualChannel.NumberOfActiveChannels].Clear();
            FeatureData[FeatureSet.LanralinDualChannel.Channels].Clear();
            // Writes of values use the same Values key as reads, with only the ReadWriteStatus
            // telling them apart.
            QueueAction(
                    () =>
                    {
                        WriteValuesData(values, node);
                    },
                    FeatureSet.LanralinDualChannel.Values,
                    ReadWriteStatus.Write,
                    node
                );
        }

        /// <summary>
        /// This method contains process and edge layer API's to read LanralinEnabled
        /// </summary>
        protected abstract void ReadEnabledData(NetworkNode node);

        /// <summary>
        /// This method handles process and edge layers APIs to write LanralinEnabled
        /// </summary>
        protected abstract void WriteEnabledData(bool enabled, NetworkNode node);

        /// <summary>
        /// This method gathers the values of LANRALIN
        /// </summary>
        /// <param name="node">Device node interface for communication.</param>
        protected abstract void ReadValuesData(NetworkNode node);

        /// <summary>
        /// This method contains process and edge layer API's to write LANRALIN Currents
        /// </summary>
        /// <param name="values">Byte array which contains new values for LANRALIN.</param>
        /// <param name="node">Device node interface for communication.</param>
        protected abstract void WriteValuesData(byte[] values, NetworkNode node);

        /// <summary>
        /// This method gets the message from the edge layer and handles the model changes
        /// </summary>
        /// <param name="message">The message that is receieved from the edge layer</param>
        protected abstract void HandleEnabledData(CommunicationMessage message);

        /// <summary>
        /// This method gets the message from the edge layer and handles the model changes
        /// </summary>
        /// <param name="message">The message that is receieved from the edge layer</param>
        protected abstract void HandleValuesData(CommunicationMessage message);
    }
}
