/*
 * Handles the time-based dimming schedule of a network node through memory banks 92 to 94. Scenes
 * are kept in bank 92, the midnight line in bank 93, and the override and night-mode flags in bank
 * 94. Writes are queued as actions through the base class, and each one unlocks a bank, writes to
 * it and locks it again. Scene reads are also issued per slot, and the replies are gathered in the
 * `_scenes` list and the `_numberOfScenesRead` counter until every slot has answered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

namespace FeatureDynadimmer
{
    class DynadimmerFeature:NetworkFeatureBase
    {
        public override List<ushort> UsedMemoryBanks()
        {
            // These are the same three banks that the scene, midnight-line and flag reads and
            // writes below address.
            return new List<ushort>(3) { 92, 93, 94 };
        }
        public override void WriteScripts(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
        {
            var writeCommands = new List<Action>();
            // Scenes are sorted by time, so slot 0 holds the earliest scene of the day and the
            // padding below repeats the latest one.
            var orderedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
            var nrOfScenesWritten = 0;
            DynadimScriptScene lastScaledScene = null;
            foreach (DynadimScriptScene scene in orderedScenes)
            {
                if (scene.Hour < 0 || scene.Hour > 23)
                {
                    throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour", "0-23"));
                }
                // The check accepts 60, so the upper bound for minutes is one higher than a clock
                // minute allows.
                if (scene.Minute < 0 || scene.Minute > 60)
                {
                    throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute", "0-60"));
                }
                if (scene.DimLevel < 0 || scene.DimLevel > 100)
                {
                    throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "DimLevel", "0 - 100"));
                }
                var sceneToWrite = new DynadimScriptScene(0, scene.DimLevel, (byte)scene.Hour, (byte)scene.Minute);
                // The counter is copied into a local so that each queued lambda keeps its own slot
                // number instead of reading the counter after the loop.
                var index = nrOfScenesWritten;
                // The percentage is scaled to a byte. For example, 100 becomes 255 and 0 stays 0.
                // HandleSceneRead divides by 2.55 to undo this.
                sceneToWrite.DimLevel = (int)Math.Round(scene.DimLevel * 2.55);
                lastScaledScene = sceneToWrite;
                writeCommands.Add(() => WriteScript(sceneToWrite, index, node, maxNumberOfScenes));
                nrOfScenesWritten += 1;
            }

            // fill the remaining slots with the last scene
            for (int i = nrOfScenesWritten; i < maxNumberOfScenes; i++)
            {
                // The fallback on the right only matters when no scene was written. If the list is
                // empty and free slots remain, Last() throws InvalidOperationException.
                var sceneToWrite = lastScaledScene ?? orderedScenes.Last();
                // The for-loop variable is shared by all iterations, so without this copy every
                // padding write would use the final value of i.
                var sceneIdex = i;
                writeCommands.Add(() => WriteScript(sceneToWrite, sceneIdex, node, maxNumberOfScenes));

            }
            base.QueueActions(writeCommands, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.Write, node);
        }
        public override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
        {
            // Each slot is three bytes: hour, minute, then the scaled dim level. ReadScenes reads
            // the same layout back.
            byte[] data = { (byte)scene.Hour, (byte)scene.Minute, (byte)scene.DimLevel};

            // Bank 92 is unlocked only before slot 0 and locked only after the last slot. Slots
            // therefore have to be written in ascending order and all the way to maxNumberOfScenes
            // - 1.
            if (sceneNumber == 0)
                base.UnlockMemoryBank(92, node);

            WriteMemoryBank(92, _sceneAddr[sceneNumber], data, node);

            if (sceneNumber == maxNumberOfScenes - 1)
                LockMemoryBank(92, node);

        }
        internal void ClearOverride(NetworkNode node)
        {
            // Any previously stored override value is dropped before the read queues a fresh one.
            FeatureData[FeatureSet.DynadimLed.Override].Clear();
            base.QueueAction(() => ReadOverrideState(node),
                FeatureSet.DynadimLed.Override, ReadWriteStatus.Read,node);
        }

        internal void SetOverride(bool enabled, NetworkNode node)
        {
            FeatureData[FeatureSet.DynadimLed.Override].Clear();
            base.QueueAction(() => WriteOverrideState(enabled, node),
                FeatureSet.DynadimLed.Override, ReadWriteStatus.Write, node);
        }

        private void ReadOverrideState(NetworkNode node)
        {
            base.ReadMemoryBank(94, 22, 1, HandleOverrideStateRead, node);
        }

        private void WriteOverrideState(bool enabled, NetworkNode node)
        {
            // The byte is inverted: 0 means enabled and 1 means disabled. HandleOverrideStateRead
            // reads it back with the same mapping.
            byte[] data = { (byte)(enabled ? 0 : 1) };
            UnlockMemoryBank(94, node);

            WriteMemoryBank(94, 22, data, node);

            LockMemoryBank(94, node);
        }

        private void HandleOverrideStateRead(CommunicationMessage message)
        {
            StoreOverrideState(message.Data[0] == 0);
        }

        private void StoreOverrideState(bool enabled)
        {
            // Each read adds a row, so ClearOverride and SetOverride clear the table first to keep
            // a single value.
            FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(enabled);
        }

        protected override void HandleSceneCountRead(CommunicationMessage message, NetworkNode node)
        {
            StoreResult((int)message.Data[0]);
        }

        protected override void ReadSceneCount(NetworkNode node)
        {
            ReadCommand(95, message => HandleSceneCountRead(message, node), node);
        }

        protected override void ReadMidnightLine(NetworkNode node)
        {
            ReadMemoryBank(93, 25, 2, HandleMidnightLineRead, node);
        }

        protected override void HandleMidnightLineRead(CommunicationMessage message)
        {
            var data = new byte[2];
            // The device sends the hour byte first. The bytes are swapped so that
            // BitConverter.ToInt16 gives hour * 256 + minute on a little-endian host. For example,
            // 23:30 arrives as [23, 30] and becomes 5918.
            data[0] = message.Data[1];
            data[1] = message.Data[0];
            StoreMidnightLine(BitConverter.ToInt16(data, 0));
        }

        protected override void ReadOverrideFlag(NetworkNode node)
        {
            ReadMemoryBank(94, 47, 1, HandleOverrideFlagRead, node);
        }

        protected override void HandleOverrideFlagRead(CommunicationMessage message)
        {
            // The stored value is true when the byte is 1, which is what WriteNightMode writes for
            // time-based mode.
            StoreResult(message.Data[0] == 1);
        }

        protected override void ReadScenes(NetworkNode node, int maxNumberOfScenes)
        {
            _numberOfScenesRead = 0;
            _scenes = new List<DynadimScriptScene>();
            int scenetoRead = 0;
            // Every slot, including the padded ones, is read. Each reply is matched to a slot only
            // by the running count in HandleSceneRead.
            while (scenetoRead < maxNumberOfScenes)
            {
                const ushort bank = 92;
                var addr = _sceneAddr[scenetoRead];
                const int length = 3;

                ReadMemoryBank(bank, addr, length, message => HandleSceneRead(message, maxNumberOfScenes), node);

                scenetoRead = scenetoRead + 1;
            }
        }

        protected override void HandleSceneRead(CommunicationMessage message, int maxNumberOfScenes)
        {
            // This reverses the write scaling, so 255 gives 100 and 128 gives 50.
            var dimLevel = (int)Math.Round(message.Data[2] / 2.55);

            var scene = new DynadimScriptScene(0, dimLevel, message.Data[0], message.Data[1]);
            if (_numberOfScenesRead == 0)
            {
                _scenes.Add(new DynadimScriptScene(0, dimLevel, message.Data[0], message.Data[1]));
            }
            else if (!_scenes[_scenes.Count - 1].Equals(scene))
            {
                _scenes.Add(scene);
            }
            _numberOfScenesRead += 1;
            // The result is stored only once replies for all slots have arrived. If fewer replies
            // arrive, nothing is stored.
            if (_numberOfScenesRead == maxNumberOfScenes)
            {
                StoreResult(_scenes, true);
            }
        }

        protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
        {
            // The midnight line is packed as hour * 256 + minute. For example, 5918 splits into
            // hour 23 and minute 30.
            var hour = (byte)((midnightLine >> 8) & 0xFF);
            var min = (byte)(midnightLine & 0xFF);
            var command = new byte[2];
            command[0] = hour;
            command[1] = min;
            UnlockMemoryBank(93, node);
            WriteMemoryBank(93, 25, command, node);
            LockMemoryBank(93, node);
        }

        protected override void WriteNightMode(bool timeBased, NetworkNode node)
        {
            var command = new byte[1];
            command[0] = (byte)(timeBased ? 0x01 : 0x00);
            UnlockMemoryBank(94, node);
            WriteMemoryBank(94, 47, command, node);
            LockMemoryBank(94, node);
        }
    }
}
