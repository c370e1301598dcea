/*
 * Reads and writes the timed dimming scenes of a dimmer node, each stored as a 7-byte record in
 * the virtual-device memory bank. Reads are queued through ResetScenes, and ProcessSceneRecords
 * decodes the reply into scene objects and then into rows of the shared Scenes feature table.
 * Writes are queued through SetScenes. UploadScenes validates every scene, unlocks the bank,
 * writes the scene count, pads the list with empty markers, sorts it by time and writes each
 * record, then locks the bank again. Building the manager adds a ConfigurationValid column to the
 * scenes table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureDynadimmer;
using NetworkLayout;

internal class DynadimSceneManager : DynadimmerSceneController
{
    /// <summary>
    /// Bytes per scene record: hour, minute and dim level, then fade and CCT as two big-endian
    /// bytes each.
    /// </summary>
    private const int SceneLengthBytes = 7;

    internal DynadimSceneManager(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        System.Data.DataTable scenesTable = FeatureData[Utility.FeatureSet.Dynadim.Scenes];
        // Adds the extra column that WriteSceneRows fills last in each row, and the table is then
        // stored back under the same key.
        scenesTable.Columns.Add(FeatureGenerics.FeatureDataConfigDeviceGenerics.ConfigurationValid, typeof(int));
        FeatureData[Utility.FeatureSet.Dynadim.Scenes] = scenesTable;
    }

    public void ResetScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // Rows are cleared before the read is queued, so the table shows only what the new read
        // produces.
        FeatureData[Utility.FeatureSet.Dynadim.Scenes].Clear();
        QueueAction(() => InitializeSceneRetrieval(node, maxNumberOfScenes), Utility.FeatureSet.Dynadim.Scenes, CommLayerInterface.ReadWriteStatus.Reading, node);
    }

    protected override void InitializeSceneRetrieval(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // start with a clean list of scenes for this dimmer
        _scenes = new List<DynadimScriptScene>();
        // ProcessSceneRecords appends decoded scenes to this fresh _scenes list.
        ReadSceneRecords(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Requests SceneCount records in one read starting at StartOfSequence, so 5 scenes read 35
    /// bytes. The length is cast to a byte.
    /// </summary>
    protected override void QueueSceneRetrieval(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // request reading memory location
        ReadMemoryBank((ushort)CommLayerInterface.eMEMORY_BANK.VIRTUAL_DEVICE,
            (byte)CommLayerInterface.eRegister_offsets_virtual_device.StartOfSequence,
            (byte)(SceneLengthBytes * SceneCount),
            message => ProcessSceneRecords(message, maxNumberOfScenes), node);
    }

    public override void WriteSceneData(FeatureDynadimmer.DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // Records are packed back to back, so scene 2 starts 14 bytes past StartOfSequence. The
        // sum is cast to a byte.
        byte sceneAddress = (byte)((int)CommLayerInterface.eRegister_offsets_virtual_device.StartOfSequence +
                                   (sceneNumber * SceneLengthBytes));
        byte[] sceneBytes = new byte[SceneLengthBytes];
        sceneBytes[0] = (byte)(scene.Hour & 0xFF);
        sceneBytes[1] = (byte)(scene.Minute & 0xFF);
        sceneBytes[2] = (byte)(scene.DimLevel & 0xFF);
        // Fade and CCT are written high byte first, so a fade of 25500 (0x639C) becomes 0x63,
        // 0x9C, which matches how ProcessSceneRecords rebuilds them.
        sceneBytes[3] = (byte)(scene.Fade >> 8 & 0xFF);
        sceneBytes[4] = (byte)(scene.Fade & 0xFF);
        sceneBytes[5] = (byte)(scene.Cct >> 8 & 0xFF);
        sceneBytes[6] = (byte)(scene.Cct & 0xFF);
        WriteMemoryBank((ushort)CommLayerInterface.eMEMORY_BANK.VIRTUAL_DEVICE,
           sceneAddress, sceneBytes, node);
    }

    public override void SetScenes(List<FeatureDynadimmer.DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => UploadScenes(scenes, node, maxNumberOfScenes), Utility.FeatureSet.Dynadim.Scenes, CommLayerInterface.ReadWriteStatus.Writing, node);
    }

    protected override void UploadScenes(List<FeatureDynadimmer.DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        foreach (DynadimScriptScene scene in scenes)
        {
            // Validation runs before anything is sent, so an out-of-range scene throws
            // ArgumentException before the bank is unlocked.
            ValidateScene(scene);
        }

        UnlockMemoryBank((ushort) CommLayerInterface.eMEMORY_BANK.VIRTUAL_DEVICE, node);

        int originalSceneCount = scenes.Count;
        // The count written is the caller's count, taken before padding adds filler entries, and
        // it is cast to a byte.
        WriteNumberOfScenes(originalSceneCount, node);

        // this is required to clear remaining scenes on the device. Otherwise on sends less scenes, remaining scenes will stay on the unit
        for (int s = originalSceneCount; s < 5; s++)
        {
            // Filler scenes use hour and minute 0xFF, the values ProcessSceneRecords treats as
            // empty slots. With an hour of 255 they sort after every valid scene. These entries
            // are added to the caller's own list.
            scenes.Add(new DynadimScriptScene(0, 100, 0xFF, 0xFF, 0xFFFF, 0));
        }

        FeatureData[Utility.FeatureSet.Dynadim.Scenes].Rows.Clear();
        // Sort scenes based on Hour and Minute
        var sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        // Slots are written in time order, so slot indices follow the sorted list rather than the
        // caller's order.
        for (int i = 0; i < sortedScenes.Count; i++)
        {
            int index = i;
            SetScene(sortedScenes[index], index, node, maxNumberOfScenes);
        }

        LockMemoryBank((ushort)CommLayerInterface.eMEMORY_BANK.VIRTUAL_DEVICE, node);
    }

    private void WriteNumberOfScenes(int scenesCount, NetworkLayout.NetworkNode node)
    {
        // write command to number of scenes register
        byte[] numOfSceneBytes = new byte[1];
        numOfSceneBytes[0] = (byte) scenesCount;
        WriteMemoryBank((ushort)CommLayerInterface.eMEMORY_BANK.VIRTUAL_DEVICE,
            (byte) CommLayerInterface.eRegister_offsets_virtual_device.ptrNumScenes,
            numOfSceneBytes, node);
    }

    protected override void ProcessSceneRecords(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
    {
        // A device that reports more scenes than maxNumberOfScenes is not decoded. Whatever
        // _scenes already holds is still written, flagged invalid.
        bool validConfiguration = !(SceneCount > maxNumberOfScenes);
        if (validConfiguration)
        {
            int offset = 0;
            for (int sceneIndex = 0; sceneIndex < SceneCount; sceneIndex++)
            {
                int hour = message.Data[offset];
                int minute = message.Data[offset + 1];
                int dimLevel = message.Data[offset + 2];
                // Two-byte fields are big-endian, so bytes 0x01 and 0x2C give 300.
                int fade = (message.Data[offset + 3] << 8) + message.Data[offset + 4];
                int cct = (message.Data[offset + 5] << 8) + message.Data[offset + 6];

                // empty slots are skipped
                if (hour != 0xFF && minute != 0xFF)
                {
                    // A slot is dropped if either its hour or its minute is 0xFF. Kept scenes
                    // carry their device slot index.
                    _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, cct, sceneIndex));
                }
                // The offset also advances for skipped slots, which keeps later records aligned.
                offset += SceneLengthBytes;
            }
        }

        WriteSceneRows(_scenes, validConfiguration);
    }

    /// <summary>
    /// Appends one row per scene and never clears the table itself.
    /// </summary>
    public void WriteSceneRows(List<FeatureDynadimmer.DynadimScriptScene> scenes, bool configurationValid)
    {
        // convert all scenes to data rows
        foreach (DynadimScriptScene scene in scenes)
        {
            // Values must follow the table's column order, with the configuration flag placed
            // last, after CCT.
            FeatureData[Utility.FeatureSet.Dynadim.Scenes].Rows.Add(new object[]
                    {
                        scene.Fade,
                        scene.DimLevel,
                        scene.Hour,
                        scene.Minute,
                        scene.Cct,
                        configurationValid

                    });
        }

    }


    /// <summary>
    /// Validate a single scene row within grid
    /// </summary>
    protected void ValidateScene(DynadimScriptScene scene)
    {
        // check the fields match the constraints on the device, otherwise trow an exception
        if (scene.Fade < 0 || scene.Fade > 25500)
        {
            // Fade must lie in 0..25500 inclusive, while the message text shows the range as
            // 0-25.5.
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureGenerics.FeatureGenericStrings.Script_FadeTime_s,
                                                      "0-25.5"));
        }
        // A dim level of 0 is rejected, so the accepted range is 1..100.
        if (scene.DimLevel < 1 || scene.DimLevel > 100)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureGenerics.FeatureGenericStrings.Script_DimLevel_One_To_100,
                                                      "1-100"));
        }
        // Only hours 0..23 and minutes 0..59 pass, so the 0xFF empty markers cannot be uploaded as
        // real scenes.
        if (scene.Hour > 23 || scene.Hour < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureGenerics.FeatureGenericStrings.Script_Hour,
                                                      "0-23"));
        }
        if (scene.Minute > 59 || scene.Minute < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureGenerics.FeatureGenericStrings.Script_Minute,
                                                      "0-59"));
        }
    }

}
