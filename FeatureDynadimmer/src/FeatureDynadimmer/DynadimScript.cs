/*
 * Sets up the dimming feature's result tables and turns each setting request into a queued action
 * whose device work is left to subclasses. The constructor adds the Scenes, MinDimLevel, TimeBased
 * and NumberOfScenes tables to FeatureData. Every Queue method except the light-level one first
 * empties its table, then hands QueueAction a lambda that calls an abstract Write method later.
 * Subclasses fill the tables afterwards through the Add...Row helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics.Scripts;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using Utility;
using FeatureGenerics;

namespace FeatureDynadimmer
{
    internal abstract class DynadimScript : FeatureScript
    {
        /// <summary>
        /// QueueLightLevelWrite passes this to WriteCommand as the command argument, with the level
        /// byte as data.
        /// </summary>
        const int DIRECT_ARC_POWER_CONTROL = -1;

        protected DynadimScript(ICommunicationManager commManager) : base(commManager)
        {
            //Create the data tables
            DataTable Scenes = new DataTable(FeatureSet.Dynadim.Scenes);
            // The order of these columns must match the positional values in AddSceneRows: fade,
            // dim level, hour, minute, validity flag. Reordering either side would put values
            // under the wrong column.
            Scenes.Columns.Add(FeatureDynadimAttributes.Fade, typeof(Int32));
            Scenes.Columns.Add(FeatureDynadimAttributes.DimLevel, typeof(Int32));
            Scenes.Columns.Add(FeatureDynadimAttributes.SceneHour, typeof(Int32));
            Scenes.Columns.Add(FeatureDynadimAttributes.SceneMinute, typeof(Int32));
            Scenes.Columns.Add(FeatureDynadimAttributes.ConfigurationValid, typeof(Boolean));
            FeatureData.Add(FeatureSet.Dynadim.Scenes, Scenes);

            DataTable MinDimLevel = new DataTable(FeatureSet.Dynadim.MinDimLevel);
            MinDimLevel.Columns.Add(FeatureDynadimAttributes.MinDimLevel, typeof(Int32));
            FeatureData.Add(FeatureSet.Dynadim.MinDimLevel, MinDimLevel);

            DataTable TimeBased = new DataTable(FeatureSet.Dynadim.TimeBased);
            // This column is named with the table constant rather than an attribute constant.
            // AddTimeBasedRow fills it by position with a single Boolean.
            TimeBased.Columns.Add(FeatureSet.Dynadim.TimeBased, typeof(Boolean));
            FeatureData.Add(FeatureSet.Dynadim.TimeBased, TimeBased);

            DataTable NumberOfScenesTable = new DataTable(FeatureSet.Dynadim.NumberOfScenes);
            NumberOfScenesTable.Columns.Add(FeatureDynadimAttributes.NumberOfScenes, typeof(Int32));
            FeatureData.Add(FeatureSet.Dynadim.NumberOfScenes, NumberOfScenesTable);
        }

        public abstract void ApplyScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes);

        public abstract void ApplyScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes);

        public void QueueScenesWrite(NetworkNode node, int maxNumberOfScenes)
        {
            // The table is emptied now, before the queued write runs, so rows left from an earlier
            // request are not mixed with the rows the new action produces.
            FeatureData[FeatureSet.Dynadim.Scenes].Clear();

            // The lambda captures node and maxNumberOfScenes. WriteScenes runs only when the queue
            // executes the action, not during this call.
            QueueAction(() => WriteScenes(node, maxNumberOfScenes), 
                FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
        }

        public void QueueMinDimLevelWrite(NetworkNode node)
        {
            FeatureData[FeatureSet.Dynadim.MinDimLevel].Clear();

            QueueAction(() => WriteMinDimLevel(node), FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.Read, node);
        }

        public void QueueMidnightLineWrite(NetworkNode node)
        {
            FeatureData[FeatureSet.Dynadim.MidnightLine].Clear();

            QueueAction(() => WriteMidnightLine(node), FeatureSet.Dynadim.MidnightLine, ReadWriteStatus.Read, node);
        }

        public void QueueTimeBasedWrite(NetworkNode node)
        {
            FeatureData[FeatureSet.Dynadim.TimeBased].Clear();

            QueueAction(() => WriteTimeBased(node), FeatureSet.Dynadim.TimeBased, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// This method leaves the tables alone and records no result row. It only sends the single
        /// byte.
        /// </summary>
        public void QueueLightLevelWrite(byte lightLevel, NetworkNode node)
        {
            QueueAction(() =>
            {
                WriteCommand(DIRECT_ARC_POWER_CONTROL, new byte[] { lightLevel }, node);
            }, FeatureSet.Dynadim.LightLevel, ReadWriteStatus.Write, node);
        }

        public virtual void QueueTimeBasedFlagWrite(bool timeBased, NetworkNode node)
        {
            // The old flag row is dropped before the write is queued, as the other Queue methods
            // do.
            FeatureData[FeatureSet.Dynadim.TimeBased].Rows.Clear();
            QueueAction(() => WriteTimeBasedFlag(timeBased, node), FeatureSet.Dynadim.TimeBased, ReadWriteStatus.Write, node);
        }

        public void QueueMidnightLineSetting(Int32 midnightLine, NetworkNode node)
        {
            FeatureData[FeatureSet.Dynadim.MidnightLine].Rows.Clear();

            //Validation of parameters
            Int32 midnightLineMin = FeatureGenericsDeviceParameters.DynadimMidnightLineMin;
            Int32 midnightLineMax = FeatureGenericsDeviceParameters.DynadimMidnightLineMax;
            // The bounds are inclusive. If the bounds were 0 and 10, a value of 10 would be queued
            // and 11 would throw. The table has already been cleared by then, even when the value
            // is rejected.
            if (midnightLine >= midnightLineMin && midnightLine <= midnightLineMax)
            {
                QueueAction(() =>
                {
                    WriteMidnightLineValue(midnightLine, node);
                }, FeatureSet.Dynadim.MidnightLine, ReadWriteStatus.Write, node);
            }
            else
            {
                // The message is formatted with the attribute name and the maximum only, not the
                // minimum or the value given.
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    FeatureDynadimAttributes.MidnightLine, midnightLineMax));
            }
        }

        /// <summary>
        /// Every row gets the same configurationValid flag. An empty list adds nothing, and a null
        /// list makes the foreach throw.
        /// </summary>
        public void AddSceneRows(List<DynadimScriptScene> scenes, bool configurationValid)
        {
            foreach (DynadimScriptScene scene in scenes)
            { FeatureData[FeatureSet.Dynadim.Scenes].Rows.Add(scene.Fade, scene.DimLevel, scene.Hour, 
                scene.Minute, configurationValid); }
        }

        /// <summary>
        /// These helpers let subclasses record values read back from a device into the tables that
        /// the Queue methods cleared.
        /// </summary>
        protected void AddMinDimLevelRow(int minDimLevel)
        { FeatureData[FeatureSet.Dynadim.MinDimLevel].Rows.Add(minDimLevel); }

        protected void AddMidnightLineRow(Int32 midnightLine)
        { FeatureData[FeatureSet.Dynadim.MidnightLine].Rows.Add(midnightLine); }

        protected void AddTimeBasedRow(Boolean timeBased)
        { FeatureData[FeatureSet.Dynadim.TimeBased].Rows.Add(timeBased); }

        protected void AddNumberOfScenesRow(int numberOfScenes)
        { FeatureData[FeatureSet.Dynadim.NumberOfScenes].Rows.Add(numberOfScenes); }

        /// <summary>
        /// These are the device-specific writes that the queued lambdas call; each receives the
        /// node captured when the action was queued.
        /// </summary>
        protected abstract void WriteMinDimLevel(NetworkNode node);
        protected abstract void WriteMidnightLine(NetworkNode node);
        protected abstract void WriteTimeBased(NetworkNode node);
        protected abstract void WriteScenes(NetworkNode node, int maxNumberOfScenes);
        protected abstract void WriteMidnightLineValue(int midnightLine, NetworkNode node);
        protected abstract void WriteTimeBasedFlag(bool timeBased, NetworkNode node);
        /// <summary>
        /// These are the incoming-message handlers that subclasses implement to parse replies and
        /// store them with the row helpers above.
        /// </summary>
        protected abstract void ProcessMessageWithNode(CommunicationMessage message, NetworkNode node);
        protected abstract void HandleMessage(CommunicationMessage message);
        protected abstract void HandleTimeBasedMessage(CommunicationMessage message);
        protected abstract void HandleSceneMessage(CommunicationMessage message, int maxNumberOfScenes);
    }
}
