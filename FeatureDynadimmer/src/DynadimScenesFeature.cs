/*
 * Reads and writes a node's dynadimmer scene table and mirrors the scenes into the Scenes feature
 * DataTable, with a colour temperature (Cct) column added. Reads are queued: BeginSceneReset
 * clears the table and queues RequestSceneList, which resets the shared _scenes list.
 * HandleSceneEntryRead then decodes one block read of StoredSceneCount entries into _scenes and
 * adds them as rows. Writes are queued through SetScenes, and SaveSortedScenes validates, unlocks
 * the bank, writes the count, then pads, sorts and writes every entry before locking again.
 */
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

internal class DynadimScenesFeature : DynadimmerFeature2
{
    #region Feature Initialisation

    internal DynadimScenesFeature(ICommunicationManager commManager) : base(commManager)
    {
        var scriptTable = FeatureData[FeatureSet.Dynadim.Scenes];

        // Cct is appended after the base columns, so FillSceneRows passes it as the last
        // positional value.
        scriptTable.Columns.Add("Cct", typeof(int));

        FeatureData[FeatureSet.Dynadim.Scenes] = scriptTable;
    }

    #endregion Feature Initialisation

    public void BeginSceneReset(NetworkNode node, int maxNumberOfScenes)
    {
        FeatureData[FeatureSet.Dynadim.Scenes].Clear();

        QueueAction(() => RequestSceneList(node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
    }

    protected override void RequestSceneList(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimScriptScene>();

        ReadScenesFromMemory(node, maxNumberOfScenes);
    }

    protected override void ReadSceneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        // The read covers StoredSceneCount back-to-back entries in one request; the length is cast
        // to byte, so a total above 255 wraps.
        ReadMemoryBank(DM_SCENES_MEMORY_BANK, DM_SCENES_MEMORY_BANK_ADDRESS, (byte)(DM_SCENE_CONTENT_SIZE * StoredSceneCount), (message) => HandleSceneEntryRead(message, maxNumberOfScenes), node);
    }

    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        var data = new byte[DM_SCENE_CONTENT_SIZE];

        // Entries sit back to back from the bank address, so scene 2 starts two entry sizes past
        // it; the byte cast wraps large offsets.
        var address = (byte)(DM_SCENES_MEMORY_BANK_ADDRESS + (sceneNumber * DM_SCENE_CONTENT_SIZE));

        data[DM_SCENE_MINUTE_BYTE] = (byte)(scene.Minute & 0xFF);
        data[DM_SCENE_HOUR_BYTE] = (byte)(scene.Hour & 0xFF);
        data[DM_SCENE_DIM_LEVEL_BYTE] = (byte)(scene.DimLevel & 0xFF);
        data[DM_SCENE_FADE_LSB_BYTE] = (byte)(scene.Fade & 0xFF);
        // Fade is stored little-endian: 1000 (0x03E8) gives LSB 0xE8 and MSB 0x03.
        data[DM_SCENE_FADE_MSB_BYTE] = (byte)((scene.Fade >> 0x08) & 0xFF);
        data[DM_SCENE_COLOUR_TEMPERATURE_LSB_BYTE] = (byte)((scene.Cct) & 0xFF);
        data[DM_SCENE_COLOUR_TEMPERATURE_MSB_BYTE] = (byte)((scene.Cct >> 0x08) & 0xFF);

        WriteMemoryBank(DM_SCENES_MEMORY_BANK, address, data, node);
    }

    public override void SetScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => SaveSortedScenes(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
    }

    protected override void SaveSortedScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // Validation runs before the bank is unlocked, so one out-of-range scene throws before
        // anything is written.
        foreach (var scene in scenes) ValidateScene2(scene);

        // First we have to unlock dynadimmer memory bank
        UnlockMemoryBank(DM_SCENES_MEMORY_BANK, node);

        var scenesCount = scenes.Count;

        // The stored count is the caller's count before padding, so filler entries are not
        // counted.
        WriteScenesCountTotal(scenesCount, node);

        // Pads the caller's own list up to DM_SCENES_COUNT; a longer list is left as is and every
        // entry is written.
        for (; scenesCount < DM_SCENES_COUNT; ++scenesCount)
        {
            // Arguments follow the order used on read (fade, dim level, hour, minute, Cct, scene
            // number). The filler hour of 104 sorts after any valid hour, so real scenes take the
            // lowest slots.
            scenes.Add(new DynadimScriptScene(0, 85, 104, 104, 4, 0));
        }

        // Only rows are cleared here; the table is refilled on the next read.
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        var sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int sceneNumber = 0; sceneNumber < sortedScenes.Count; ++sceneNumber)
        {
            WriteSceneEntry(sortedScenes[sceneNumber], sceneNumber, node, maxNumberOfScenes);
        }

        LockMemoryBank(DM_SCENES_MEMORY_BANK, node);
    }

    private void WriteScenesCountTotal(int scenesCount, NetworkNode node)
    {
        var bank = DM_SCENES_MEMORY_BANK;
        // The scene count lives at fixed offset 0x08 in the scene bank, as one byte.
        var address = (byte)0x08;
        var data = new byte[1] { (byte)scenesCount };

        WriteMemoryBank(bank, address, data, node);
    }

    protected override void HandleSceneEntryRead(CommunicationMessage message, int maxNumberOfScenes)
    {
        // When the node holds more scenes than allowed, nothing is decoded, but FillSceneRows
        // still runs with false, adding any scenes already in _scenes.
        var validity = StoredSceneCount <= maxNumberOfScenes;

        if (validity)
        {
            for (int sceneNumber = 0, sceneIndex = 0; sceneNumber < StoredSceneCount; sceneNumber += 1, sceneIndex += DM_SCENE_CONTENT_SIZE)
            {
                var dimLevelByte = message.Data[DM_SCENE_DIM_LEVEL_BYTE + sceneIndex];
                var hourByte = message.Data[DM_SCENE_HOUR_BYTE + sceneIndex];
                var minuteByte = message.Data[DM_SCENE_MINUTE_BYTE + sceneIndex];
                // Rebuilds fade from its two bytes, the inverse of the split in WriteSceneEntry.
                var fadeByte = (message.Data[DM_SCENE_FADE_MSB_BYTE + sceneIndex] << 0x08) + message.Data[DM_SCENE_FADE_LSB_BYTE + sceneIndex];
                var colourTemperatureByte = (message.Data[DM_SCENE_COLOUR_TEMPERATURE_MSB_BYTE + sceneIndex] << 0x08) + message.Data[DM_SCENE_COLOUR_TEMPERATURE_LSB_BYTE + sceneIndex];

                // An entry is skipped if either its hour or its minute equals the deleted marker;
                // sceneNumber keeps the slot index, so numbers can have gaps.
                if (hourByte == DM_SCENE_DELETED_MINUTE) continue;
                if (minuteByte == DM_SCENE_DELETED_MINUTE) continue;

                var scene = new DynadimScriptScene(fadeByte, dimLevelByte, hourByte, minuteByte, colourTemperatureByte, sceneNumber);

                _scenes.Add(scene);
            }
        }

        FillSceneRows(_scenes, validity);
    }

    public void FillSceneRows(List<DynadimScriptScene> scenes, bool configurationValid)
    {
        foreach (var scene in scenes)
        {
            // Values are positional and must follow the table's column order.
            FeatureData[FeatureSet.Dynadim.Scenes].Rows.Add(scene.SceneNumber, scene.DimLevel, scene.Fade, scene.Hour, scene.Minute, configurationValid, scene.Cct);
        }
    }

    protected void ValidateScene2(DynadimScriptScene scene)
    {
        const int maxFade = 32000;

        // Each check accepts an inclusive range (fade 0 to 32000, dim level 0 to 255, hour 0 to
        // 23, minute 0 to 59) and throws ArgumentException otherwise.
        if (scene.Fade > maxFade || scene.Fade < 0) throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.Dynadim.Scene_Fade, $"{1} - {maxFade}"));
        if (scene.DimLevel > 255 || scene.DimLevel < 0) throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.Dynadim.Scene_DimLevel, $"{1} - {255}"));
        if (scene.Hour > 23 || scene.Hour < 0) throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.Dynadim.Scene_Hour, $"{0} - {23}"));
        if (scene.Minute > 59 || scene.Minute < 0) throw new System.ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.Dynadim.Scene_Minute, $"{0} - {59}"));
    }
}
