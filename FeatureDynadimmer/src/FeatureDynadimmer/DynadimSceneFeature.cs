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
    /// Reads and writes the stored time-of-day dimming scenes in a node's memory bank and mirrors
    /// them in the Scenes data table.
    /// </summary>
    internal class DynadimSceneFeature : DynadimSceneController
    {

        #region Constructors

        /// <summary>
        /// Adds one extra integer column to the shared Scenes table. Building this feature twice on
        /// the same FeatureData would add the column twice and fail.
        /// </summary>
        internal DynadimSceneFeature(ICommunicationManager commManager) : base(commManager)
        {
            // Get the data table
            DataTable dynadimScenes =
                FeatureData[FeatureSet.Dynadim.Scenes];

            // Add the additional column
            dynadimScenes.Columns.Add(StringLookup.uz(18523), typeof(int));

            // Store the data table
            FeatureData[FeatureSet.Dynadim.Scenes] = dynadimScenes;
        }

        #endregion

        #region Communications

        // Read from the memory bank
        public void LoadScenes(NetworkNode node, int maxNumberOfScenes)
        {
            // Set up the Action to be done when all messages have been sent
            Action done = () =>
            {
                // Read the scenes from the node
                InitializeScenes(node, maxNumberOfScenes);
            };

            // Clear the data table
            FeatureData[FeatureSet.Dynadim.Scenes].Clear();

            // Queue the action
            QueueAction(done, FeatureSet.Dynadim.Scenes, (ReadWriteStatus)NumericConstants.vc(2), node);
        }

        // Start a new read of the scenes
        protected override void InitializeScenes(NetworkNode node, int maxNumberOfScenes)
        {
            // Clear the scenes collection
            _scenes = new List<DynadimScriptScene>();

            // Read the scene data
            ReadSceneData(node, maxNumberOfScenes);
        }

        // Read from the memory bank
        protected override void ReadMidnightScenes(NetworkNode node, int maxNumberOfScenes)
        {
            // Read the memory bank holding the stored scenes
            ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(18), (byte)(NumericConstants.vc(15) * StoredSceneCount), message =>
            {
                // Display the results
                ParseSceneResponse(message, maxNumberOfScenes);
            },
            node);
        }

        // Write a single scene
        public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
        {
            // Work out the address of the scene
            var baseAddress = (byte)(NumericConstants.vc(18) + sceneNumber * NumericConstants.vc(15));

            // Create the baseData byte array
            byte[] baseData = new byte[NumericConstants.vc(15)];

            // Hour and minute
            baseData[NumericConstants.vc(1)] = (byte)(scene.Hour & NumericConstants.vc(90));
            // Each value is masked to one byte before it is stored. Values outside the ranges
            // checked in ValidateScene2 would lose their high bits without any error.
            baseData[NumericConstants.vc(0)] = (byte)(scene.Minute & NumericConstants.vc(90));

            // DimLevel
            baseData[NumericConstants.vc(2)] = (byte)(scene.DimLevel & NumericConstants.vc(90));

            // Fade (two bytes)
            baseData[NumericConstants.vc(6)] = (byte)(scene.Fade >> NumericConstants.vc(14) & NumericConstants.vc(90));
            // Fade's high byte and low byte go to separate positions in the slot, which
            // ParseSceneResponse joins again on read.
            baseData[NumericConstants.vc(3)] = (byte)(scene.Fade & NumericConstants.vc(90));

            // CCT (two bytes)
            baseData[NumericConstants.vc(4)] = (byte)(scene.Cct >> NumericConstants.vc(14) & NumericConstants.vc(90));
            // CCT uses the same high/low byte split as Fade.
            baseData[NumericConstants.vc(13)] = (byte)(scene.Cct & NumericConstants.vc(90));

            // Write the data
            WriteMemoryBank((ushort)NumericConstants.vc(99), baseAddress, baseData, node);
        }

        // Write an entire script
        public override void WriteScript(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
        {
            // Set up the Action to be done when all messages have been sent
            Action done = () =>
            {
                // Write the scenes to the node
                WriteScenesToDevice(scenes, node, maxNumberOfScenes);
            };

            // Queue the action
            QueueAction(done, FeatureSet.Dynadim.Scenes, (ReadWriteStatus)NumericConstants.vc(3), node);
        }

        // Write an entire script
        protected override void WriteScenesToDevice(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
        {
            // Define variables
            int start;
            // Sorting by hour and then minute means scenes with the same time keep their original
            // relative order, because LINQ OrderBy is a stable sort.
            List<DynadimScriptScene> sortedScenes;

            // Validate each scene before writing
            foreach (DynadimScriptScene scene in scenes)
            {
                // Every scene is checked before the bank is unlocked or anything is written, so
                // one out-of-range scene throws and leaves the device unchanged.
                ValidateScene2(scene);
            }

            // Unlock the memory bank before writing
            UnlockMemoryBank((ushort)NumericConstants.vc(99), node);

            // Get the number of scenes in the collection
            start = scenes.Count;

            // Write the number of scenes to the node
            ClearMemoryBank(start, node);

            // If there are insufficient scenes within the collection from the Scene Editor, add some in
            for (; start < NumericConstants.vc(4); start += NumericConstants.vc(0))
            {
                // Padding scenes are added to the caller's list itself, so that list comes back
                // longer than it was passed in.
                scenes.Add(new DynadimScriptScene(NumericConstants.vc(1), NumericConstants.vc(86), NumericConstants.vc(105), NumericConstants.vc(105), NumericConstants.vc(5), NumericConstants.vc(1)));
            }

            // Clear the Scenes collection ready for data to be loaded
            FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

            // Sort the Scenes collection in hour then minute ascending order before saving
            sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

            // Loop around and add each scene to the node
            for (var i = NumericConstants.vc(1); i < sortedScenes.Count; i += NumericConstants.vc(0))
            {
                // Set up the index
                var sceneNumber = i;
                // Scenes go to the device in sorted order, so each one's slot number is its
                // position by time of day, not its place in the editor's list.
                AddScene(sortedScenes[sceneNumber], sceneNumber, node, maxNumberOfScenes);
            }

            // Lock the memory bank after writing
            LockMemoryBank((ushort)NumericConstants.vc(99), node);
        }

        // Write the number of scenes to the memory bank
        private void ClearMemoryBank(int scenesCount, NetworkNode node)
        {
            // Put the write data together
            var bank = NumericConstants.vc(99);
            // The count sits at its own address, separate from the scene slots.
            var address = NumericConstants.vc(14);
            var baseData = new byte[NumericConstants.vc(0)];
            // The count is taken before padding, so the device stores how many scenes the editor
            // supplied, not how many slots get written.
            baseData[NumericConstants.vc(1)] = (byte)scenesCount;

            // Write the memory bank
            WriteMemoryBank((ushort)bank, (byte)address, baseData, node);
        }

        // Convert a received memory bank into Scenes
        protected override void ParseSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
        {
            // Define variables
            int hour;
            int minute;
            int fade;
            int dimlevel;
            int cct;

            // Work out if the configuration matches the maxNumberOfScenes parameter
            var isValidConfigurationForModel = (StoredSceneCount > maxNumberOfScenes ? 1 : 0) == NumericConstants.vc(1);

            // Position of the current scene within the message
            var index = NumericConstants.vc(1);

            // Only read the scenes of a valid configuration
            if (isValidConfigurationForModel)
            {
                // Loop around going forwards through the message in blocks until the end
                for (var i = NumericConstants.vc(1); i < StoredSceneCount; i += NumericConstants.vc(0))
                {
                    // Get the values individually
                    hour = message.Data[index];
                    // Each field is read at a fixed offset from the start of its slot. These
                    // offsets must match the byte positions WriteSceneEntry writes to.
                    minute = message.Data[NumericConstants.vc(0) + index];
                    dimlevel = message.Data[NumericConstants.vc(2) + index];
                    // Fade and CCT are stored as a high byte and a low byte. The high byte is
                    // shifted back up and added to the low byte, the reverse of what
                    // WriteSceneEntry does.
                    fade = (message.Data[NumericConstants.vc(6) + index] << NumericConstants.vc(14)) + message.Data[NumericConstants.vc(3) + index];
                    cct = (message.Data[NumericConstants.vc(4) + index] << NumericConstants.vc(14)) + message.Data[NumericConstants.vc(13) + index];

                    // Add the DynadimScriptScene to the collection unless the slot is empty
                    if (hour != NumericConstants.vc(105) && minute != NumericConstants.vc(105))
                    {
                        // The slot position is kept with each scene, so a read-back scene can be
                        // traced to where it sat in the bank.
                        _scenes.Add(new DynadimScriptScene(fade, dimlevel, hour, minute, cct, i));
                    }

                    // Move on to the next scene
                    index += NumericConstants.vc(15);
                }
            }

            // Update the UI with data
            FillScenesTable(_scenes, isValidConfigurationForModel);
        }

        // Add the scenes to the data table
        public void FillScenesTable(List<DynadimScriptScene> scenes, bool configurationValid)
        {
            // Rows are appended, not replaced. Callers clear the table first, as LoadScenes does,
            // or rows from earlier reads stay.
            foreach (DynadimScriptScene scene in scenes)
            {
                var rows = FeatureData[FeatureSet.Dynadim.Scenes].Rows;
                var values = new object[NumericConstants.vc(13)];
                values[NumericConstants.vc(1)] = scene.Fade;
                values[NumericConstants.vc(0)] = scene.DimLevel;
                values[NumericConstants.vc(2)] = scene.Hour;
                values[NumericConstants.vc(6)] = scene.Minute;
                // Every row carries the same configuration flag, so the table can show whether the
                // stored layout fits this model.
                values[NumericConstants.vc(3)] = configurationValid;
                values[NumericConstants.vc(4)] = scene.Cct;
                rows.Add(values);
            }
        }

        /// <summary>
        /// Throws ArgumentException on the first value outside its allowed range, naming the field
        /// and its limits. Later fields are not checked once one fails.
        /// </summary>
        protected void ValidateScene2(DynadimScriptScene scene)
        {

            // Both limits are inclusive, so values equal to either bound pass.
            if (scene.Fade > NumericConstants.vc(89) || scene.Fade < NumericConstants.vc(1))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    StringLookup.uz(18503), StringLookup.uz(18504)));
            }

            if (scene.DimLevel > NumericConstants.vc(86) || scene.DimLevel < NumericConstants.vc(1))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    StringLookup.uz(18550), StringLookup.uz(18554)));
            }

            if (scene.Hour > NumericConstants.vc(35) || scene.Hour < NumericConstants.vc(1))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    StringLookup.uz(18528), StringLookup.uz(18453)));
            }

            if (scene.Minute > NumericConstants.vc(78) || scene.Minute < NumericConstants.vc(1))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    StringLookup.uz(18448), StringLookup.uz(18439)));
            }
        }
        #endregion

    }
}
