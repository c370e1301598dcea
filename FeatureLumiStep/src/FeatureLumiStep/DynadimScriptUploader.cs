/*
 * Reads and writes a node's time-based dimming scenes through memory-bank reads and command-entry
 * writes made by the base class. A read starts at StartSceneUpload, which resets the shared
 * counters, flag and list and then reads a header whose first data byte gives the scene count.
 * That callback queues three status reads and one entry read per scene, and each entry reply
 * advances SceneIndex until it equals SceneCount, when the collected scenes and EnabledFlag are
 * passed to br. A write checks every scene that br builds before queuing anything, then queues
 * three configuration commands followed by one command per scene in time order. SceneIndex,
 * SceneCount, EnabledFlag and SceneList are shared by these callbacks, so each new read has to go
 * through StartSceneUpload first.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using FeatureGenerics;
using CommLayer;
using CommLayerInterface;
using Utility;
using FeatureDynadimmer;
using System.Linq;
using DeviceLayerInterface;

namespace FeatureLumiStep
{
    internal class DynadimScriptUploader : f
    {
        internal DynadimScriptUploader(ICommunicationManager commManager)
            : base(commManager)
        {
            this.SceneList = new List<DynadimScriptScene>();
        }

        /// <summary>
        /// Scenes decoded from entry replies during a read; cleared in StartSceneUpload before each
        /// header read.
        /// </summary>
        protected List<DynadimScriptScene> SceneList { get; set; }
        /// <summary>
        /// Set from the header reply; the read finishes when SceneIndex equals it.
        /// </summary>
        protected int SceneCount { get; set; }
        protected int SceneIndex { get; set; }
        /// <summary>
        /// Starts a read as ev(0) != 0 and is only ANDed by the status callbacks here, so one
        /// failing check keeps it false until the next StartSceneUpload.
        /// </summary>
        protected bool EnabledFlag { get; set; }


        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>(new ushort[] { (ushort)ParameterMap.ev(8) });
        }

        /// <summary>
        /// The reply from bank ev(9) goes to ReadScenesMessageReceived, which derives a flag from
        /// its first byte.
        /// </summary>
        protected override void ReadEnabledStatus(NetworkNode node)
        {
            base.ReadMemoryBank((ushort)ParameterMap.ev(9), (byte)ParameterMap.ev(10), (byte)ParameterMap.ev(0), ReadScenesMessageReceived, node);
        }

        protected override void StartSceneUpload(NetworkNode node)
        {
            SceneIndex = ParameterMap.ev(1);
            SceneCount = ParameterMap.ev(1);
            EnabledFlag = ParameterMap.ev(0) != 0;
            SceneList.Clear();

            ReadScenesHeader(node);
        }

        protected override void WriteScenes(int dimPeriod, int dimLevel, NetworkNode node)
        {

            // Every scene is checked before any command is queued, so one out-of-range fade,
            // level, hour or minute throws ArgumentException and nothing is sent to the node.
            List<DynadimScriptScene> scenes = br(dimPeriod, dimLevel);

            // Build list of queues of requests
            List<Action> commandList = new List<Action>();

            foreach (DynadimScriptScene scene in scenes)
            {
                
                if (scene.Fade != 0)
                {
                    throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ae.es(22341), ae.es(22448)));
                }
                if (scene.DimLevel > ParameterMap.ev(5) || scene.DimLevel < ParameterMap.ev(1))
                {
                    throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ae.es(22442), ae.es(22438)));
                }
                if (scene.Hour != ParameterMap.ev(11) && scene.Hour != 0 && scene.Hour != ParameterMap.ev(4))
                {
                    throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ae.es(22424), ae.es(22423)));
                }
                if (scene.Minute != 0)
                {
                    throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ae.es(22407), ae.es(22448)));
                }
            }

            // These configuration commands come before the scene entries because they are added to
            // the list first.
            commandList.Add(() => EnableOverrideAato(ParameterMap.ev(1) != 0, node));
            commandList.Add(() => EnableMidnightFilter(ParameterMap.ev(1) != 0, node));
            commandList.Add(() => SetMidnightLine(ParameterMap.ev(1), node));

            // Sorting by hour and then minute makes the number passed to SetScene follow time
            // order rather than the order br produced.
            scenes = scenes.OrderBy(s => s.Hour).ThenBy(s => s.Minute).ToList();

            for (int i = ParameterMap.ev(1); i < scenes.Count; i += ParameterMap.ev(0))
            {
                // The copy is needed because the lambdas run later; capturing i directly would
                // give each of them the value left after the loop, scenes.Count, which is out of
                // range for scenes.
                int j = i;
                commandList.Add(() => SetScene(scenes[j], j, node));
            }

            this.QueueActions(commandList, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ParameterMap.ev(3), node);
        }

        protected override void WriteEnabledState(bool enabled, NetworkNode node)
        {
            byte[] writeData = null;
            // The enabled state chooses between two constant bytes; the payload carries that byte
            // next to a fixed command byte at ev(0).
            byte stepFunctionByte = (byte)(enabled ? ParameterMap.ev(0) : ParameterMap.ev(1));
            byte[] commandPayload = new byte[ParameterMap.ev(2)];
            commandPayload[ParameterMap.ev(1)] = stepFunctionByte;
            commandPayload[ParameterMap.ev(0)] = (byte)ParameterMap.ev(12);
            writeData = commandPayload;

            base.WriteCommandEntry((ushort)ParameterMap.ev(13), (byte)ParameterMap.ev(0), writeData, node, ParameterMap.ev(0) != 0);
        }

        protected void UpdateEnabledFlag(CommunicationMessage message)
        {
            // The byte at ev(1) is shifted left by ev(14) and ORed with the byte at ev(0), and the
            // result must equal ev(1) for the flag to stay set.
            EnabledFlag &= (message.Data[ParameterMap.ev(1)] << ParameterMap.ev(14) | message.Data[ParameterMap.ev(0)]) == ParameterMap.ev(1);
        }

        protected void DimLevelwriteStatus(CommunicationMessage message)
        {
            var dimLevelwriteStatus = Convert.ToBoolean(message.Data[ParameterMap.ev(1)]);
            EnabledFlag &= (dimLevelwriteStatus ? 1 : 0) == ParameterMap.ev(1);
        }

        protected void ApplyEnabledCompare(CommunicationMessage message)
        {
            var dynadimstate = (Convert.ToBoolean(message.Data[ParameterMap.ev(1)]) ? 1 : 0) == ParameterMap.ev(1);
            EnabledFlag &= (dynadimstate ? 1 : 0) == ParameterMap.ev(1);
        }

        /// <summary>
        /// Packs one scene into an ev(15)-byte entry: fade and the level multiplied by ev(5) are
        /// each split into a high byte (shifted right by ev(14)) and a low byte, masked with
        /// ev(16); minute, hour and scene number are each masked to one byte.
        /// </summary>
        private void SetScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
        {
            byte[] data = new byte[ParameterMap.ev(15)];
            data[ParameterMap.ev(1)] = (byte)(scene.Fade >> ParameterMap.ev(14) & ParameterMap.ev(16));
            data[ParameterMap.ev(0)] = (byte)(scene.Fade & ParameterMap.ev(16));
            data[ParameterMap.ev(2)] = (byte)(scene.DimLevel * ParameterMap.ev(5) >> ParameterMap.ev(14) & ParameterMap.ev(16));
            data[ParameterMap.ev(7)] = (byte)(scene.DimLevel * ParameterMap.ev(5) & ParameterMap.ev(16));
            data[ParameterMap.ev(3)] = (byte)(scene.Minute & ParameterMap.ev(16));
            data[ParameterMap.ev(17)] = (byte)(scene.Hour & ParameterMap.ev(16));
            data[ParameterMap.ev(4)] = (byte)(sceneNumber & ParameterMap.ev(16));

            base.WriteCommandEntry((ushort)ParameterMap.ev(13), (byte)ParameterMap.ev(18), data, node, ParameterMap.ev(0) != 0);
        }

        private void SetMidnightLine(int midnightLine, NetworkNode node)
        {
            // The high byte comes from shifting by ev(14) and masking; the low byte comes from a
            // plain truncating cast.
            byte midnightLineMsb = (byte)(midnightLine >> ParameterMap.ev(14) & ParameterMap.ev(16));
            byte midnightLineLsb = (byte)midnightLine;
            

            byte[] ML = new byte[ParameterMap.ev(2)];
            ML[ParameterMap.ev(1)] = midnightLineMsb;
            ML[ParameterMap.ev(0)] = midnightLineLsb;

            base.WriteCommandEntry((ushort)ParameterMap.ev(13), (byte)ParameterMap.ev(19), ML, node, ParameterMap.ev(0) != 0);
        }

        /// <summary>
        /// The filter array starts zeroed, so when timeBased is false the command carries only zero
        /// bytes.
        /// </summary>
        private void EnableMidnightFilter(bool timeBased, NetworkNode node)
        {
            byte[] filter = new byte[ParameterMap.ev(0)];
            if (timeBased)
            {
                filter[ParameterMap.ev(1)] = (byte)ParameterMap.ev(0);
            }
            base.WriteCommandEntry((ushort)ParameterMap.ev(13), (byte)ParameterMap.ev(20), filter, node, ParameterMap.ev(0) != 0);
        }

        private void EnableOverrideAato(bool overrideEnabled, NetworkNode node)
        {
            byte[] enabled = new byte[ParameterMap.ev(0)];
            enabled[ParameterMap.ev(1)] = (byte)(overrideEnabled ? ParameterMap.ev(1) : ParameterMap.ev(0));
            base.WriteCommandEntry((ushort)ParameterMap.ev(13), (byte)ParameterMap.ev(21), enabled, node, ParameterMap.ev(0) != 0);
        }

        /// <summary>
        /// Reads one status byte from the scene bank; ApplyEnabledCompare uses the reply to narrow
        /// EnabledFlag.
        /// </summary>
        private void ReadScenesCounter(NetworkNode node)
        {
            base.ReadMemoryBank((ushort)ParameterMap.ev(8), (byte)ParameterMap.ev(22), (byte)ParameterMap.ev(0), ApplyEnabledCompare, node);
        }

        private void ReadScenesDimLevelflag(NetworkNode node)
        {
            // DimLevelwriteStatus keeps EnabledFlag only if the returned byte, read as a boolean,
            // matches ev(1).
            base.ReadMemoryBank((ushort)ParameterMap.ev(8), (byte)ParameterMap.ev(23), (byte)ParameterMap.ev(0), DimLevelwriteStatus, node);                     
        }

        private void ReadDynadimState(NetworkNode node)
        {
            base.ReadMemoryBank((ushort)ParameterMap.ev(8), (byte)ParameterMap.ev(3), (byte)ParameterMap.ev(2), UpdateEnabledFlag, node);
        }

        private void ReadScenesMessageReceived(CommunicationMessage message)
        {
            // The first reply byte is masked with ev(24) and compared against ev(1); the resulting
            // boolean is passed to br.
            bool NotDynadim = (message.Data[ParameterMap.ev(1)] & ParameterMap.ev(24)) > ParameterMap.ev(1);

            br(NotDynadim);
        }

        private void ScenesCounterMessageReceived(CommunicationMessage message, NetworkNode node)
        {
            // SceneCount is stored before the check, so it changes even when the read stops here.
            SceneCount = (int)message.Data[ParameterMap.ev(1)];

            // Unless this byte equals ev(2), no further reads are queued and
            // ReadSceneMessageReceived never reaches its br call for this read.
            if (message.Data[ParameterMap.ev(1)] != ParameterMap.ev(2))
            {
                return;
            }

            List<Action> commandList = new List<Action>();
            commandList.Add(() => ReadScenesCounter(node));
            commandList.Add(() => ReadScenesDimLevelflag(node));
            commandList.Add(() => ReadDynadimState(node));

            // Queues one entry read per counted scene; ReadSceneMessageReceived handles each reply
            // and counts it in SceneIndex.
            for (int i = ParameterMap.ev(1); i < SceneCount; i += ParameterMap.ev(0))
            {
                commandList.Add(() => ReadSceneEntry(node));
            }

            // Appends to the sub-queue already present for FeatureSet.LumiStep.Scenes rather than
            // starting a new one.
            base.QueueActionsToExistingSubQueue(commandList, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ParameterMap.ev(2), node);
        }

        private void ReadSceneMessageReceived(CommunicationMessage message)
        {
            // The reply is counted before it is decoded, so a skipped entry still moves SceneIndex
            // toward SceneCount.
            SceneIndex = SceneIndex + ParameterMap.ev(0);

            byte dimmerLevel = message.Data[ParameterMap.ev(1)];
            byte fading = message.Data[ParameterMap.ev(0)];
            byte increaseMinute = message.Data[ParameterMap.ev(2)];
            // Minute is a two-byte value, with the byte at ev(7) shifted by ev(14), divided by
            // ev(5) with integer truncation; hours is built from two bytes the same way but is not
            // divided.
            int minute = ((message.Data[ParameterMap.ev(7)] << ParameterMap.ev(14)) + message.Data[ParameterMap.ev(3)]) / ParameterMap.ev(5);
            int hours = (message.Data[ParameterMap.ev(17)] << ParameterMap.ev(14)) + message.Data[ParameterMap.ev(4)];

            // An entry whose fade or increase byte equals ev(25) is left out of SceneList but
            // still counts toward completion.
            if (fading != ParameterMap.ev(25) && increaseMinute != ParameterMap.ev(25))
            {
                SceneList.Add(new DynadimScriptScene(hours, minute, fading, increaseMinute, dimmerLevel));
            }

            // Last scene received
            if (SceneIndex == SceneCount)
            {
                // Runs once SceneIndex reaches SceneCount; the status reads were queued ahead of
                // the entry reads.
                br(SceneList, EnabledFlag);
            }
        }

        private void ReadSceneEntry(NetworkNode node)
        {
            base.ReadMemoryBank((ushort)ParameterMap.ev(8), (byte)ParameterMap.ev(14), (byte)ParameterMap.ev(15), ReadSceneMessageReceived, node);
        }

        private void ReadScenesHeader(NetworkNode node)
        {
            // The lambda closes over node because the counter callback needs it to queue the
            // follow-up reads.
            base.ReadMemoryBank((ushort)ParameterMap.ev(8), (byte)ParameterMap.ev(15), (byte)ParameterMap.ev(0), message => ScenesCounterMessageReceived(message, node), node);
        }

    }
}
