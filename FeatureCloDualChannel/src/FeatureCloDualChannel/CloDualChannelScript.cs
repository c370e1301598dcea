using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureClo;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureCloDualChannel
{
    /// <summary>
    /// Defines the <see cref="CloDualChannelScript" />
    /// </summary>
    public abstract class CloDualChannelScript : FeatureScript
    {
        /// <summary>
        /// Defines the NUMBER_OF_SCENES
        /// </summary>
        protected const int NUMBER_OF_SCENES = 16;

        /// <summary>
        /// Initializes a new instance of the <see cref="CloDualChannelScript"/> class.
        /// </summary>
        /// <param name="commManager">The commManager<see cref="ICommunicationManager"/></param>
        protected CloDualChannelScript(ICommunicationManager commManager)
            : base(commManager)
        {
            // The table and its single column share the enabled key, and that key also indexes the
            // feature data.
            var enabled = new DataTable(FeatureSet.CloDualChannel.Enabled);

            enabled.Columns.Add(FeatureSet.CloDualChannel.Enabled, typeof(bool));

            FeatureData.Add(FeatureSet.CloDualChannel.Enabled, enabled);

            #region Local Random/Schedule/Channel

            var channelOne = new DataTable();
            // Both channel tables use the same byte columns for hours and dim level, so values
            // above 255 cannot be stored.
            channelOne.Columns.Add($"{Clo.StrHrs}s", typeof(byte));
            channelOne.Columns.Add(Clo.StrDimLevel, typeof(byte));

            FeatureData.Add(FeatureSet.CloDualChannel.ChannelOneSettings, channelOne);

            var channelTwo = new DataTable();
            channelTwo.Columns.Add($"{Clo.StrHrs}s", typeof(byte));
            channelTwo.Columns.Add(Clo.StrDimLevel, typeof(byte));

            FeatureData.Add(FeatureSet.CloDualChannel.ChannelTwoSettings, channelTwo);

            #endregion Local Random/Schedule/Channel
        }

        /// <summary>
        /// The ReadEnabledData
        /// </summary>
        /// <param name="node">The node<see cref="NetworkNode"/></param>
        protected abstract void ReadEnabledData(NetworkNode node);

        /// <summary>
        /// Reads the values data.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="numberOfChannels">The number Of Channels.</param>
        protected abstract void ReadValuesData(NetworkNode node, int numberOfChannels);

        /// <summary>
        /// The WriteEnabledData
        /// </summary>
        /// <param name="enabled">The enabled<see cref="bool"/></param>
        /// <param name="node">The node<see cref="NetworkNode"/></param>
        protected abstract void WriteEnabledData(bool enabled, NetworkNode node);

        /// <summary>
        /// Writes the values data.
        /// </summary>
        /// <param name="numberOfActiveChannels">The number of active channels.</param>
        /// <param name="channels">The channels.</param>
        /// <param name="numberOfChannels">The number of channels.</param>
        /// <param name="node">The node.</param>
        protected abstract void WriteValuesData(int numberOfActiveChannels, List<List<CloScene>> channels, int numberOfChannels, NetworkNode node);

        /// <summary>
        /// The HandleEnabledData
        /// </summary>
        /// <param name="message">The message<see cref="CommunicationMessage"/></param>
        protected abstract void HandleEnabledData(CommunicationMessage message);

        /// <summary>
        /// Handles the values data.
        /// </summary>
        /// <param name="message">The message.</param>
        protected abstract void HandleValuesData(CommunicationMessage message);

        /// <summary>
        /// The QueueReadEnabled
        /// </summary>
        /// <param name="node">The node<see cref="NetworkNode"/></param>
        internal void QueueReadEnabled(NetworkNode node)
        {
            // Old data is cleared before the read is queued so stale values are not shown while
            // the read is pending.
            FeatureData[FeatureSet.CloDualChannel.Enabled].Clear();
            // The read is queued under the dual-channel enabled key, the same key the write uses.
            QueueAction(() => ReadEnabledData(node), FeatureSet.CloDualChannel.Enabled, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// The QueueWriteEnabled
        /// </summary>
        /// <param name="enabled">The enabled<see cref="bool"/></param>
        /// <param name="node">The node<see cref="NetworkNode"/></param>
        internal void QueueWriteEnabled(bool enabled, NetworkNode node)
        {
            QueueAction(() => WriteEnabledData(enabled, node), FeatureSet.CloDualChannel.Enabled, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Reads the connected channels.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="numberOfChannels">The number Of Channels.</param>
        internal void QueueReadValues(NetworkNode node, int numberOfChannels)
        {
            // Both channel tables are cleared because one values read fills both channels.
            FeatureData[FeatureSet.CloDualChannel.ChannelOneSettings].Clear();
            FeatureData[FeatureSet.CloDualChannel.ChannelTwoSettings].Clear();
            QueueAction(() => ReadValuesData(node, numberOfChannels), FeatureSet.CloDualChannel.Values, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Writes the connected channels.
        /// </summary>
        /// <param name="numberOfActiveChannels">The number of active channels.</param>
        /// <param name="channels">The channels.</param>
        /// <param name="numberOfChannels">The number of channels.</param>
        /// <param name="node">The node.</param>
        internal void QueueWriteValues(int numberOfActiveChannels, List<List<CloScene>> channels, int numberOfChannels, NetworkNode node)
        {
            var newChannels = new List<List<CloScene>>();

            // Each channel is de-duplicated and padded separately; an empty channel makes Last
            // throw in FillScenes.
            foreach (var channel in channels)
            {
                var scenes = CloUtility.RemoveDuplicateScenes(channel);
                FillScenes(scenes);

                newChannels.Add(scenes);
            }

            // Queues the number of active channels that was passed. The
            // lambda captures the new lists, which are built before queuing.
            QueueAction(() => WriteValuesData(numberOfActiveChannels, newChannels, numberOfChannels, node), FeatureSet.CloDualChannel.Values, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Fills the scenes up to the number of scenes with copies of the last scene.
        /// </summary>
        /// <param name="scenes">The scenes.</param>
        private void FillScenes(List<CloScene> scenes)
        {
            // Padding repeats the final scene, so the extra entries keep its time and dim level.
            // Example: 3 scenes become 16, with 13 copies of the third.
            var lastScene = scenes.Last();

            // Lists that already hold 16 or more scenes are left as they are; nothing is trimmed.
            while (scenes.Count < NUMBER_OF_SCENES)
            {
                scenes.Add(new CloScene(lastScene.Time, lastScene.DimLevel));
            }
        }
    }
}
