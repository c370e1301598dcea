using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

namespace FeatureDynadimmer
{
    /// <summary>
    /// This feature works with Dynadimmer devices.
    /// </summary>
    internal class DynadimFeature : DaliDoubleQueueFeature
    {
        /// <summary>
        /// Constructor that takes a ICommunicationManager
        /// </summary>
        /// <param name="commManager">ICommunicationManager</param>
        public DynadimFeature(ICommunicationManager commManager)
            : base(commManager)
        {
            // The tables are built here so that later reads and writes can index FeatureData by
            // these keys without a missing-key failure.
            GenerateDataTables();
        }

        private void GenerateDataTables()
        {
            var enabledDataTable = new DataTable(FeatureSet.Dynadim.Enabled);
            enabledDataTable.Columns.Add(TextLookup.uz(33820), typeof(bool));
            FeatureData.Add(FeatureSet.Dynadim.Enabled, enabledDataTable);
            var midnightLineDataTable = new DataTable(FeatureSet.Dynadim.MidnightLine);
            midnightLineDataTable.Columns.Add(TextLookup.uz(33829), typeof(int));
            FeatureData.Add(FeatureSet.Dynadim.MidnightLine, midnightLineDataTable);
        }

        #region Implemented methods

        /// <summary>
        /// returns a list of ushort representing which memory banks are used (memory readings will not return with error).
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>
                       {
                           (ushort)ConstantSource.vc(99),
                       };
        }

        /// <summary>
        /// writes the value of the scripting scenes. The feature clears all of the rows in the
        /// scripts feature's DataTable and then refills it based on the value of the scenes parameter,
        /// sorted by hour and minute. The remaining scenes are filled with default values.
        /// </summary>
        /// <param name="scenes">List of scenes to write to the feature.</param>
        /// <param name="node">Network Node to write to</param>
        /// <param name="maxNumberOfScenes">the max number of scenes the device will accept before it wraps around its memory banks</param>
        public override void __n5af0acca57065538ce20fc86(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
        {
            // Reset feature data table
            FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
            // Nothing is sent while this list is built. It is handed to the queue as a whole at
            // the end, so the clear always runs before any scene entry.
            var actionList = new List<Action>();

            // Add clear scene command
            actionList.Add(() => ClearScenes(node));

            // Sort scenes by Hour then Minute for addressing purposes
            List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

            // The address counter is one shared variable. Each lambda below captures a
            // per-iteration copy so every queued write keeps its own slot.
            var address = ConstantSource.vc(1);
            foreach (DynadimScriptScene scene in sortedScenes)
            {
                // A scene that is out of range throws before anything is queued, but the scenes
                // table has already been cleared above.
                ValidateScene(scene);
                DynadimScriptScene sceneToWrite = scene;
                // This snapshot is required. Capturing address directly would make every queued
                // write use its final value.
                int index = address;
                actionList.Add(() => id(sceneToWrite, index, node, maxNumberOfScenes));
                address += ConstantSource.vc(0);
            }

            // Fill the remaining scenes with default values
            for (; address < ConstantSource.vc(4); address += ConstantSource.vc(0))
            {
                int index = address;
                actionList.Add(() => id(new DynadimScriptScene(ConstantSource.vc(1), ConstantSource.vc(86), ConstantSource.vc(105), ConstantSource.vc(105)), index, node, maxNumberOfScenes));
            }

            QueueActions(actionList, FeatureSet.Dynadim.Scenes, (ReadWriteStatus)ConstantSource.vc(3), node);
        }

        /// <summary>
        /// writes all of the scene values to the node.
        /// </summary>
        /// <param name="scene">DynadimScriptScene to write</param>
        /// <param name="sceneNumber">scene location</param>
        /// <param name="node">Network Node to write this value to.</param>
        /// <param name="maxNumberOfScenes">the max number of scenes the device will accept before it wraps around its memory banks</param>
        public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
        {
            var textDataWrite = new byte[ConstantSource.vc(15)];
            textDataWrite[ConstantSource.vc(1)] = (byte)(scene.Fade >> ConstantSource.vc(14) & ConstantSource.vc(90));
            textDataWrite[ConstantSource.vc(0)] = (byte)(scene.Fade & ConstantSource.vc(90));
            // The dim level is scaled before it is split. The high and low bytes both come from
            // the same scaled product, and ParseSceneResponse divides by the same factor to undo
            // it.
            textDataWrite[ConstantSource.vc(2)] = (byte)(scene.DimLevel * ConstantSource.vc(86) >> ConstantSource.vc(14) & ConstantSource.vc(90));
            textDataWrite[ConstantSource.vc(6)] = (byte)(scene.DimLevel * ConstantSource.vc(86) & ConstantSource.vc(90));
            textDataWrite[ConstantSource.vc(3)] = (byte)(scene.Minute & ConstantSource.vc(90));
            textDataWrite[ConstantSource.vc(4)] = (byte)(scene.Hour & ConstantSource.vc(90));
            textDataWrite[ConstantSource.vc(13)] = (byte)(sceneNumber & ConstantSource.vc(90));
            // Scene writes go through the command path rather than a memory-bank write; the scene
            // number travels inside the payload.
            WriteCommandEntry((ushort)ConstantSource.vc(100), (byte)ConstantSource.vc(101), textDataWrite, node, ConstantSource.vc(0) != 0);
        }

        /// <summary>
        /// clears the enabled data and queues a read of the enabled status.
        /// </summary>
        /// <param name="node">Network Node to read from.</param>
        internal void ResetEnabledState(NetworkNode node)
        {
            FeatureData[FeatureSet.Dynadim.Enabled].Clear();
            // The table is cleared first so a stale row cannot be read while the new read is
            // pending. The handler adds a fresh row.
            QueueAction(() => ReadEnabledStatus(node), FeatureSet.Dynadim.Enabled, (ReadWriteStatus)ConstantSource.vc(2), node);
        }

        /// <summary>
        /// writes if the dynadimmer is enabled or not
        /// </summary>
        /// <param name="enabled">boolean value if the dynadim should be enabled or not</param>
        /// <param name="node">Network Node to write to</param>
        internal void WriteEnabledState(bool enabled, NetworkNode node)
        {
            FeatureData[FeatureSet.Dynadim.Enabled].Rows.Clear();
            QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.Dynadim.Enabled, (ReadWriteStatus)ConstantSource.vc(3), node);
        }

        /// <summary>
        /// validates the fade, dim level, hour and minute of a scene.
        /// </summary>
        /// <param name="scene">DynadimScriptScene to validate</param>
        protected void ValidateScene(DynadimScriptScene scene)
        {
            // Validate fade
            if (scene.Fade > ConstantSource.vc(90) || scene.Fade < ConstantSource.vc(1))
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    TextLookup.uz(33812), TextLookup.uz(33803)));
            }

            // Validate dim level
            if (scene.DimLevel > ConstantSource.vc(86) || scene.DimLevel < ConstantSource.vc(1))
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    TextLookup.uz(33797), TextLookup.uz(34809)));
            }

            // Validate hour
            if (scene.Hour > ConstantSource.vc(35) || scene.Hour < ConstantSource.vc(1))
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    TextLookup.uz(34803), TextLookup.uz(34790)));
            }

            // Validate minute
            if (scene.Minute > ConstantSource.vc(78) || scene.Minute < ConstantSource.vc(1))
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    TextLookup.uz(34787), TextLookup.uz(34772)));
            }
        }

        /// <summary>
        /// adds a row with the enabled flag to the enabled DataTable.
        /// </summary>
        /// <param name="enabled">enabled flag</param>
        protected void AddEnabledRow(bool enabled)
        {
            DataRowCollection rows = FeatureData[FeatureSet.Dynadim.Enabled].Rows;
            // The array length has to match the column count of the enabled table, or Rows.Add
            // will reject it.
            var values = new object[ConstantSource.vc(0)];
            values[ConstantSource.vc(1)] = enabled;
            rows.Add(values);
        }

        /// <summary>
        /// requests the value of the dynadimmer portion of the device.
        /// </summary>
        /// <param name="node">Network Node to read from</param>
        protected virtual void ReadEnabledStatus(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantSource.vc(102), (byte)ConstantSource.vc(4), (byte)ConstantSource.vc(0), HandleEnabledResponse, node);
        }

        /// <summary>
        /// requests the value of the minimum level of the device by command.
        /// </summary>
        /// <param name="node">Network Node to read from</param>
        protected override void ReadStatusCommand(NetworkNode node)
        {
            ReadCommand(ConstantSource.vc(98), message => HandleMinDimLevelResponse(message, node), node);
        }

        /// <summary>
        /// requests the value of the midnight line of the device.
        /// </summary>
        /// <param name="node">Network Node to read from</param>
        protected override void ReadMidnightLine(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantSource.vc(99), (byte)ConstantSource.vc(3), (byte)ConstantSource.vc(2), HandleMidnightLineResponse, node);
        }

        /// <summary>
        /// requests the value of a boolean setting of the device.
        /// </summary>
        /// <param name="node">Network Node to read from</param>
        protected override void ReadBooleanSetting(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantSource.vc(99), (byte)ConstantSource.vc(26), (byte)ConstantSource.vc(0), __nbc07fdc0d074166add6118ab, node);
        }

        /// <summary>
        /// resets the retrieved scenes and starts querying the number of scenes.
        /// </summary>
        /// <param name="node">Network Node to read from</param>
        /// <param name="maxNumberOfScenes">the max number of scenes the device will accept before it wraps around its memory banks</param>
        protected override void RetrieveSceneCount(NetworkNode node, int maxNumberOfScenes)
        {
            // The collection and both counters are reset before the count is queried.
            // ParseSceneResponse compares the two counters to decide when the set is complete, so
            // leftovers from an earlier read would end it early or never.
            _scenes = new List<DynadimScriptScene>();
            _numberOfScenesRetrieved = ConstantSource.vc(1);
            _numberOfScenes = ConstantSource.vc(1);
            // Query number of scenes
            ReadSceneCount(node, maxNumberOfScenes);
        }

        /// <summary>
        /// writes the enabled flag of the Dynadimmer.
        /// </summary>
        /// <param name="enabled">Boolean value of if the Dynadimmer should be enabled or not</param>
        /// <param name="node">Network Node to write this value to.</param>
        protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
        {
            var textDataWrite = new byte[ConstantSource.vc(2)];
            textDataWrite[ConstantSource.vc(0)] = (byte)ConstantSource.vc(6);
            // The flag is encoded as one of two constant bytes rather than converted from the bool
            // directly.
            textDataWrite[ConstantSource.vc(1)] = (byte)(enabled ? ConstantSource.vc(0) : ConstantSource.vc(1));
            WriteCommandEntry((ushort)ConstantSource.vc(100), (byte)ConstantSource.vc(0), textDataWrite, node, ConstantSource.vc(0) != 0);
        }

        /// <summary>
        /// Write the midnight line.
        /// </summary>
        /// <param name="midnightLine">value to write for the midnight line.</param>
        /// <param name="node">Network Node to write this value to.</param>
        protected override void __n8b9794607bbcacfe485db95b(int midnightLine, NetworkNode node)
        {
            // The midnight line is split into high and low bytes. The cast on the next line keeps
            // only the low byte of the int.
            var b1 = (byte)(midnightLine >> ConstantSource.vc(14) & ConstantSource.vc(90));
            var b2 = (byte)midnightLine;
            var textData = new byte[ConstantSource.vc(2)];
            textData[ConstantSource.vc(1)] = b1;
            textData[ConstantSource.vc(0)] = b2;
            WriteCommandEntry((ushort)ConstantSource.vc(100), (byte)ConstantSource.vc(103), textData, node, ConstantSource.vc(0) != 0);
        }

        /// <summary>
        /// writes the isTimeBased bool
        /// </summary>
        /// <param name="timeBased">indicated if the script is timed or not</param>
        /// <param name="node">Network Node to write this value to.</param>
        protected override void __n54f6c2c8befae0d0c8ac7725(bool timeBased, NetworkNode node)
        {
            // When timeBased is false, the payload stays all default bytes and is still sent.
            var textDataWrite = new byte[ConstantSource.vc(0)];
            if (timeBased)
            {
                textDataWrite[ConstantSource.vc(1)] = (byte)ConstantSource.vc(0);
            }

            WriteCommandEntry((ushort)ConstantSource.vc(100), (byte)ConstantSource.vc(104), textDataWrite, node, ConstantSource.vc(0) != 0);
        }

        /// <summary>
        /// stores the enabled flag from the response
        /// </summary>
        /// <param name="message">Communication Message</param>
        protected virtual void HandleEnabledResponse(CommunicationMessage message)
        {
            // Only the masked bits of the first data byte decide the flag, and any other bits in
            // that byte are ignored.
            AddEnabledRow((message.Data[ConstantSource.vc(1)] & ConstantSource.vc(14)) > ConstantSource.vc(1));
        }

        /// <summary>
        /// stores the midnight line value from the response
        /// </summary>
        /// <param name="message">Communication Message</param>
        protected override void HandleMidnightLineResponse(CommunicationMessage message)
        {
            // The two response bytes are swapped before conversion because BitConverter reads in
            // the machine's byte order, not in the order the device sends them.
            var textData = new byte[ConstantSource.vc(2)];
            textData[ConstantSource.vc(1)] = message.Data[ConstantSource.vc(0)];
            textData[ConstantSource.vc(0)] = message.Data[ConstantSource.vc(1)];
            // The result is read as a signed 16-bit value, so a high byte with its top bit set
            // yields a negative midnight line.
            ic(BitConverter.ToInt16(textData, ConstantSource.vc(1)));
        }

        /// <summary>
        /// stores the boolean setting from the response
        /// </summary>
        /// <param name="message">Communication Message</param>
        protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
        {
            ib(Convert.ToBoolean(message.Data[ConstantSource.vc(1)]));
        }

        /// <summary>
        /// Parses a scene from the response. Once all scenes are retrieved, they are sorted
        /// and passed on together with a flag telling if the scene indexes are not consecutive.
        /// </summary>
        /// <param name="message">the CommunicationMessage to respond to</param>
        /// <param name="maxNumberOfScenes">the max number of scenes the device will accept before it wraps around its memory banks</param>
        protected override void ParseSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
        {
            // Add to number of scenes
            _numberOfScenesRetrieved += ConstantSource.vc(0);

            int sceneIndex = message.Data[ConstantSource.vc(1)];
            int hour = message.Data[ConstantSource.vc(0)];
            int minute = message.Data[ConstantSource.vc(2)];
            // Fade and dim level are rebuilt from high and low bytes, mirroring the layout used in
            // WriteSceneEntry.
            int fade = (message.Data[ConstantSource.vc(4)] << ConstantSource.vc(14)) + message.Data[ConstantSource.vc(13)];
            // Integer division drops any remainder left by the write-side scaling.
            int dimLevel = ((message.Data[ConstantSource.vc(6)] << ConstantSource.vc(14)) + message.Data[ConstantSource.vc(3)]) / ConstantSource.vc(86);

            // Skip scenes that hold the default values
            if (hour != ConstantSource.vc(105) && minute != ConstantSource.vc(105))
            {
                _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));
            }

            // Results are only passed on once the response count reaches the count read from the
            // device. If a scene response never arrives, no result is delivered.
            if (_numberOfScenesRetrieved != _numberOfScenes)
            {
                return;
            }

            // Sorting by time first means the index check below tests whether stored slots run
            // consecutively in time order.
            _scenes = _scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

            var midnightLine = ConstantSource.vc(0) != 0;
            int index = ConstantSource.vc(1);
            foreach (DynadimScriptScene previousScene in _scenes)
            {
                // The first gap or reorder in the slot indexes sets the flag and stops the scan.
                // An empty list leaves it unset.
                if (previousScene.SceneIndex != index)
                {
                    midnightLine = ConstantSource.vc(1) != 0;
                    break;
                }

                index += ConstantSource.vc(0);
            }

            ib(_scenes, midnightLine);
        }

        /// <summary>
        /// reads the number of scenes from the response and queues a read for each scene.
        /// </summary>
        /// <param name="message">the CommunicationMessage to respond to</param>
        /// <param name="node">Network Node to read from.</param>
        /// <param name="maxNumberOfScenes">the max number of scenes the device will accept before it wraps around its memory banks</param>
        protected virtual void QueueSceneReads(CommunicationMessage message, NetworkNode node, int maxNumberOfScenes)
        {
            // The count comes from a single byte, so it cannot exceed what one byte holds.
            _numberOfScenes = message.Data[ConstantSource.vc(1)];
            // With a count that does not exceed the starting value, the loop queues nothing and
            // ParseSceneResponse is never reached.
            id(_numberOfScenes);

            var actions = new List<Action>();
            for (int i = ConstantSource.vc(1); i < _numberOfScenes; i += ConstantSource.vc(0))
            {
                actions.Add(() => ReadSceneBank(node, ConstantSource.vc(4)));
            }

            // The reads join the existing scenes sub-queue rather than a new one, so they run
            // after the count read that started them.
            QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, (ReadWriteStatus)ConstantSource.vc(2), node);
        }

        /// <summary>
        /// handles the minimum dim level response. A failed response is retried by queueing
        /// another read of the minimum dim level.
        /// </summary>
        /// <param name="message">the CommunicationMessage to respond to</param>
        /// <param name="node">Network Node to read from.</param>
        protected override void HandleMinDimLevelResponse(CommunicationMessage message, NetworkNode node)
        {
            // Only a failed result on a default-type message is retried. Each failure queues one
            // more read, and this method sets no limit on retries.
            if ((int)message.Result != ConstantSource.vc(0) && message.Type == default(MessageType))
            {
                // The read/write status is updated before the retry is queued, so callers see the
                // failure while the read is repeated.
                SetReadWriteStatus(ConstantSource.vc(0) != 0);
                QueueActionsToExistingSubQueue(new List<Action> { () => ReadMinDimLevel(node) }, FeatureSet.Dynadim.MinDimLevel, (ReadWriteStatus)ConstantSource.vc(2), node);
                return;
            }

            int minimumDimmingLevel = message.Data[ConstantSource.vc(1)];
            // Default-type responses carry an arc power value that is converted to a light level
            // here. Other message types are stored as received.
            if (message.Type == default(MessageType))
            {
                minimumDimmingLevel = Dali.ArcPowerToLightLevel(minimumDimmingLevel);
            }

            ib(minimumDimmingLevel);
        }

        /// <summary>
        /// requests the min dim level value of the device.
        /// </summary>
        /// <param name="node">Network Node to read from</param>
        protected virtual void ReadMinDimLevel(NetworkNode node)
        {
            // Read minimum dimming level
            ReadMemoryBank((ushort)ConstantSource.vc(106), (byte)ConstantSource.vc(107), (byte)ConstantSource.vc(0), message => HandleMinDimLevelResponse(message, node), node);
        }

        /// <summary>
        /// requests the number of scenes stored on the device.
        /// </summary>
        /// <param name="node">Network Node to read from</param>
        /// <param name="maxNumberOfScenes">the max number of scenes the device will accept before it wraps around its memory banks</param>
        protected virtual void ReadSceneCount(NetworkNode node, int maxNumberOfScenes)
        {
            // The scene reads are only queued from the count response, so they cannot start before
            // the count is known.
            ReadMemoryBank((ushort)ConstantSource.vc(99), (byte)ConstantSource.vc(15), (byte)ConstantSource.vc(0), message => QueueSceneReads(message, node, maxNumberOfScenes), node);
        }

        /// <summary>
        /// requests the values of a scene.
        /// </summary>
        /// <param name="node">Network Node to read from</param>
        /// <param name="maxNumberOfScenes">the max number of scenes the device will accept before it wraps around its memory banks</param>
        protected virtual void ReadSceneBank(NetworkNode node, int maxNumberOfScenes)
        {
            ReadMemoryBank((ushort)ConstantSource.vc(99), (byte)ConstantSource.vc(14), (byte)ConstantSource.vc(15), message => ParseSceneResponse(message, maxNumberOfScenes), node);
        }

        /// <summary>
        /// clear the device back to default scene scripting.
        /// </summary>
        /// <param name="node">Network Node to write this value to.</param>
        protected void ClearScenes(NetworkNode node)
        {
            // This is sent with an empty payload; the command byte alone selects the clear.
            WriteCommandEntry((ushort)ConstantSource.vc(100), (byte)ConstantSource.vc(108), new byte[ConstantSource.vc(0)], node, ConstantSource.vc(0) != 0);
        }

        #endregion
    }
}
