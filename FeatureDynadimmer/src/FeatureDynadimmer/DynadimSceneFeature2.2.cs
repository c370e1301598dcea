/*
 * Decodes and encodes dynadim scene records that are kept in a device memory bank.
 * HandleSceneResponse walks a read response in fixed-size records and turns each used slot into a
 * DynadimScriptScene in the shared _scenes list. WriteScenesToTable then copies that list into the
 * Scenes DataTable, along with a validity flag. WriteNumberOfScenes stores the scene count in the
 * same bank the record writes use, and ValidateScene2 range-checks a scene before it is sent.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

namespace FeatureDynadimmer
{
    internal partial class DynadimSceneFeature2
    {
        private void WriteNumberOfScenes(int scenesCount, NetworkNode node)
        {
            // The bank number is the same one the scene records use, so the count lands in the
            // block that SendScenesToDevice unlocks around its writes.
            int bank = ConstantTable.vc(99);
            int memoryLocation = ConstantTable.vc(14);
            byte[] data = new byte[ConstantTable.vc(0)];

            // The cast truncates the count to one byte, so counts above 255 wrap.
            data[ConstantTable.vc(1)] = (byte)scenesCount;
            WriteMemoryBank((ushort)bank, (byte)memoryLocation, data, node);
        }

        protected override void HandleSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
        {
            int index = ConstantTable.vc(1);
            // The flag comes from comparing SceneCount with maxNumberOfScenes. Records are decoded
            // only when it is set, but it is also stored on every table row.
            bool configurationValid = (SceneCount > maxNumberOfScenes ? 1 : 0) == ConstantTable.vc(1);

            if (configurationValid)
            {
                for (int messageTo = ConstantTable.vc(1); messageTo < SceneCount; messageTo += ConstantTable.vc(0))
                {
                    // Each record begins at index, which advances by the record size on every
                    // slot, so record n starts n record sizes past the first offset.
                    int responseStartAddress = index;

                    int startHour = message.Data[responseStartAddress];
                    int startMinute = message.Data[ConstantTable.vc(0) + responseStartAddress];
                    int dimLevel = message.Data[ConstantTable.vc(2) + responseStartAddress];
                    // Fade and cct each span two bytes: the high byte is shifted and added to the
                    // low byte, mirroring the split in WriteSceneEntry.
                    int fade = (message.Data[ConstantTable.vc(6) + responseStartAddress] << ConstantTable.vc(14)) + message.Data[ConstantTable.vc(3) + responseStartAddress];
                    int cct = (message.Data[ConstantTable.vc(4) + responseStartAddress] << ConstantTable.vc(14)) + message.Data[ConstantTable.vc(13) + responseStartAddress];

                    // A slot is skipped when its hour or minute holds the unused marker, which is
                    // what the placeholder entries from SendScenesToDevice carry. The loop counter
                    // still advances, so each kept scene keeps its slot number.
                    if (startHour != ConstantTable.vc(105) && startMinute != ConstantTable.vc(105))
                    {
                        _scenes.Add(new DynadimScriptScene(fade, dimLevel, startHour, startMinute, cct, messageTo));
                    }

                    index += ConstantTable.vc(15);
                }
            }

            // This runs even when no records were decoded, so whatever is already in _scenes is
            // still written, together with the flag.
            WriteScenesToTable(_scenes, configurationValid);
        }

        public void WriteScenesToTable(List<DynadimScriptScene> scenes, bool configurationValid)
        {
            foreach (var newScene in scenes)
            {
                // Each row holds fade, dim level, hour, minute, the validity flag and cct. The
                // scene's slot number is not copied into the row.
                object[] row = new object[ConstantTable.vc(13)];
                row[ConstantTable.vc(1)] = newScene.Fade;
                row[ConstantTable.vc(0)] = newScene.DimLevel;
                row[ConstantTable.vc(2)] = newScene.Hour;
                row[ConstantTable.vc(6)] = newScene.Minute;
                row[ConstantTable.vc(3)] = configurationValid;
                row[ConstantTable.vc(4)] = newScene.Cct;
                FeatureData[FeatureSet.Dynadim.Scenes].Rows.Add(row);
            }
        }

        /// <summary>Validate the memory range of a DynadimScriptScene's properties <seealso cref="DynadimScriptScene"/>
        /// <para>It validates fade, dimLevel, hour and minute if they are within the memory range</para>
        /// </summary>
        protected void ValidateScene2(DynadimScriptScene scene)
        {
            // Each check throws an ArgumentException naming the parameter and its unit, so the
            // first out-of-range field stops validation. Cct is not checked here.
            if (scene.Fade > ConstantTable.vc(89) || scene.Fade < ConstantTable.vc(1)) throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ParameterNames.Dynadimmer_Fade, ParameterNames.Dynadimmer_Fade_Unit));
            if (scene.DimLevel > ConstantTable.vc(86) || scene.DimLevel < ConstantTable.vc(1)) throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ParameterNames.Dynadimmer_Dimlevel, ParameterNames.Dynadimmer_Dimlevel_Unit));
            if (scene.Hour > ConstantTable.vc(35) || scene.Hour < ConstantTable.vc(1)) throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ParameterNames.Dynadimmer_Hour, ParameterNames.Dynadimmer_Hour_Unit));
            if (scene.Minute > ConstantTable.vc(78) || scene.Minute < ConstantTable.vc(1)) throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ParameterNames.Dynadimmer_Minute, ParameterNames.Dynadimmer_Minute_Unit));
        }
    }
}
