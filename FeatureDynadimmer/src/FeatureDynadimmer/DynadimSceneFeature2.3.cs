/*
 * Reads and writes a node's scene list (hour, minute, level, fade, colour temperature) in one
 * memory bank of the dyna'm, and mirrors it into the feature's Scenes DataTable. A read is queued
 * by RequestScenes, which clears the table. BeginSceneRetrieval then resets the shared _scenes
 * list and reads the scene count, ReadSceneEntries fetches one block, and OnScenesRead decodes it
 * into fixed-size records that AppendSceneRows adds as rows. A write is queued by WriteScenes.
 * SendSortedScenes validates, unlocks the bank, writes the count, pads and sorts the scenes,
 * writes each record and locks the bank again. WriteSceneEntry and OnScenesRead must agree on
 * every byte position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

namespace FeatureDynadimmer
{
    /// <summary>
    /// Overrides the read and write steps of DynadimSceneFeature for this record layout, and adds a
    /// scene-number column to the inherited Scenes table.
    /// </summary>
    internal class DynadimSceneFeature2 : DynadimSceneFeature
    {
        internal DynadimSceneFeature2(ICommunicationManager commManager)
            : base(commManager)
        {
            // The table is taken out, given the extra column and stored back under the same key,
            // so the column exists before any rows are appended.
            DataTable DTScences = FeatureData[Utility.FeatureSet.Dynadim.Scenes];

            //Scene number
            DTScences.Columns.Add(FeatureGenericStrings.ColumnProperty_SceneNumber, typeof(Int32));
            FeatureData[Utility.FeatureSet.Dynadim.Scenes] = DTScences;
        }
        /// <summary>
        /// Clears the scene data and queues a read of the scenes stored in the specified node.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="maxNumberOfScenes"></param>
        public void RequestScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
        {
            // AppendSceneRows only ever adds rows, so clearing here keeps a new read from stacking
            // onto the rows of an earlier one.
            FeatureData[Utility.FeatureSet.Dynadim.Scenes].Clear();
            QueueAction(() => { BeginSceneRetrieval(node, maxNumberOfScenes); }, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
        }

        #region Scenes - This file handles all communication between the software and the dyna'm's memory
        protected override void BeginSceneRetrieval(NetworkNode node, int maxNumberOfScenes)
        {
            // A fresh list means OnScenesRead collects only this read's scenes; it stays empty
            // when the count check fails.
            _scenes = new List<DynadimScriptScene>();
            ReadSceneCount(node, maxNumberOfScenes);
        }
        /// <summary>
        /// Reads the scenes this node has stored. 
        /// The response gets stored once it arrives. 
        /// </summary>
        /// <param name="node"></param>
        /// <param name="maxNumberOfScenes"></param>
        protected override void ReadSceneEntries(NetworkNode node, int maxNumberOfScenes)
        {
            //Read all of the scenes that are loaded in the device. 
            ReadMemoryBank((ushort)ConstantProvider.vc(99), (byte)ConstantProvider.vc(18), (byte)(ConstantProvider.vc(15) * SceneCount), (CommunicationMessage message) =>
            {
                // The block requested above starts at the first record's offset and spans
                // SceneCount records. SceneCount must therefore already be known, which is why
                // BeginSceneRetrieval reads the count first.
                OnScenesRead(message, maxNumberOfScenes);
            }, node);
        }
        /// <summary>
        /// Writes the private interpretation of scene to the dyna'm's memory space. 
        /// </summary>
        /// <param name="scene"></param>
        /// <param name="sceneNumber"></param>
        /// <param name="node"></param>
        /// <param name="maxNumberOfScenes"></param>
        public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
        {
            byte[] bytes;
            // Record n starts at the base offset plus n record lengths. The byte cast wraps if
            // that sum passes 255.
            byte offset = (byte)(ConstantProvider.vc(18) + sceneNumber * ConstantProvider.vc(15));

            bytes = new byte[ConstantProvider.vc(15)];

            // Fade and Cct each take two bytes: one holds the value shifted right, the other the
            // masked value. OnScenesRead rebuilds them by shifting the first back and adding the
            // second. Only the indices matter, not the order of these assignments.
            bytes[ConstantProvider.vc(6)] = (byte)((scene.Fade >> ConstantProvider.vc(14)) & ConstantProvider.vc(90));
            bytes[0] = (byte)(scene.Hour & ConstantProvider.vc(90));
            bytes[ConstantProvider.vc(2)] = (byte)(scene.DimLevel & ConstantProvider.vc(90));
            bytes[ConstantProvider.vc(4)] = (byte)((scene.Cct >> ConstantProvider.vc(14)) & ConstantProvider.vc(90));
            bytes[ConstantProvider.vc(3)] = (byte)(scene.Fade & ConstantProvider.vc(90));
            bytes[ConstantProvider.vc(13)] = (byte)(scene.Cct & ConstantProvider.vc(90));
            bytes[1] = (byte)(scene.Minute & ConstantProvider.vc(90));

            // No unlock or lock happens here; SendSortedScenes brackets the writes.
            WriteMemoryBank((ushort)ConstantProvider.vc(99), offset, bytes, node);
        }
        /// <summary>
        /// Queues writing all of these scenes to the dyna'm. 
        /// </summary>
        /// <param name="scenes"></param>
        /// <param name="node"></param>
        /// <param name="maxNumberOfScenes"></param>
        public override void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
        {
            // SendSortedScenes pads this same list object, so the caller's list gains filler
            // entries once the queued action runs.
            QueueAction(() => { SendSortedScenes(scenes, node, maxNumberOfScenes); }, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
        }
        protected override void SendSortedScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
        {
            int X;
            int sceneCount;
            List<DynadimScriptScene> sortedScenes;

            // Validation runs before the bank is unlocked, so an ArgumentException leaves the
            // device memory untouched.
            foreach (DynadimScriptScene scene in scenes)
                this.ValidateScene2(scene);

            UnlockMemoryBank((ushort)ConstantProvider.vc(99), node);

            sceneCount = scenes.Count;
            // The count is written before padding, so it is the number of the caller's scenes and
            // not the padded length.
            WriteSceneCount(sceneCount, node);

            //Fill the remaining places with empty scenes. 
            for (; sceneCount < ConstantProvider.vc(4); sceneCount++)
                scenes.Add(new DynadimScriptScene(0, ConstantProvider.vc(86), ConstantProvider.vc(105), ConstantProvider.vc(105), ConstantProvider.vc(5), 0));

            // The rows are cleared but not refilled here, so the table stays empty until the next
            // read.
            FeatureData[Utility.FeatureSet.Dynadim.Scenes].Rows.Clear();
            // OrderBy and ThenBy are stable, so scenes with equal times keep their input order.
            // Record positions follow this sorted order, not each scene's own number.
            sortedScenes = scenes.OrderBy(s => s.Hour).ThenBy(s => s.Minute).ToList();

            for (X = 0; X < sortedScenes.Count; X++)
            {
                this.WriteSceneEntry(sortedScenes[X], X, node, maxNumberOfScenes);
            }

            // The bank is locked again only after every record has been written.
            base.LockMemoryBank((ushort)ConstantProvider.vc(99), node);
        }


        /// <summary>
        /// Sets the number of scenes in the dyna"m's storage
        /// Does not lock the memory bank or start a read / write thread. 
        /// </summary>
        /// <param name="scenesCount"></param>
        /// <param name="node"></param>
        private void WriteSceneCount(int scenesCount, NetworkNode node)
        {
            // Only the low eight bits of the count are kept. For example, 300 is stored as 44.
            WriteMemoryBank((ushort)ConstantProvider.vc(99), (byte)ConstantProvider.vc(14), new byte[] { (byte)scenesCount }, node);
        }
        protected override void OnScenesRead(CommunicationMessage message, int maxNumberOfScenes)
        {
            // Only a count above the limit is rejected. For example, SceneCount 5 with a maximum
            // of 4 decodes nothing, while 4 with 4 is accepted.
            bool configurationValid = !(SceneCount > maxNumberOfScenes);
            int X, OFFSET;
            int colorTemp, level, hour, minute, fade;

            if (configurationValid)
            {
                OFFSET = 0;
                for (X = 0; X < SceneCount; X += 1)
                {
                    // OFFSET steps by one record length each time, and the fields are read from
                    // the same indices WriteSceneEntry writes to.
                    hour = message.Data[OFFSET];
                    minute = message.Data[1 + OFFSET];
                    level = message.Data[ConstantProvider.vc(2) + OFFSET];
                    // With a first byte b1 and a second byte b2, the fade is b1 shifted left plus
                    // b2, which reverses the split made in WriteSceneEntry.
                    fade = (message.Data[ConstantProvider.vc(6) + OFFSET] << ConstantProvider.vc(14)) + message.Data[ConstantProvider.vc(3) + OFFSET];
                    colorTemp = (message.Data[ConstantProvider.vc(4) + OFFSET] << ConstantProvider.vc(14)) + message.Data[ConstantProvider.vc(13) + OFFSET];

                    // A record whose hour or minute holds the empty marker is skipped. X still
                    // advances, so each kept scene's number is its record position and can have
                    // gaps.
                    if (hour != ConstantProvider.vc(105) && minute != ConstantProvider.vc(105))
                    {
                        _scenes.Add(new DynadimScriptScene(fade, level, hour, minute, colorTemp, X));
                    }
                    OFFSET += ConstantProvider.vc(15);
                }
            }

            // This runs even when the configuration is invalid. The list is then empty, so no rows
            // are added.
            AppendSceneRows(_scenes, configurationValid);
        }
        /// <summary>
        /// Rows are appended with no clearing, so callers must clear the table first for a fresh
        /// view. Each row receives the same configurationValid flag.
        /// </summary>
        public void AppendSceneRows(List<DynadimScriptScene> scenes, bool configurationValid)
        {
            foreach (DynadimScriptScene scene in scenes)
            {
                object[] values = new object[ConstantProvider.vc(13)];
                values[0] = scene.Fade;
                values[1] = scene.DimLevel;
                values[ConstantProvider.vc(2)] = scene.Hour;
                values[ConstantProvider.vc(6)] = scene.Minute;
                values[ConstantProvider.vc(3)] = configurationValid;
                values[ConstantProvider.vc(4)] = scene.Cct;
                this.FeatureData[Utility.FeatureSet.Dynadim.Scenes].Rows.Add(values);
            }
        }
        /// <summary>
        /// Validates that all of the information passed on to this scene is correct.
        /// Does not save, but will throw exceptions it the values are not valid for the settings. 
        /// </summary>
        /// <param name="scene"></param>
        protected void ValidateScene2(DynadimScriptScene scene)
        {

            // The checks run in this order: fade, level, hour, minute. The first failure throws,
            // so a caller sees at most one error per scene. Every lower bound is 0, and the upper
            // bounds come from constants.
            if (scene.Fade > ConstantProvider.vc(89))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.ColumnProperty_SceneFade, DynadimScene.Fade_Min));

            }
            if (scene.Fade < 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.ColumnProperty_SceneFade, DynadimScene.Fade_Min));

            }
            if (scene.DimLevel > ConstantProvider.vc(86))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.ColumnProperty_SceneLevel, FeatureDynadimmerStrings.Profile_DMRange_Min));

            }
            if (scene.DimLevel < 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.ColumnProperty_SceneLevel, FeatureDynadimmerStrings.Profile_DMRange_Min));

            }

            if (scene.Hour > ConstantProvider.vc(35))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.ColumnProperty_SceneHour, 0, 23));

            }
            if (scene.Hour < 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.ColumnProperty_SceneHour, 0, 23));
            }


            if (scene.Minute > ConstantProvider.vc(78))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.ColumnProperty_SceneMinute, 0, 59));

            }
            if (scene.Minute < 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.ColumnProperty_SceneMinute, 0, 59));
            }
        }
        #endregion
    }
}
