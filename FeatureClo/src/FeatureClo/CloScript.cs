/*
 * Reads and writes a per-node schedule, an enabled flag plus up to 16 time and dim-level scenes,
 * and keeps it in two DataTables inside FeatureData. Each public Read or Write method clears the
 * matching table and hands an abstract subclass step to QueueAction together with the table name,
 * direction and node. Subclasses do the device work and pass replies to the Handle methods, which
 * refill the tables through StoreEnabledData and StoreValuesData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureClo
{
    public abstract class CloScript : FeatureScript
    {
        /// <summary>
        /// This is the upper bound enforced in WriteValues, and FillWithScenesList pads every
        /// written list up to this length.
        /// </summary>
        private const int MAX_NUMBER_OF_SCENES = 16;

        /// <summary>
        /// QueueAction runs these later. Subclasses turn them into device traffic and route replies
        /// back through the Handle methods below.
        /// </summary>
        protected abstract void ReadEnabledData(NetworkNode node);
        protected abstract void ReadValuesData(NetworkNode node);
        protected abstract void WriteEnabledData(bool enabled, NetworkNode node);
        protected abstract void WriteValuesData(List<CloScene> scenes, NetworkNode node);

        protected abstract void HandleEnabledData(CommunicationMessage message);
        protected abstract void HandleValuesData(CommunicationMessage message);


        protected CloScript(ICommunicationManager commManager)
            : base(commManager)
        {
            // The Enabled table holds a single bool column. The Values table gets one row per
            // scene, with int Time and DimLevel columns.
            DataTable enabledTable = new DataTable(FeatureSet.Clo.Enabled);
            enabledTable.Columns.Add(FeatureSet.Clo.Enabled, typeof(bool));

            DataTable valuesTable = new DataTable(FeatureSet.Clo.Values);
            valuesTable.Columns.Add(FeatureSet.Clo.Time, typeof(int));
            valuesTable.Columns.Add(FeatureSet.Clo.DimLevel, typeof(int));

            FeatureData.Add(FeatureSet.Clo.Enabled, enabledTable);
            FeatureData.Add(FeatureSet.Clo.Values, valuesTable);
        }

        public void ReadEnabled(NetworkNode node)
        {
            FeatureData[FeatureSet.Clo.Enabled].Clear();
            QueueAction(() => ReadEnabledData(node), FeatureSet.Clo.Enabled, ReadWriteStatus.Reading, node);
        }

        public void WriteEnabled(bool enabled, NetworkNode node)
        {
            FeatureData[FeatureSet.Clo.Enabled].Rows.Clear();

            QueueAction(() => WriteEnabledData(enabled, node), FeatureSet.Clo.Enabled, ReadWriteStatus.Writing, node);
        }

        public void ReadValues(NetworkNode node)
        {
            FeatureData[FeatureSet.Clo.Values].Clear();
            QueueAction(() => ReadValuesData(node), FeatureSet.Clo.Values, ReadWriteStatus.Reading, node);
        }

        public void WriteValues(List<CloScene> scenes, NetworkNode node)
        {
            if (scenes == null)
                throw new ArgumentNullException("scenes");

            if (!scenes.Any())
                throw new ArgumentException(Strings.CloNotEnoughScenes);

            if (scenes.Count > MAX_NUMBER_OF_SCENES)
                throw new ArgumentException(string.Format(Strings.CloTooManyScenes, MAX_NUMBER_OF_SCENES));

            // Duplicates are removed before padding, so the padding repeats the last scene of the
            // reduced list.
            List<CloScene> newScenesList = CloUtility.RemoveDuplicateScenes(scenes);

            FillWithScenesList(newScenesList);

            FeatureData[FeatureSet.Clo.Values].Clear();

            QueueAction(() => WriteValuesData(newScenesList, node), FeatureSet.Clo.Values, ReadWriteStatus.Writing, node);
        }

        protected void StoreValuesData(List<CloScene> scenes)
        {
            // Incoming scenes go through the same RemoveDuplicateScenes call used when writing,
            // and then one row is added per remaining scene.
            List<CloScene> reducedScenes = CloUtility.RemoveDuplicateScenes(scenes);

            foreach (CloScene scene in reducedScenes)
                FeatureData[FeatureSet.Clo.Values].Rows.Add(scene.Time, scene.DimLevel);
        }

        protected void StoreEnabledData(bool enabled)
        {
            FeatureData[FeatureSet.Clo.Enabled].Rows.Add(enabled);
        }

        /// <summary>
        /// Pads the list in place by repeating its last scene. For example, a three-scene list
        /// gains thirteen copies of its third entry and reaches 16. A list already at 16 entries is
        /// left unchanged.
        /// </summary>
        private void FillWithScenesList(List<CloScene> scenes)
        {
            CloScene lastScene = scenes.Last();

            while (scenes.Count < MAX_NUMBER_OF_SCENES)
                scenes.Add(new CloScene(lastScene.Time, lastScene.DimLevel));
        }
    }
}
