using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

/// <summary>
/// Represents a Dynadimmer scene feature.
/// </summary>
internal class DynadimSceneFeature : DynadimFeature2
{
    internal DynadimSceneFeature(ICommunicationManager commManager) : base(commManager)
    {
        DataTable table = FeatureData[FeatureSet.Dynadim.Scenes];

        // The Configured column holds the configurationValid flag for each row added by
        // AppendSceneRows.
        table.Columns.Add(FeatureDynadimmerStrings.Configured, typeof(int));
        FeatureData[FeatureSet.Dynadim.Scenes] = table;
    }

    /// <summary>
    /// Clear the scene table and queue reading the scenes from the dynadimmer node.
    /// </summary>
    /// <param name="node">The dynadimmer node in which the feature will negotiate.</param>
    /// <param name="maxNumberOfScenes">Maximum number of scenes supported.</param>
    public void QueueSceneRefresh(NetworkNode node, int maxNumberOfScenes)
    {
        // Rows are cleared before the read is queued, so the table stays empty until the response
        // is parsed.
        FeatureData[FeatureSet.Dynadim.Scenes].Clear();
        QueueAction(() => RetrieveSceneCount(node, maxNumberOfScenes),
            FeatureSet.Dynadim.Scenes, ReadWriteStatus.ReadPending, node);
    }


    /// <summary>
    /// Reset the scene list and read the count of scenes from the dynadimmer node.
    /// </summary>
    /// <param name="node">The dynadimmer node in which the feature will negotiate.</param>
    /// <param name="maxNumberOfScenes">Maximum number of scenes supported.</param>
    protected override void RetrieveSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        // A fresh list each refresh stops scenes from an earlier read being appended again.
        _scenes = new List<DynadimScriptScene>();
        ReadSceneCount(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Read the memory bank holding the scenes from the dynadimmer node.
    /// </summary>
    /// <param name="node">The dynadimmer node in which the feature will negotiate.</param>
    /// <param name="maxNumberOfScenes">Maximum number of scenes supported.</param>
    protected override void ReadSceneBank(NetworkNode node, int maxNumberOfScenes)
    {
        // The read length covers SceneCount slots; it is cast to byte, so it wraps if the product
        // passes 255.
        ReadMemoryBank((ushort)MemoryBank, (byte)ScriptMemoryBankAddress, (byte)(ScriptSizeMemoryBank * SceneCount),
            message => ParseSceneResponse(message, maxNumberOfScenes), node);
    }



    /// <summary>
    /// Write scenes to the dynadimmer node.
    /// </summary>
    /// <param name="scenes">List of <see cref="DynadimScriptScene"/> containing the Fade, DimLevel, Hour,Minute and CCT for all scenes.</param>
    /// <param name="node">The dynadimmer node in which the feature will negotiate.</param>
    /// <param name="maxNumberOfScenes">Maximum number of scenes supported.</param>
    public override void WriteScriptScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => WriteScenes(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes,
            ReadWriteStatus.WritePending, node);
    }


    protected override void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        int sceneCount = 0;
        List<DynadimScriptScene> sceneList;
        int i;

        // All scenes are validated before the bank is unlocked, so an out-of-range scene throws
        // without touching the device.
        foreach (DynadimScriptScene scene in scenes)
            ValidateScene2(scene);


        // Every write in this method must happen between the unlock here and the lock at the end;
        // an exception thrown by a write leaves the bank unlocked.
        UnlockMemoryBank((ushort)MemoryBank, node);

        sceneCount = scenes.Count;  //actual number of scenes in table

        // The count goes to address 8 of the bank before any scene is written, so it reflects the
        // caller's scenes only; a list of zero still writes count 0 and five empty slots.
        WriteScriptSceneCount(sceneCount, node);


        // The device always holds five scene slots; padded entries use 0xff for hour and minute,
        // which ParseSceneResponse treats as an empty slot and skips. The count written above is
        // the real count, taken before padding.
        scenes = new List<DynadimScriptScene>(scenes);
        for (; sceneCount < 5; sceneCount++)           //fill the table up to 5 scenes
            scenes.Add(new DynadimScriptScene(0, MaxDimLevel, 0xff, 0xff, 0x00, 0));


        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();                //clear table


        // Slots are written in time order, so the slot index follows the schedule rather than the
        // caller's list order; padded entries sort last because 0xff is above any valid hour.
        sceneList = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();     //ordering in the table is as per time


        for (i = 0; i < sceneList.Count; i++)
            WriteSceneEntry(sceneList[i], i, node, maxNumberOfScenes);


        LockMemoryBank((ushort)MemoryBank, node);
    }


    private void WriteScriptSceneCount(int scenesCount, NetworkNode node)
    {
        int offset = MemoryBank;
        int address = 8;
        byte[] data = new byte[1];
        data[0] = (byte)scenesCount;                        //scene count will always be in data[0]

        WriteMemoryBank((ushort)offset, (byte)address, data, node);

    }

    /// <summary>
    /// Write scene to the dynadimmer node.
    /// </summary>
    /// <param name="scene"><see cref="DynadimScriptScene"/> containing the Fade, DimLevel, Hour,Minute and CCT of the scene.</param>
    /// <param name="sceneNumber">Number of the scene to write to.</param>
    /// <param name="node">The Dynadimmer node in which the feature will negotiate.</param>
    /// <param name="maxNumberOfScenes">Maximum number of scenes supported.</param>
    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte[] data;
        // Each scene takes ScriptSizeMemoryBank bytes after ScriptMemoryBankAddress; with a start
        // of 16 and a size of 7, scene 2 lands at 16 + 2 * 7 = 30. The cast to byte wraps if the
        // sum passes 255.
        byte writeAddress = (byte)(ScriptMemoryBankAddress + (sceneNumber * ScriptSizeMemoryBank));


        data = new byte[ScriptSizeMemoryBank];

        // Layout per slot: hour, minute, level, fade high, fade low, CCT high, CCT low. Fade and
        // CCT are big-endian, so a fade of 300 is stored as 0x01, 0x2C.
        data[3] = (byte)((scene.Fade >> 8) & 0xFF);
        data[0] = (byte)(scene.Hour & 0xFF);
        data[6] = (byte)(scene.Cct & 0xFF);
        data[2] = (byte)(scene.DimLevel & 0xFF);
        data[1] = (byte)(scene.Minute & 0xFF);
        data[4] = (byte)(scene.Fade & 0xFF);
        data[5] = (byte)((scene.Cct >> 8) & 0xFF);

        WriteMemoryBank((ushort)MemoryBank, writeAddress, data, node);


    }

    protected override void ParseSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
    {
        int position = 0;
        int fade;
        int dimLevel;
        int hour;
        int minute;
        int cct;
        // A count above the product's maximum is not parsed; the table then only gets rows already
        // in _scenes, marked as not configured.
        bool configurationValid = SceneCount <= maxNumberOfScenes;

        if (configurationValid)
        {
            for (int i = 0; i < SceneCount; i++)
            {
                hour = message.Data[position + 0];
                minute = message.Data[position + 1];
                dimLevel = message.Data[position + 2];
                // Fade and CCT are read big-endian, mirroring WriteSceneEntry.
                fade = (message.Data[position + 3] << 8) + message.Data[position + 4];
                cct = (message.Data[position + 5] << 8) + message.Data[position + 6];

                // A slot with 0xff in hour or minute is empty and gets no scene, but position
                // still advances so later slots stay aligned. The scene keeps its slot index i.
                if ((hour != 0xff) && (minute != 0xff))
                {
                    DynadimScriptScene scene = new DynadimScriptScene(fade, dimLevel, hour, minute, cct, i);
                    _scenes.Add(scene);
                }
                position += ScriptSizeMemoryBank;
            }
        }

        AppendSceneRows(_scenes, configurationValid);
    }

    /// <summary>
    /// Add a list of scenes to the table.
    /// </summary>
    /// <param name="scenes">List of <see cref="DynadimScriptScene"/>.</param>
    /// <param name="configurationValid">true if scene count is valid configuration for product, false otherwise.</param>
    public void AppendSceneRows(List<DynadimScriptScene> scenes, bool configurationValid)
    {
        foreach (DynadimScriptScene scene in scenes)
        {
            FeatureData[FeatureSet.Dynadim.Scenes].Rows.Add(scene.Fade, scene.DimLevel, scene.Hour, scene.Minute, configurationValid, scene.Cct);
        }
    }

    protected void ValidateScene2(DynadimScriptScene scene)

    {


        if (scene.Fade < 0 || scene.Fade > MaxFadeTime)

            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerStrings.DynadimScript_ColumnFadeTime, FeatureDynadimmerStrings.DynadimScript_UnitSeconds));


        if (scene.DimLevel < 0 || scene.DimLevel > MaxDimLevel)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerStrings.DynadimScript_ColumnDimLevel, FeatureDynadimmerStrings.DynadimScript_UnitPercent));

        // Hour and minute must form a valid time of day; 0xff is reserved for empty slots.
        if (scene.Hour > 23 || scene.Hour < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerStrings.DynadimScript_ColumnHour, FeatureDynadimmerStrings.DynadimScript_UnitHour));

        if (scene.Minute > 59 || scene.Minute < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerStrings.DynadimScript_ColumnMinute, FeatureDynadimmerStrings.DynadimScript_UnitMinute));
    }
}
