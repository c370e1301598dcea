using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Reads and writes the Dynadim scenes of a node.
/// </summary>
internal class DynadimScenesFeature : DynadimmerFeature
{
    internal DynadimScenesFeature(ICommunicationManager commManager) : base(commManager)
    {

        var scenes = FeatureData[FeatureSet.Dynadim.Scenes];
        // Extra ID column added to the shared scene table when the feature is created.
        scenes.Columns.Add("ID", typeof(int));
        FeatureData[FeatureSet.Dynadim.Scenes] = scenes;
    }

    /// <summary>
    /// Clears the scene table and queues reading the scenes of the selected node.
    /// </summary>
    /// <param name="node">Node to read from.</param>
    public void SyncScenes(NetworkNode node, int maxNumberOfScenes)
    {
        FeatureData[FeatureSet.Dynadim.Scenes].Clear();
        QueueAction(() => this.WriteScenes(node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
    }
    protected override void WriteScenes(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimScriptScene>();

        this.ReadSceneSlots(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Reads the scenes in the selected node from the external memory.
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadSceneBank(NetworkNode node, int maxNumberOfScenes)
    {
        // SceneCount must already have been read by ReadSceneSlots, because it sets how many
        // 15-byte records are fetched from byte 128.
        ReadMemoryBank(99, 128, (byte)(15 * SceneCount), (message) =>
        {
            this.HandleSceneMessage(message, maxNumberOfScenes);
        }, node);
    }

    public override void ApplyScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte[] data = new byte[15];
        // Each scene takes 15 bytes in bank 99, starting at byte 128, so scene 2 begins at 128 + 2
        // * 15 = 158.
        byte page = (byte)(128 + sceneNumber * 15);
        // Layout per scene: byte 0 hour, 1 minute, 2 dim level, 3 and 6 fade (low, high), 4 and 13
        // CCT (high, low). Bytes that are not set stay zero. HandleSceneMessage reads the same layout.
        data[0] = (byte)(scene.Hour & 0xff);
        data[1] = (byte)(scene.Minute & 0xff);
        data[2] = (byte)(scene.DimLevel & 0xff);
        data[3] = (byte)(scene.Fade & 0xff);
        // Example: a CCT of 2700 (0x0A8C) stores 0x0A in byte 4 and 0x8C in byte 13.
        data[4] = (byte)(scene.Cct >> 8 & 0xff);
        data[6] = (byte)(scene.Fade >> 8 & 0xff);
        data[13] = (byte)(scene.Cct & 0xff);
        WriteMemoryBank(99, page, data, node);
    }

    /// <summary>
    /// Writes the list to the memory.
    /// </summary>
    public override void ApplyScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => this.WriteSceneList(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
    }
    protected override void WriteSceneList(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // if any of the scenes is not valid the writing is skipped.
        foreach (DynadimScriptScene scene in scenes)
        {
            // Validation throws before the bank is unlocked, so one invalid scene means nothing is
            // written and the stored count is unchanged.
            ValidateScene2(scene);
        }

        // unlock the memory bank before writing
        this.UnlockMemoryBank(99, node);

        // write the number of scenes
        int writeCount = scenes.Count;
        // The count is the number of caller scenes, taken before padding, so the padding entries
        // are not counted.
        this.WriteDynadimSceneCount(writeCount, node);

        // fill the remaining slots with empty scenes.
        scenes = new List<DynadimScriptScene>(scenes);
        for (int i = writeCount; i < 4; i++)
        {
            // The arguments are fade, dim level, hour, minute, CCT and number, so the padding has
            // hour and minute 0xFF and is skipped as empty when read back. The padding is added to
            // a copy of the caller's list. Nothing is added when four or more scenes are given.
            scenes.Add(new DynadimScriptScene(0, 1000, 0xFF, 0xFF, 2000, 0));
        }

        // clear feature data from memory
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        // write all the scenes ordered by time so that they are written in ascending order of time.
        var orderedList = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        // Hour 0xFF sorts after every valid hour, so the padding always lands after the real
        // scenes, and the real scenes fill the first slots covered by the stored count.
        for (int i = 0; i < orderedList.Count; i++)
        {
            ApplyScene(orderedList[i], i, node, maxNumberOfScenes);
        }

        // make sure that memory bank is locked at the end
        this.LockMemoryBank(99, node);
    }

    /// <summary>
    /// Writes the number of written scenes.
    /// </summary>
    private void WriteDynadimSceneCount(int scenesCount, NetworkNode node)
    {
        // 0x0063 is 99, the same bank as the scenes. The count sits at offset 8, below the scene
        // records at 128.
        UInt16 page = 0x0063;
        byte offset = 0x08;
        byte[] send = new byte[1];
        send[0] = (byte)scenesCount;
        WriteMemoryBank(page, offset, send, node);
    }

    /// <summary>
    /// On message callback.
    /// </summary>
    /// <param name="message">Communication message.</param>
    protected override void HandleSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // in case that more scenes than the maximum are stored, no scene is read.
        var validConfiguration = this.SceneCount > maxNumberOfScenes ? false : true;

        // When more scenes are stored than allowed, nothing is parsed. AddScenesToRows then gets
        // an empty list and the table stays empty.
        if (validConfiguration)
        {
            var offset = 0;
            for (var sceneNumber = 0; sceneNumber < this.SceneCount; sceneNumber++)
            {
                // local variables to be stored for each scene
                byte tempHour = message.Data[offset];
                byte tempMinute = message.Data[1 + offset];
                int tempDimLevel = message.Data[2 + offset];
                // Fade is rebuilt from byte 6 (high) and byte 3 (low). For example, 0x01 and 0x2C
                // give 300.
                int tempFade = (message.Data[6 + offset] << 8) + message.Data[3 + offset];
                int tempCct = (message.Data[4 + offset] << 8) + message.Data[13 + offset];

                // empty scenes are skipped
                if (tempHour != 0xFF && tempMinute != 0xFF)
                {
                    // add scene to list
                    _scenes.Add(new DynadimScriptScene(tempFade, tempDimLevel, tempHour, tempMinute, tempCct, sceneNumber));
                }

                // Steps to the next 15-byte record.
                offset += 15;
            }
        }

        // copy the data to each scene
        AddScenesToRows(_scenes, validConfiguration);
    }

    /// <summary>
    /// Loads the scenes read during the reading into the data memory of dynadim
    /// </summary>
    /// <param name="scenes">Scenes to load into the data memory of dynadim.</param>
    /// <param name="configurationValid">Validity of the configuration of scenes.</param>
    /// <remarks>
    /// Loads the scenes to memory for display purposes
    /// </remarks>
    public void AddScenesToRows(List<DynadimScriptScene> scenes, bool configurationValid)
    {
        foreach (var scene in scenes)
        {
            // Row values go by column position: Fade, DimLevel, SceneHour, SceneMinute,
            // ConfigurationValid, then the column added in the constructor.
            object[] row = new object[6];
            row[0] = scene.Fade;
            row[1] = scene.DimLevel;
            row[2] = scene.Hour;
            row[3] = scene.Minute;
            row[4] = configurationValid;
            row[5] = scene.Cct;
            this.FeatureData[FeatureSet.Dynadim.Scenes].Rows.Add(row);
        }
    }

    /// <summary>
    /// validates the scene if they are in the correct bounds.
    /// </summary>
    /// <remarks>Throws the exception if scene is not valid</remarks>
    /// <param name="scene"></param>
    protected void ValidateScene2(DynadimScriptScene scene)
    {
        if (scene.Fade > 77777 || scene.Fade < 0) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.Dynadim.Scene_Fade, "[0, 77777]"));
        if (scene.DimLevel > 1000 || scene.DimLevel < 0) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.Dynadim.Scene_DimLevel, "[0, 1000]lx"));
        if (scene.Hour > 23 || scene.Hour < 0) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.Dynadim.Scene_Hour, "[0, 23]h"));
        if (scene.Minute > 59 || scene.Minute < 0) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.Dynadim.Scene_Minute, "[0, 59]min"));
    }
}
