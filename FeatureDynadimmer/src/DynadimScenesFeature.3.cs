using CommLayer;
using CommLayerInterface;
using Utility;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using NetworkLayout;
using FeatureGenerics;
using FeatureDynadimmer;

internal class DynadimScenesFeature : DynadimSceneFeature2
{
    /// <summary>
    /// Dynadim script viewer
    /// </summary>
    internal DynadimScenesFeature(ICommunicationManager commManager)
        : base(commManager)
    {

        DataTable clockScenes = FeatureData[FeatureSet.Dynadim.Scenes];
        
        // This extra int column is the last column that FillSceneRows fills.
        clockScenes.Columns.Add(FeatureDynadimmerStrings.Script_Time_Element_Header, typeof(int));
        // Assigns the modified table back to FeatureData.
        FeatureData[FeatureSet.Dynadim.Scenes] = clockScenes;
    }

    /// <summary>
    /// Clears the scene table and queues a new read of the scenes from the node.
    /// </summary>
    /// <param name="node">Node that needs to be updated</param>
    /// <param name="maxNumberOfScenes">Maximum number of scenes possible</param>
    public void QueueSceneReset(NetworkNode node, int maxNumberOfScenes)
    {
        // update the UI
        FeatureData[FeatureSet.Dynadim.Scenes].Clear();

        // The table is cleared right away, but the read runs later from the queue.
        QueueAction(delegate
        {
            InitializeSceneQuery(node, maxNumberOfScenes);
        }, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
    }

    protected override void InitializeSceneQuery(NetworkNode node, int maxNumberOfScenes)
    {
        // A fresh list per query keeps scenes from an earlier read out of the new table.
        _scenes = new List<DynadimScriptScene>();
        RequestSceneCount(node, maxNumberOfScenes);
    }

    protected override void ReadSceneList(NetworkNode node, int maxNumberOfScenes)
    {
        // queue action to read the memory bank
        ReadMemoryBank((ushort)DynadimMemoryBank.Scenes, (byte)Dynadim_Memory_Address.Scenes,
                       (byte)(NUMBER_OF_FIELDS_PER_SCENE*SceneCount), delegate(CommunicationMessage message) { ParseSceneResponse(message, maxNumberOfScenes); }, node);
    }

    public override void WriteSceneToDevice(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // form up the message to write to the scene location in memory
        byte startAddressForSceneInMemory = (byte)((int)Dynadim_Memory_Address.Scenes + sceneNumber * NUMBER_OF_FIELDS_PER_SCENE);
        byte[] dataToWrite = new byte[NUMBER_OF_FIELDS_PER_SCENE];

        // load the data to write
        dataToWrite[(int)Dynadim_Scene_Bytes.Hour] = (byte)(scene.Hour & LOWER_OF_TWO_SCENE_BYTE_MASK);
        dataToWrite[(int)Dynadim_Scene_Bytes.Minute] = (byte)(scene.Minute & LOWER_OF_TWO_SCENE_BYTE_MASK);
        dataToWrite[(int)Dynadim_Scene_Bytes.DimLevel] = (byte)(scene.DimLevel & LOWER_OF_TWO_SCENE_BYTE_MASK);
        // The shift binds tighter than the mask, so this takes the upper byte, then masks it to
        // one byte.
        dataToWrite[(int)Dynadim_Scene_Bytes.FadeHighByte] = (byte)(scene.Fade >> ONE_BYTE_SIZE & LOWER_OF_TWO_SCENE_BYTE_MASK);
        dataToWrite[(int)Dynadim_Scene_Bytes.FadeLowByte] = (byte)(scene.Fade & LOWER_OF_TWO_SCENE_BYTE_MASK);
        dataToWrite[(int)Dynadim_Scene_Bytes.CctHighByte] = (byte)(scene.Cct >> ONE_BYTE_SIZE & LOWER_OF_TWO_SCENE_BYTE_MASK);
        dataToWrite[(int)Dynadim_Scene_Bytes.CctLowByte] = (byte)(scene.Cct & LOWER_OF_TWO_SCENE_BYTE_MASK);

        // This only writes the bytes. The caller must unlock the bank first and lock it
        // afterwards.
        base.WriteMemoryBank((ushort)DynadimMemoryBank.Scenes, startAddressForSceneInMemory, dataToWrite, node);
    }

    /// <summary>
    /// Queues the write of the scenes to the devices
    /// </summary>
    /// <param name="scenes">list of scenes to write to the devices</param>
    /// <param name="node">node on the layout that is getting the write</param>
    /// <param name="maxNumberOfScenes">the maximum number of scenes to load for each controller</param>
    public override void AddScenesToSave(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(delegate
        {
            UploadScenes(scenes, node, maxNumberOfScenes);
        }, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Writes to scenes in the node following this pattern:
    /// 1.) checks every scene
    /// 2.) unlocks memory bank and stores the number of scenes
    /// 3.) fills the free slots with empty scenes
    /// 4.) writes the scenes sorted by time
    /// 5.) locks memory bank
    /// </summary>
    protected override void UploadScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        foreach (DynadimScriptScene scene in scenes)
        {
            // Validation runs before the memory bank is unlocked, so an invalid scene throws
            // before any write is queued. Padding is added after this point and is never
            // validated.
            ValidateScene2(scene);
        }

        // queue action to unlock the memory bank
        UnlockMemoryBank((ushort)DynadimMemoryBank.Scenes, node);

        // Set the number of scenes
        int sceneCount = scenes.Count;
        // This stores the count before padding, so a later read covers only the real scenes. The
        // padded slots stay out of range of the next read.
        SetNumberOfScenes(sceneCount, node);

        // fill the remaining slots with empty scenes
        for (; sceneCount < 5; ++sceneCount)
        {
            // Padding scenes get EMPTY_RETURN for hour and minute so the parser's empty check
            // skips them on the next read. The arguments follow the same order as the parse: fade,
            // intensity, hour, minute, cct, index.
            scenes.Add(new DynadimScriptScene(0, (int)Dynadim_Value_Limits.IntensityMax, EMPTY_RETURN, EMPTY_RETURN, (int)Dynadim_Value_Limits.CctDefault, 0));
        }

        // Rows are cleared here, but they are not refilled after the write.
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        // Padding is sorted together with the real scenes, so where empty slots land depends on
        // the value of EMPTY_RETURN. OrderBy is stable, so scenes with the same hour and minute
        // keep their input order.
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int i = 0; i < sortedScenes.Count; ++i)
        {
            // The slot index is the position after sorting, not the scene's original index.
            WriteScenesToDevices(sortedScenes[i], i, node, maxNumberOfScenes);
        }

        // queue action to lock the memory bank
        LockMemoryBank((ushort)DynadimMemoryBank.Scenes, node);
    }

    private void SetNumberOfScenes(int scenesCount, NetworkNode node)
    {
        // Set the number of scenes we loaded
        ushort memoryBank = (ushort)DynadimMemoryBank.Scenes;
        // Writes one byte at this fixed address. The count is truncated to a byte.
        byte address = 8;
        byte[] data = new byte[1];
        data[0] = (byte)scenesCount;

        base.WriteMemoryBank(memoryBank, address, data, node);
    }

    /// <summary>
    /// Turns the read scene memory into scenes, skipping empty ones, and adds them to the datatable.
    /// </summary>
    /// <param name="message">The data from the communication recieved callback</param>
    /// <param name="maxNumberOfScenes">Maximum number of scenes possible</param>
    protected override void ParseSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
    {
        int fadeTime;
        int hour, min, intensity, cct;
        // When the node reports more scenes than allowed, all SceneCount scenes are still parsed.
        // Each row is flagged invalid instead of being dropped.
        bool scenesTableValid = SceneCount <= maxNumberOfScenes;
        // CLOCK-HOURS     CLOCK-MINUTES       INTENSITY       FADE-TIME       CCT-KELVINS
        // UINT8           UINT8               UINT8           [HIGH][LOW]     [HIGH][LOW]

        for (int i = 0; i < SceneCount; ++i)
        {
            int scenesOffset = i * NUMBER_OF_FIELDS_PER_SCENE;

            hour = message.Data[(int)Dynadim_Scene_Bytes.Hour + scenesOffset];
            min = message.Data[(int)Dynadim_Scene_Bytes.Minute + scenesOffset];
            intensity = message.Data[(int)Dynadim_Scene_Bytes.DimLevel + scenesOffset];
            // The high byte is shifted and added to the low byte. With an 8-bit shift, high 0x01
            // and low 0x2C give 300.
            fadeTime = (message.Data[(int)Dynadim_Scene_Bytes.FadeHighByte + scenesOffset] << ONE_BYTE_SIZE) + message.Data[(int)Dynadim_Scene_Bytes.FadeLowByte + scenesOffset];
            cct = (message.Data[(int)Dynadim_Scene_Bytes.CctHighByte + scenesOffset] << ONE_BYTE_SIZE) + message.Data[(int)Dynadim_Scene_Bytes.CctLowByte + scenesOffset];

            // A slot counts as empty only when both hour and minute equal EMPTY_RETURN. A slot
            // with just one of them set is kept.
            if (hour != EMPTY_RETURN && min != EMPTY_RETURN)
            {
                DynadimScriptScene scene =
                    new DynadimScriptScene(fadeTime, intensity, hour, min, cct, i);
                _scenes.Add(scene);
            }
        }

        // next, add all these timed events to the datatable
        FillSceneRows(_scenes, scenesTableValid);
    }

    /// <summary>
    /// Adds the scenes to the datatable.
    /// </summary>
    /// <param name="scenes">List of scenes to transfer to datatable.</param>
    /// <param name="configurationValid">Whether the scene should be returned as invalid due to too many scenes in the controller</param>
    public void FillSceneRows(List<DynadimScriptScene> scenes, bool configurationValid)
    {
        foreach (DynadimScriptScene scene in scenes)
        {
            // Values must follow the column order of the scenes table. The time column added in
            // the constructor is last, matching Cct.
            FeatureData[FeatureSet.Dynadim.Scenes].Rows.Add(new object[] { scene.Fade, scene.DimLevel, scene.Hour, scene.Minute, configurationValid, scene.Cct });
        }
    }

    /// <summary>
    /// Safeguards against values out of range. If any scene value
    /// is out of range, an exception is thrown.
    /// </summary>
    /// <exception cref="System.ArgumentException">Thrown for all errors</exception>
    protected void ValidateScene2(DynadimScriptScene scene)
    {
        // Each range is inclusive at both ends: 0 and the Dynadim_Value_Limits maximum are
        // accepted.
        if (scene.Fade > (int)Dynadim_Value_Limits.FadeMax || scene.Fade < 0)
        {
            throw new ArgumentException(
                                        string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureDynadimmerStrings.Script_Scene_Fade_Header,
                                                      FeatureDynadimmerStrings.Script_Scene_Timing_label));
        }

        if (scene.DimLevel > (int)Dynadim_Value_Limits.IntensityMax || scene.DimLevel < 0)
        {
            throw new ArgumentException(
                                        string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureDynadimmerStrings.Script_Scene_Dim_Header,
                                                      FeatureDynadimmerStrings.Script_Dim_Recommended_Range_lightscene));
        }

        if (scene.Hour > (int)Dynadim_Value_Limits.HourMax || scene.Hour < 0)
        {
            throw new ArgumentException(
                                        string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureDynadimmerStrings.Script_Scene_Hour_Header,
                                                      FeatureDynadimmerStrings.Script_Scene_Times_label));
        }

        if (scene.Minute > (int)Dynadim_Value_Limits.MinuteMax || scene.Minute < 0)
        {
            throw new ArgumentException(
                                        string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureDynadimmerStrings.Script_Scene_Minute_Header,
                                                      FeatureDynadimmerStrings.Script_Scene_Times_label));
        }
    }
}
