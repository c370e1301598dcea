/*
 * Maps dynadim settings onto fixed offsets of device memory bank 0x5f: an enabled byte at 0x3, the
 * scene count at 0x8, a two-byte midnight line at 0xb, a mode byte at 0xe and 11-byte scene
 * records starting at 0x11, with the minimum dim level read from bank 0x6a. Writes are wrapped in
 * unlock and lock calls on bank 0x5f. Reading scenes is a chain: RetrieveScenes resets the list
 * and count, the count reply queues the record read, and HandleSceneEntry parses as many records
 * as that count gives. Mode changes first re-read the mode byte into two buffer fields, then write
 * the byte back with one setting replaced.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;

namespace FeatureDynadimmer
{
    internal class DynadimmerFeature2 : DynadimOverrideController
    {
        internal DynadimmerFeature2(ICommunicationManager commManager) : base(commManager)
        {
        }
        /// <summary>
        /// Number of scene records the device reported at offset 0x8; ReadSceneEntry sizes its read
        /// from it and HandleSceneEntry loops over it, so it must be set before either runs.
        /// </summary>
        protected int SceneCount
        {
            get { return ks; }
            set { ks = value; }
        }

        #region DeviceLayer
        public override void DeviceLayer_Stream(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
        {
            QueueAction(() => WriteStream(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Attempt3, node);
        }

        public override void ApplyTimeBasedMode(bool timeBased, NetworkNode node)
        {
            // The first queued action re-reads the mode byte into the two buffer fields. The
            // second reads _overrideModeBuffer when it runs, not when it is queued, so the
            // override bit is written back with the buffered value while only the time-based bit
            // changes.
            FeatureData[FeatureSet.Dynadim.TimeBased].Clear();
            var actions = new List<Action>();
            actions.Add(() => WriteStreamTimeBased(node));
            actions.Add(() => WriteStreamOverrideMode(node, timeBased, _overrideModeBuffer));
            QueueActions(actions, FeatureSet.Dynadim.TimeBased, ReadWriteStatus.Attempt3, node);
        }

        public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
        {
            var data = new byte[11];
            // Each scene takes an 11-byte record after offset 0x11, so scene 2 starts at 0x11 + 22
            // = 0x27.
            var startingBank = (byte)(0x11 + (sceneNumber * 11));
            data[0] = (byte)(scene.Hour & 0xff);
            data[1] = (byte)(scene.Minute & 0xff);
            data[2] = (byte)(scene.DimLevel & 0xff);
            // Fade is stored low byte first, so a fade of 0x0123 gives data[3] = 0x23 and data[4]
            // = 0x01; bytes 5 to 10 of the record are written as zero.
            data[3] = (byte)(scene.Fade & 0xff);
            data[4] = (byte)((scene.Fade >> 8) & 0xff);
            WriteMemoryBank(0x5f, startingBank, data, node);
        }

        internal override void SetOverrideEnabled(bool overrideEnabled, NetworkNode node)
        {
            FeatureData[FeatureSet.Dynadim.Override].Clear();
            var actions = new List<Action>();
            actions.Add(() => WriteStreamTimeBased(node));
            // Mirror of ApplyTimeBasedMode: the buffered time-based bit is kept and only the
            // override bit takes the new value.
            actions.Add(() => WriteStreamOverrideMode(node, _timeBasedBuffer, overrideEnabled));
            QueueActions(actions, FeatureSet.Dynadim.Override, ReadWriteStatus.Attempt3, node);
        }

        protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
        {
            UnlockMemoryBank(0x5f, node);
            WriteMemoryBank(0x5f, 0x3, new byte[] { Conversion.ToByte(enabled) }, node);
            LockMemoryBank(0x5f, node);
        }

        protected override void ReadEnabledState(NetworkNode node)
        {
            ReadMemoryBank(0x5f, 0x3, 0x1, HandleEnabledReply, node);
        }

        protected override void ReadMinDimLevel(NetworkNode node)
        {
            ReadMemoryBank(0x6a, 0x3, 0x1, (message) =>
            {
                HandleDimLevelReply(message, node);
            }, node);
        }

        protected override void RetrieveScenes(NetworkNode node, int maxNumberOfScenes)
        {
            // Both the list and the count are reset before the read chain starts, so parsed
            // records are added to an empty list.
            _scenes = new List<DynadimScriptScene>();
            SceneCount = 0;
            ReadSceneCount(node, maxNumberOfScenes);
        }

        protected override void DeviceLayer_WriteMidnightLine(int midnightLine, NetworkNode node)
        {
            UnlockMemoryBank(0x5f, node);
            // The midnight line is cast to Int16 and written as two bytes, high byte first, which
            // matches the two-byte read in ReadMidnightLine.
            WriteMemoryBank(0x5f, 0xb, WriteStreamTimeBased((Int16)midnightLine), node);
            LockMemoryBank(0x5f, node);
        }

        protected override void ReadSceneEntry(NetworkNode node, int maxNumberOfScenes)
        {
            // Reads all records in one request: 11 bytes per scene, so 11 scenes means 121 bytes
            // from 0x11.
            ReadMemoryBank(0x5f, 0x11, (byte)(11 * SceneCount), (message) => {
                HandleSceneEntry(message, maxNumberOfScenes);
            }, node);
        }

        protected override void ReadOverrideMemoryBank(NetworkNode node)
        {
            ReadMemoryBank(0x5f, 0xe, 0x1, OnMemoryBankRead, node);
        }

        protected override void ReadEnabledFlag(NetworkNode node)
        {
            ReadMemoryBank(0x5f, 0xe, 0x1, HandleEnabledFlagReply, node);
        }

        protected override void HandleEnabledReply(CommunicationMessage message)
        {
            AddEnabledRow(Convert.ToBoolean(message.Data[0]));
        }

        protected override void ReadMidnightLine(NetworkNode node)
        {
            ReadMemoryBank(0x5f, 0xb, 0x2, HandleMidnightLine, node);
        }

        protected override void ReadSceneCount(NetworkNode node, int maxNumberOfScenes)
        {
            ReadMemoryBank(0x5f, 0x8, 0x1, (message) => {
                ParseScenesMessage(message, maxNumberOfScenes);
            }, node);
        }

        protected override void HandleEnabledFlagReply(CommunicationMessage message)
        {
            // Only bit 0 of the byte at 0xe is used here, the same bit WriteStreamOverrideMode
            // sets for time reference.
            hs(Convert.ToBoolean(message.Data[0] & 0x1));
        }

        protected override void OnMemoryBankRead(CommunicationMessage message)
        {
            // Bit 1 of the mode byte set means override is off, so the reported state is true when
            // the bit is clear.
            AddOverrideRow(Convert.ToBoolean((message.Data[0] & 0x2) == 0x0));
        }

        protected override void HandleSceneEntry(CommunicationMessage message, int maxNumberOfScenes)
        {
            // When the reported count exceeds the limit no record is parsed, and the list stays
            // empty from RetrieveScenes.
            var withinLimit = (SceneCount > maxNumberOfScenes) == false;
            if (withinLimit)
            {
                var offset = 0;
                for (var sceneIndex = 0; sceneIndex < SceneCount; sceneIndex++)
                {
                    int hour = message.Data[offset];
                    int minute = message.Data[1 + offset];
                    int dimLevel = message.Data[2 + offset];
                    int fade = (message.Data[4 + offset] << 8) + message.Data[3 + offset];
                    // A record is skipped if either hour or minute is 101, the padding value
                    // WriteStream uses for empty slots; sceneIndex still counts the skipped slot.
                    if (hour != 101 && minute != 101)
                        _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));
                    offset += 11;
                }
            }
            hs(_scenes, withinLimit);
        }
        #endregion

        #region BusinessLayer
        protected void ParseScenesMessage(CommunicationMessage message, int maxNumberOfScenes)
        {
            // The first data byte of the reply at 0x8 becomes the count that ReadSceneEntry will
            // use to size its read.
            SceneCount = message.Data[0];
            hu(SceneCount);
            var actions = new List<Action>();
            actions.Add(() => ReadSceneEntry(message.Node, maxNumberOfScenes));
            // The record read joins the existing Scenes sub-queue, so it runs after this count
            // reply has been handled.
            QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Attempt2, message.Node);
        }
        private void WriteStreamTimeBased(NetworkNode node)
        {
            ReadMemoryBank(0x5f, 0xe, 0x1, WriteStreamTimeBased, node);
        }
        private void WriteStreamTimeBased(CommunicationMessage message)
        {
            var address = message.Addr;
            // Replies from any address other than the mode byte are ignored, leaving the buffers
            // unchanged.
            if (address != 0xe)
                return;

            _timeBasedBuffer = (message.Data[0] & 0x1) == 0x1;
            _overrideModeBuffer = (message.Data[0] & 0x2) == 0x0;
        }
        private void WriteStreamTimeBased(int scenesCount, NetworkNode node)
        {
            var data = new byte[1] { (byte)scenesCount };
            WriteMemoryBank(0x5f, 0x8, data, node);
        }
        private void WriteStreamOverrideMode(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
        {
            // Bit 0 holds time reference and bit 1 is set when override is off: time reference on
            // with override off gives 0x1 + 0x2 = 0x3.
            var data = timeReference == false ? 0x0 : 0x1;
            data += overrideEnabled == false ? 0x2 : 0x0;
            UnlockMemoryBank(0x5f, node);
            WriteMemoryBank(0x5f, 0xe, new byte[1] { (byte)data }, node);
            LockMemoryBank(0x5f, node);
        }
        private static byte[] WriteStreamTimeBased(Int16 value)
        {
            var data = new byte[2];
            // High byte first: 0x0102 becomes { 0x01, 0x02 }.
            data[0] = (byte)(value >> 8);
            data[1] = (byte)value;
            return data;
        }
        private void WriteStream(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
        {
            int i;
            // Every scene is checked before the bank is unlocked, so ValidateScene runs ahead of
            // any write.
            foreach (var scene in scenes)
                ValidateScene(scene);
            UnlockMemoryBank(0x5f, node);
            var scenesCount = scenes.Count;
            // The count byte holds the real number of scenes, taken before padding is added.
            WriteStreamTimeBased(scenesCount, node);
            // The list is padded to 11 entries with hour and minute 101, the value
            // HandleSceneEntry treats as an empty slot and skips. The padding goes into a copy of the caller's list.
            scenes = new List<DynadimScriptScene>(scenes);
            while (scenesCount < 11)
            {
                scenes.Add(new DynadimScriptScene(0x0, 0x0, 101, 101));
                scenesCount++;
            }
            FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
            // Padding entries have hour 101, which sorts after any smaller hour, so with 3 real
            // scenes they take slots 3 to 10.
            var sorted = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
            for (i = 0; i < sorted.Count; i++)
            {
                var sceneNumber = i;
                {
                    // Each sorted entry goes out with its position as scene number, which sets its
                    // record offset.
                    hu(sorted[sceneNumber], sceneNumber, node, maxNumberOfScenes);
                }
            }
            LockMemoryBank(0x5f, node);
        }
        #endregion
    }
}
