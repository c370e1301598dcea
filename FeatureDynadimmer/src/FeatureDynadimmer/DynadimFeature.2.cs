/*
 * Reads and writes a dimming feature's settings on a network node: an enabled flag, a midnight
 * line value, a scene flag, a minimum dim level and a list of timed scenes. Every device operation
 * is wrapped in a delegate and handed to a base-class queue keyed by a feature-set name. Replies
 * come back through callbacks that decode message bytes and either add rows to the FeatureData
 * tables or pass values to the base methods ib, ic and id. Scene loading is a chain of callbacks
 * sharing the _scenes list and two counters. Scene writing clears the node first, then writes the
 * scenes in time order, then pads the rest with placeholder scenes.
 */
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

namespace FeatureDynadimmer
{
    /// <summary>
    /// Uses the base-class fields _scenes, _numberOfScenes and _numberOfScenesRetrieved as shared
    /// state for one scene load; calling LoadScenes again resets them while replies from an earlier
    /// load may still be arriving.
    /// </summary>
    internal class DynadimFeature : FeatureBase
    {
        public DynadimFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
        {
            var feature = this.FeatureData;

            // The table name and the FeatureData key are the same string, so a lookup by key and a
            // lookup by table name find the same table.
            var enabled = new DataTable(Utility.FeatureSet.Dynadim.Enabled);
            enabled.Columns.Add(ResourceStrings.uz(28794), typeof(bool));
            feature.Add(Utility.FeatureSet.Dynadim.Enabled, enabled);

            var midnightLine = new DataTable(Utility.FeatureSet.Dynadim.MidnightLine);
            midnightLine.Columns.Add(ResourceStrings.uz(28771), typeof(int));
            feature.Add(Utility.FeatureSet.Dynadim.MidnightLine, midnightLine);
        }

        /// <summary>
        /// The same bank number is read by ReadMidnightLine, ReadSceneFlag, ReadSceneCount and
        /// ReadSceneData.
        /// </summary>
        public override List<ushort> UsedMemoryBanks() { return new List<ushort>() { (ushort)ConstantLookup.vc(99) }; }

        /// <summary>
        /// Every scene is validated while the action list is built, and the list is queued only
        /// after the loop ends. An invalid scene therefore throws ArgumentException before anything
        /// is sent, although the local Scenes rows have already been cleared by then.
        /// </summary>
        public override void __n5af0acca57065538ce20fc86(List<FeatureDynadimmer.DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
        {
            base.FeatureData[Utility.FeatureSet.Dynadim.Scenes].Rows.Clear();

            var actions = new List<Action>();

            // This action is added first, so the clear command comes before every scene write in
            // the list.
            actions.Add(delegate
            {
                this.ClearScenes(node);
            });

            // Scene numbers follow time order rather than the caller's list order, and
            // ParseSceneData later checks stored indices against this same hour-then-minute order.
            var sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
            var index = ConstantLookup.vc(1);
            foreach (var sceneToWrite in sortedScenes)
            {
                var scene = sceneToWrite;
                // The delegates run later, after index has advanced, so each one needs its own
                // copy of the slot number; without it every queued write would use the final value
                // of index.
                var sceneNumber = index;
                this.ValidateScene(scene);
                actions.Add(delegate
                {
                    this.WriteSceneToMemory(scene, sceneNumber, node, maxNumberOfScenes);
                });

                index += ConstantLookup.vc(0);
            }

            // Fills each remaining slot up to the vc(4) limit with a placeholder scene. Its hour
            // and minute are vc(105), which ParseSceneData treats as an empty slot and skips.
            // Placeholders bypass ValidateScene.
            while (index < ConstantLookup.vc(4))
            {
                var sceneNumber = index;
                actions.Add(delegate
                {
                    this.WriteSceneToMemory(new FeatureDynadimmer.DynadimScriptScene(ConstantLookup.vc(1), ConstantLookup.vc(1), ConstantLookup.vc(105), ConstantLookup.vc(105)), sceneNumber, node, maxNumberOfScenes);
                });

                index += ConstantLookup.vc(0);
            }

            this.QueueActions(actions, Utility.FeatureSet.Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus)ConstantLookup.vc(3), node);
        }

        /// <summary>
        /// Fade and the scaled dim level are each split into a high byte (shifted right) and a low
        /// byte (masked). Minute, hour and slot number are masked to one byte each, and the whole
        /// buffer goes out as one command entry. The dim level is multiplied by vc(86) before
        /// splitting, and ParseSceneData divides by the same constant to recover it.
        /// </summary>
        public override void WriteSceneToMemory(FeatureDynadimmer.DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
        {
            var writeData = new byte[ConstantLookup.vc(15)];
            writeData[ConstantLookup.vc(1)] = (byte)((scene.Fade >> ConstantLookup.vc(14)) & ConstantLookup.vc(90));
            writeData[ConstantLookup.vc(0)] = (byte)(scene.Fade & ConstantLookup.vc(90));
            writeData[ConstantLookup.vc(2)] = (byte)(((scene.DimLevel * ConstantLookup.vc(86)) >> ConstantLookup.vc(14)) & ConstantLookup.vc(90));
            writeData[ConstantLookup.vc(6)] = (byte)((scene.DimLevel * ConstantLookup.vc(86)) & ConstantLookup.vc(90));
            writeData[ConstantLookup.vc(3)] = (byte)(scene.Minute & ConstantLookup.vc(90));
            writeData[ConstantLookup.vc(4)] = (byte)(scene.Hour & ConstantLookup.vc(90));
            writeData[ConstantLookup.vc(13)] = (byte)(sceneNumber & ConstantLookup.vc(90));
            base.WriteCommandEntry((ushort)ConstantLookup.vc(100), (byte)ConstantLookup.vc(101), writeData, node, ConstantLookup.vc(0) != 0);
        }

        /// <summary>
        /// The reply reaches HandleEnabledReply, which adds the single row back into the table
        /// cleared here.
        /// </summary>
        internal void RequestEnabledState(NetworkLayout.NetworkNode node)
        {
            base.FeatureData[Utility.FeatureSet.Dynadim.Enabled].Clear();
            base.QueueAction(() =>
            {
                this.ReadEnabledState(node);
            }, Utility.FeatureSet.Dynadim.Enabled, (CommLayerInterface.ReadWriteStatus)ConstantLookup.vc(2), node);
        }

        /// <summary>
        /// The enabled value is captured by the lambda and only sent when the queue runs the
        /// action.
        /// </summary>
        internal void QueueEnabledWrite(bool enabled, NetworkLayout.NetworkNode node)
        {
            base.FeatureData[Utility.FeatureSet.Dynadim.Enabled].Rows.Clear();
            base.QueueAction(() =>
            {
                this.WriteEnabledState(enabled, node);
            }, Utility.FeatureSet.Dynadim.Enabled, (CommLayerInterface.ReadWriteStatus)ConstantLookup.vc(3), node);
        }

        /// <summary>
        /// Bounds are inclusive on both ends. The dim level's upper bound is the same constant used
        /// as the multiplier in WriteSceneToMemory and as the divisor in ParseSceneData. Each
        /// failure names its field and range in the exception message.
        /// </summary>
        protected void ValidateScene(FeatureDynadimmer.DynadimScriptScene scene)
        {
            if (scene.Fade > ConstantLookup.vc(90) || scene.Fade < ConstantLookup.vc(1))
            {
                throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.uz(28786), ResourceStrings.uz(28749)));
            }

            if (scene.DimLevel > ConstantLookup.vc(86) || scene.DimLevel < ConstantLookup.vc(1))
            {
                throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.uz(28739), ResourceStrings.uz(28767)));
            }

            if (scene.Hour > ConstantLookup.vc(35) || scene.Hour < ConstantLookup.vc(1))
            {
                throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.uz(28757), ResourceStrings.uz(29600)));
            }

            if (scene.Minute > ConstantLookup.vc(78) || scene.Minute < ConstantLookup.vc(1))
            {
                throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.uz(29605), ResourceStrings.uz(29618)));
            }
        }

        protected void AddEnabledRow(bool enabled)
        {
            var rows = base.FeatureData[Utility.FeatureSet.Dynadim.Enabled].Rows;
            // The Enabled table has one bool column, so the row is built from an object array
            // holding only that value.
            var values = new object[ConstantLookup.vc(0)];
            values[ConstantLookup.vc(1)] = enabled;
            rows.Add(values);
        }

        protected virtual void ReadEnabledState(NetworkLayout.NetworkNode node)
        {
            base.ReadMemoryBank((ushort)ConstantLookup.vc(102), (byte)ConstantLookup.vc(4), (byte)ConstantLookup.vc(0), (message) =>
            {
                this.HandleEnabledReply(message);
            }, node);
        }

        /// <summary>
        /// Tries a command read first; when that fails, HandleMinDimLevelReply falls back to a
        /// memory bank read through ReadMinDimLevelBank.
        /// </summary>
        protected override void ReadMinDimLevel(NetworkLayout.NetworkNode node)
        {
            this.ReadCommand(ConstantLookup.vc(98), (message) =>
            {
                this.HandleMinDimLevelReply(message, node);
            }, node);
        }

        protected override void ReadMidnightLine(NetworkLayout.NetworkNode node)
        {
            base.ReadMemoryBank((ushort)ConstantLookup.vc(99), (byte)ConstantLookup.vc(3), (byte)ConstantLookup.vc(2), (message) =>
            {
                this.HandleMidnightLineReply(message);
            }, node);
        }

        protected override void ReadSceneFlag(NetworkLayout.NetworkNode node)
        {
            base.ReadMemoryBank((ushort)ConstantLookup.vc(99), (byte)ConstantLookup.vc(26), (byte)ConstantLookup.vc(0), (message) =>
            {
                this.__nbc07fdc0d074166add6118ab(message);
            }, node);
        }

        /// <summary>
        /// Resets the list and both counters before starting the chain ReadSceneCount, then
        /// HandleSceneCount, then one ReadSceneData per scene, then ParseSceneData for each reply.
        /// </summary>
        protected override void LoadScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
        {
            this._scenes = new List<FeatureDynadimmer.DynadimScriptScene>();
            this._numberOfScenesRetrieved = ConstantLookup.vc(1);
            this._numberOfScenes = ConstantLookup.vc(1);
            this.ReadSceneCount(node, maxNumberOfScenes);
        }

        protected virtual void WriteEnabledState(bool enabled, NetworkLayout.NetworkNode node)
        {
            // Two-byte payload: a fixed first byte, then a second byte chosen by the enabled flag.
            var writeData = new byte[ConstantLookup.vc(2)];
            writeData[ConstantLookup.vc(0)] = (byte)ConstantLookup.vc(6);
            writeData[ConstantLookup.vc(1)] = (byte)(enabled ? ConstantLookup.vc(0) : ConstantLookup.vc(1));
            base.WriteCommandEntry((ushort)ConstantLookup.vc(100), (byte)ConstantLookup.vc(0), writeData, node, ConstantLookup.vc(0) != 0);
        }

        protected override void __n8b9794607bbcacfe485db95b(int midnightLine, NetworkLayout.NetworkNode node)
        {
            // The high byte is shifted and masked, and the low byte comes from the cast, which
            // keeps only the lowest 8 bits. HandleMidnightLineReply rebuilds a signed 16-bit
            // value, so only values that fit in 16 bits survive a write followed by a read.
            var highByte = (byte)((midnightLine >> ConstantLookup.vc(14)) & ConstantLookup.vc(90));
            var lowByte = (byte)midnightLine;
            var highLowBytes = new byte[ConstantLookup.vc(2)];
            highLowBytes[ConstantLookup.vc(1)] = highByte;
            highLowBytes[ConstantLookup.vc(0)] = lowByte;
            base.WriteCommandEntry((ushort)ConstantLookup.vc(100), (byte)ConstantLookup.vc(103), highLowBytes, node, ConstantLookup.vc(0) != 0);
        }

        protected override void __n54f6c2c8befae0d0c8ac7725(bool timeBased, NetworkLayout.NetworkNode node)
        {
            var isChecked = timeBased;
            byte[] writeData;
            // Both branches allocate a buffer of the same length; only the time-based branch sets
            // an element, and the other buffer keeps the zeros every new byte array starts with.
            if (isChecked)
            {
                writeData = new byte[ConstantLookup.vc(0)];
                writeData[ConstantLookup.vc(1)] = (byte)ConstantLookup.vc(0);
            }
            else
            {
                writeData = new byte[ConstantLookup.vc(0)];
            }

            base.WriteCommandEntry((ushort)ConstantLookup.vc(100), (byte)ConstantLookup.vc(104), writeData, node, ConstantLookup.vc(0) != 0);
        }

        protected virtual void HandleEnabledReply(CommLayerInterface.CommunicationMessage message)
        {
            // Masks the first data byte and compares the result, so only the masked bits decide
            // the enabled row.
            this.AddEnabledRow((message.Data[ConstantLookup.vc(1)] & ConstantLookup.vc(14)) > ConstantLookup.vc(1));
        }

        protected override void HandleMidnightLineReply(CommLayerInterface.CommunicationMessage message)
        {
            // The two reply bytes are swapped into the buffer before BitConverter reads them.
            // BitConverter uses the machine's byte order, and the result is a signed Int16, so it
            // is negative when the top bit is set.
            var midnightLine = new byte[ConstantLookup.vc(2)];
            midnightLine[ConstantLookup.vc(1)] = message.Data[ConstantLookup.vc(0)];
            midnightLine[ConstantLookup.vc(0)] = message.Data[ConstantLookup.vc(1)];
            this.ic((int)System.BitConverter.ToInt16(midnightLine, ConstantLookup.vc(1)));
        }

        protected override void __nbc07fdc0d074166add6118ab(CommLayerInterface.CommunicationMessage message)
        {
            // Convert.ToBoolean on a byte gives true for any nonzero value.
            var enabled = System.Convert.ToBoolean(message.Data[ConstantLookup.vc(1)]);
            this.ib(enabled);
        }

        /// <summary>
        /// Every reply counts toward _numberOfScenesRetrieved, including empty slots. A slot is
        /// skipped when either its hour or its minute equals the vc(105) placeholder. If
        /// HandleSceneCount reads a count of zero, no data reads are queued, this method never runs
        /// and no scene list is reported.
        /// </summary>
        protected override void ParseSceneData(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
        {
            this._numberOfScenesRetrieved += ConstantLookup.vc(0);

            int sceneIndex = message.Data[ConstantLookup.vc(1)];
            int hour = message.Data[ConstantLookup.vc(0)];
            int minute = message.Data[ConstantLookup.vc(2)];
            var fade = (message.Data[ConstantLookup.vc(4)] << ConstantLookup.vc(14)) + message.Data[ConstantLookup.vc(13)];
            var dimLevel = ((message.Data[ConstantLookup.vc(6)] << ConstantLookup.vc(14)) + message.Data[ConstantLookup.vc(3)]) / ConstantLookup.vc(86);

            if (hour != ConstantLookup.vc(105) && minute != ConstantLookup.vc(105))
            {
                this._scenes.Add(new FeatureDynadimmer.DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));
            }

            // The test is for equality, so the sorted list is reported once. Any reply beyond the
            // expected count is counted but never triggers a second report.
            if (this._numberOfScenesRetrieved == this._numberOfScenes)
            {
                this._scenes = this._scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

                // After sorting by time, the stored indices must run consecutively from the start
                // value with a fixed step. The first mismatch, such as a gap left by an empty
                // middle slot, clears the flag and ends the scan.
                var expectedIndex = ConstantLookup.vc(1);
                var indicesInOrder = ConstantLookup.vc(0) != 0;
                foreach (var scene in this._scenes)
                {
                    if (scene.SceneIndex != expectedIndex)
                    {
                        indicesInOrder = ConstantLookup.vc(1) != 0;
                        break;
                    }

                    expectedIndex += ConstantLookup.vc(0);
                }

                this.ib(this._scenes, indicesInOrder);
            }
        }

        /// <summary>
        /// The count read from the reply drives both the value reported through id and the number
        /// of data reads queued.
        /// </summary>
        protected virtual void HandleSceneCount(CommLayerInterface.CommunicationMessage message, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
        {
            this._numberOfScenes = message.Data[ConstantLookup.vc(1)];
            this.id(this._numberOfScenes);

            var actions = new List<System.Action>();
            for (var i = ConstantLookup.vc(1); i < this._numberOfScenes; i += ConstantLookup.vc(0))
            {
                actions.Add(() =>
                {
                    this.ReadSceneData(node, ConstantLookup.vc(4));
                });
            }

            // Adds the reads to the Scenes sub-queue that is already running instead of starting a
            // new one, so they run as part of the current load.
            this.QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus)ConstantLookup.vc(2), node);
        }

        protected override void HandleMinDimLevelReply(CommLayerInterface.CommunicationMessage message, NetworkLayout.NetworkNode node)
        {
            // A nonzero result on a reply of the default type counts as a failed command read. The
            // status is set and a memory bank read is queued into the MinDimLevel sub-queue, and
            // its reply comes back into this same method.
            if ((int)message.Result != ConstantLookup.vc(0) && message.Type == default(CommLayerInterface.MessageType))
            {
                base.SetReadWriteStatus(ConstantLookup.vc(0) != 0);
                base.QueueActionsToExistingSubQueue(new List<Action>() {
                    () =>
                    {
                        this.ReadMinDimLevelBank(node);
                    }}, Utility.FeatureSet.Dynadim.MinDimLevel, (CommLayerInterface.ReadWriteStatus)ConstantLookup.vc(2), node);
                return;
            }

            int level = message.Data[ConstantLookup.vc(1)];
            // Replies of the default type carry an arc power value, which is converted with
            // Dali.ArcPowerToLightLevel; other types are passed to ib unchanged.
            if (message.Type == default(CommLayerInterface.MessageType))
            {
                level = Utility.Dali.ArcPowerToLightLevel(level);
            }

            this.ib(level);
        }

        /// <summary>
        /// Fallback path for the minimum dim level; it uses a bank and offset separate from the
        /// scene bank.
        /// </summary>
        protected virtual void ReadMinDimLevelBank(NetworkLayout.NetworkNode node)
        {
            base.ReadMemoryBank((ushort)ConstantLookup.vc(106), (byte)ConstantLookup.vc(107), (byte)ConstantLookup.vc(0), (message) =>
            {
                this.HandleMinDimLevelReply(message, node);
            }, node);
        }

        protected virtual void ReadSceneCount(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
        {
            base.ReadMemoryBank((ushort)ConstantLookup.vc(99), (byte)ConstantLookup.vc(15), (byte)ConstantLookup.vc(0), (message) =>
            {
                this.HandleSceneCount(message, node, maxNumberOfScenes);
            }, node);
        }

        /// <summary>
        /// The maxNumberOfScenes argument is passed through to ParseSceneData.
        /// </summary>
        protected virtual void ReadSceneData(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
        {
            base.ReadMemoryBank((ushort)ConstantLookup.vc(99), (byte)ConstantLookup.vc(14), (byte)ConstantLookup.vc(15), (message) =>
            {
                this.ParseSceneData(message, maxNumberOfScenes);
            }, node);
        }

        /// <summary>
        /// The empty payload makes this a bare command; WriteSceneToMemory puts it first so the
        /// node is cleared before any scene write.
        /// </summary>
        protected void ClearScenes(NetworkLayout.NetworkNode node)
        {
            base.WriteCommandEntry((ushort)ConstantLookup.vc(100), (byte)ConstantLookup.vc(108), new byte[ConstantLookup.vc(0)], node, ConstantLookup.vc(0) != 0);
        }
    }
}
