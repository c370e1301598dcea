using CommLayer;
using CommLayerInterface;
using FeatureClo;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

namespace FeatureCloMultiChannel
{

    /// <summary>
    /// This class defines the abstract fuctionality for the CLO multi-channel feature.
    /// </summary>
    public abstract class CloMultiChannelScript : FeatureScript
    {
        /// <summary>
        /// Every channel is written with exactly this many scenes, which
        /// AddScenesUntilThereAreEnough relies on when padding.
        /// </summary>
        protected const int NUMBER_OF_SCENES = 16;

        /// <summary>
        /// Scenes each channel takes in the memory bank: the sixteen written per channel.
        /// </summary>
        protected const int CLO_FACTORY_VALUES_COUNT = NUMBER_OF_SCENES;

        /// <summary>
        /// Bytes per scene: time, then dim level.
        /// </summary>
        protected const int ARRAY_LENGTH_STEP = 2;

        /// <summary>
        /// Bytes before the scene data: the active channel count at offset 0.
        /// </summary>
        protected const int ARRAY_LENGTH_TOTAL_BYTE_SIZE = 1;

        /// <summary>
        /// Enabled flag values in the bank (on and off), as the CLO feature writes them.
        /// </summary>
        protected const byte WRITE_COMMAND = 1;
        protected const byte CLEAR_COMMAND = 0;

        /// <summary>
        /// Queues a read of the CLO multi-channel enabled data.
        /// </summary>
        /// <param name="node">The node.</param>
        internal void QueueReadEnabled(NetworkNode node)
        {
            // The table is emptied when the read is queued rather than when it runs, so anything
            // looking at it in between sees no rows instead of stale ones.
            FeatureData[FeatureSet.CloMultiChannel.Enabled].Clear();
            this.QueueAction(() => this.ReadEnabledData(node), FeatureSet.Clo.Enabled, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Called from QueueReadEnabled to actualy read the data.
        /// </summary>
        /// <param name="node">The node.</param>
        protected abstract void ReadEnabledData(NetworkNode node);

        /// <summary>
        /// Queues a read of the CLO multi-channel values.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="numberOfChannels">The number of channels.</param>
        internal void QueueReadValues(NetworkNode node, int numberOfChannels)
        {
            // All six channel tables are cleared whatever numberOfChannels is, so channels beyond
            // that count are left empty after the read.
            FeatureData[FeatureSet.CloMultiChannel.NumberOfActiveChannels].Clear();
            FeatureData[FeatureSet.CloMultiChannel.ChannelOneSettings].Clear();
            FeatureData[FeatureSet.CloMultiChannel.ChannelTwoSettings].Clear();
            FeatureData[FeatureSet.CloMultiChannel.ChannelThreeSettings].Clear();
            FeatureData[FeatureSet.CloMultiChannel.ChannelFourSettings].Clear();
            FeatureData[FeatureSet.CloMultiChannel.ChannelFiveSettings].Clear();
            FeatureData[FeatureSet.CloMultiChannel.ChannelSixSettings].Clear();
            this.QueueAction(() => this.ReadValuesData(node, numberOfChannels), FeatureSet.CloMultiChannel.Values, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Called from QueueReadValues to actually read the data.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="numberOfChannels">The number of channels.</param>
        protected abstract void ReadValuesData(NetworkNode node, int numberOfChannels);

        /// <summary>
        /// Queues a write of the enabled data.
        /// </summary>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="node">The node.</param>
        internal void QueueWriteEnabled(bool enabled, NetworkNode node)
        {
            this.QueueAction(() => this.WriteEnabledData(enabled, node), FeatureSet.Clo.Enabled, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Called from QueueWriteEnabled to actually write the data.
        /// </summary>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="node">The node.</param>
        protected abstract void WriteEnabledData(bool enabled, NetworkNode node);

        /// <summary>
        /// Queues a write of the values data.
        /// </summary>
        /// <param name="numberOfActiveChannels">The number of active channels.</param>
        /// <param name="channels">The channels.</param>
        /// <param name="numberOfChannels">The number of channels.</param>
        /// <param name="node">The node.</param>
        internal void QueueWriteValues(int numberOfActiveChannels, List<List<CloScene>> channels, int numberOfChannels, NetworkNode node)
        {
            List<CloScene> newScenes;
            // The padded lists are built here and captured by the queued write, so the lists the
            // caller passed in are not the ones sent.
            var newChannels = new List<List<CloScene>>();

            foreach (var channel in channels)
            {
                // Duplicates are removed before padding, so the sixteen-step count is reached
                // after removal. Otherwise repeated scenes would take up slots meant for distinct
                // steps.
                newScenes = CloUtility.RemoveDuplicateScenes(channel);
                this.AddScenesUntilThereAreEnough(newScenes);
                newChannels.Add(newScenes);
            }

            // The write runs later from the queue, and it receives numberOfActiveChannels and
            // numberOfChannels exactly as the caller gave them, with no checks here.
            this.QueueAction(() => this.WriteValuesData(numberOfActiveChannels, newChannels, numberOfChannels, node), FeatureSet.CloMultiChannel.Values, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Called from QueueWriteValues to actually write the data.
        /// </summary>
        /// <param name="numberOfActiveChannels">The number of active channels.</param>
        /// <param name="channels">The channels.</param>
        /// <param name="numberOfChannels">The number of channels.</param>
        /// <param name="node">The node.</param>
        protected abstract void WriteValuesData(int numberOfActiveChannels, List<List<CloScene>> channels, int numberOfChannels, NetworkNode node);

        /// <summary>
        /// Handles the enabled data.
        /// </summary>
        /// <param name="message">The communication message.</param>
        protected abstract void HandleEnabledData(CommunicationMessage message);

        /// <summary>
        /// Handles the values data.
        /// </summary>
        /// <param name="message">The communication message.</param>
        protected abstract void HandleValuesData(CommunicationMessage message);

        /// <summary>
        /// Initializes a new instance of the <see cref="CloMultiChannelScript"/> class.
        /// </summary>
        /// <param name="commManager">The communications manager.</param>
        protected CloMultiChannelScript(ICommunicationManager commManager) : base(commManager)
        {
            // The constructor registers one table for each key used by the queued reads and
            // writes. The Clear calls in those methods index FeatureData by these keys, so every
            // key has to be added here first.
            DataTable dt = new DataTable(FeatureSet.CloMultiChannel.Enabled);
            dt.Columns.Add(FeatureSet.CloMultiChannel.Enabled, typeof(bool));
            FeatureData.Add(FeatureSet.CloMultiChannel.Enabled, dt);

            // This table holds how many of the six channel tables are in use.
            dt = new DataTable(FeatureSet.CloMultiChannel.NumberOfActiveChannels);
            dt.Columns.Add(FeatureSet.CloMultiChannel.NumberOfActiveChannels, typeof(int));
            FeatureData.Add(FeatureSet.CloMultiChannel.NumberOfActiveChannels, dt);

            // The channel tables are created without names, unlike the enabled and active-channel
            // tables; they are found only through their FeatureData keys.
            dt = new DataTable();
            // The columns carry the names the data handler reads them by; both are bytes, so each step
            // value must fit in 0 to 255.
            dt.Columns.Add(FeatureSet.CloMultiChannel.WorkingHours, typeof(byte));
            dt.Columns.Add(FeatureSet.CloMultiChannel.DimLevel, typeof(byte));
            FeatureData.Add(FeatureSet.CloMultiChannel.ChannelOneSettings, dt);

            dt = new DataTable();
            dt.Columns.Add(FeatureSet.CloMultiChannel.WorkingHours, typeof(byte));
            dt.Columns.Add(FeatureSet.CloMultiChannel.DimLevel, typeof(byte));
            FeatureData.Add(FeatureSet.CloMultiChannel.ChannelTwoSettings, dt);

            dt = new DataTable();
            dt.Columns.Add(FeatureSet.CloMultiChannel.WorkingHours, typeof(byte));
            dt.Columns.Add(FeatureSet.CloMultiChannel.DimLevel, typeof(byte));
            FeatureData.Add(FeatureSet.CloMultiChannel.ChannelThreeSettings, dt);

            dt = new DataTable();
            dt.Columns.Add(FeatureSet.CloMultiChannel.WorkingHours, typeof(byte));
            dt.Columns.Add(FeatureSet.CloMultiChannel.DimLevel, typeof(byte));
            FeatureData.Add(FeatureSet.CloMultiChannel.ChannelFourSettings, dt);

            dt = new DataTable();
            dt.Columns.Add(FeatureSet.CloMultiChannel.WorkingHours, typeof(byte));
            dt.Columns.Add(FeatureSet.CloMultiChannel.DimLevel, typeof(byte));
            FeatureData.Add(FeatureSet.CloMultiChannel.ChannelFiveSettings, dt);

            dt = new DataTable();
            dt.Columns.Add(FeatureSet.CloMultiChannel.WorkingHours, typeof(byte));
            dt.Columns.Add(FeatureSet.CloMultiChannel.DimLevel, typeof(byte));
            FeatureData.Add(FeatureSet.CloMultiChannel.ChannelSixSettings, dt);
        }

        /// <summary>
        /// Ads scenes until there are enough of them.
        /// </summary>
        /// <param name="scenes">The scenes.</param>
        private void AddScenesUntilThereAreEnough(List<CloScene> scenes)
        {
            // Padding copies the final scene, so an empty channel list has nothing to copy and is
            // left empty. A channel already holding sixteen or more scenes is left as it is, since
            // nothing here trims it.
            if (scenes.Count == 0)
            {
                return;
            }

            var last = scenes.Last();

            // The reason for this is because the array of scenes has to be a fixed size, 
            // if the array is too short add scenes at the end to make it big enough.
            while (scenes.Count < NUMBER_OF_SCENES)
            {
                // Each filler scene repeats the last time and dim level, so the curve stays flat
                // after its final real step. For example, five distinct scenes become five plus
                // eleven copies of the fifth.
                scenes.Add(new CloScene(last.Time, last.DimLevel));
            }
        }

    }
}
