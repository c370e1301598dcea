using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureActiLume;
using FeatureActiLume.Scripts;
using FeatureGenerics.Scripts;
using FeatureGenerics;
using NetworkLayout;

using Utility;



internal class ActiLumeFeature : FeatureScript
{
    // ReSharper disable once InconsistentNaming
    private const int NUMBER_OF_CHANNELS = 5;
    private const ushort PRESET_CHANNEL_SETTINGS_MB = 0x6410;
    private const byte BASIC_PRESET_CONFIGURATION = 0x04;
    private const byte EXTENDED_PRESET_CONFIGURATION = 0x05;
    private const ushort CONTROLS_COMMAND_ENTRY_MB = 0x6402;
    private const byte PRESET_CHANNEL_SETTINGS_CMD = 0x74;
    private readonly bool _fullFunctionality;
    private ActiLumeSceneData _valuesReadBuffer;

    internal ActiLumeFeature(ICommunicationManager commManager, bool fullFunctionality) : base(commManager)
    {
        _fullFunctionality = fullFunctionality;
        var table = new DataTable();
        // The table columns match the row order that AddScene uses: dim level, daylight enable,
        // override.
        FeatureData.Add(FeatureSet.ActiLumeScene.Values, table);
        table.Columns.Add(FeatureSet.ActiLumeScene.GroupDimLevel, typeof(int));
        table.Columns.Add(FeatureSet.ActiLumeScene.GroupEnableDaylight, typeof(bool));
        table.Columns.Add(FeatureSet.ActiLumeScene.GroupOverrideDaylight, typeof(bool));
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { PRESET_CHANNEL_SETTINGS_MB };
    }

    /// <summary>
    /// Read all the data for a scene.
    /// </summary>
    /// <param name="sceneNumber">The number of the scene to read.</param>
    /// <param name="node">The node the command will be sent to.</param>
    internal void WriteScene(int sceneNumber, NetworkNode node)
    {
        string key = FeatureSet.ActiLumeScene.Values;
        // The table is cleared first so rows from an earlier scene do not mix with this scene's
        // five rows.
        FeatureData[key].Clear();
        //clear previous data
        _valuesReadBuffer = new ActiLumeSceneData();
        var actions = new List<Action>();
        for (int channel = 0; channel < NUMBER_OF_CHANNELS; channel++)
        {
            //need a local copy for the delegate
            int channelDup = channel + 1;
            actions.Add(() => ReadSceneData(channelDup, sceneNumber, node));
            // Reading 0x04 and then 0x05 after the channel is selected lets ReadPresetByte build
            // one row per channel.
            actions.Add(() => ReadDefaultSettings(node));
        }
        QueueActions(actions, key, ReadWriteStatus.Reading, node);
    }

    /// <summary>
    /// Write the data to all the Scenes passed in.
    /// </summary>
    /// <param name="sceneData">The list of data for the Scenes. Must contain the NUMBER_OF_CHANNELS amount of entries.</param>
    /// <param name="sceneNumber">The number of the scene to read.</param>
    /// <param name="node">The node the command be sent to.</param>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="sceneData" /> is null.</exception>
    /// <exception cref="ArgumentException">Thrown when sceneData does not contain NUMBER_OF_CHANNELS entries, and when any member
    /// of a member of sceneData has an invalid DimLevel value.</exception>
    internal void WriteScenes(List<ActiLumeSceneData> sceneData, int sceneNumber, NetworkNode node)
    {

        if (sceneData == null)
        {
            throw new ArgumentNullException("sceneData");
        }

        if (sceneData.Count != NUMBER_OF_CHANNELS)
        {
            throw new ArgumentException(string.Format(Strings.ActiLume_SceneDataMustHave_EntriesAmount, NUMBER_OF_CHANNELS));
        }
        // Only the 0-100 range is enforced here, although the message text shows 5-100.
        if (sceneData.Any(d => (d.GroupDimLevel < 0) || (d.GroupDimLevel > 100)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "GroupDimLevel", "5-100(%)"));
        }

        var key = FeatureSet.ActiLumeScene.Values;
        FeatureData[key].Clear();
        //clear previous data
        var actions = new List<Action>();
        //how many channels will be written to. there is no easy way to write only the available channels on a configuration however
        int channelLimit = _fullFunctionality ? NUMBER_OF_CHANNELS : BASIC_PRESET_CONFIGURATION;//channel amount for the preset config
        for (int channel = 0; channel < channelLimit; channel++)
        {//loop through the channels, queuing an action to write each one
            //need a local copy of the scene for the delegate
            ActiLumeSceneData thisSceneData = sceneData[channel];
            int channelDup = channel + 1;
            // Each channel is selected with a read command before its write, so the bytes written
            // land on that channel and scene.
            actions.Add(() => ReadSceneData(channelDup, sceneNumber, node));
            actions.Add(() => WriteSceneData(thisSceneData, channelDup, sceneNumber, node));
        }

        QueueActions(actions, key, ReadWriteStatus.Writing, node);
    }

    /// <summary>
    /// Queues the command entry that requests the data for that Scene.
    /// </summary>
    /// <param name="sceneNumber">The Scene of which to get the data.</param>
    /// <param name="node">The node the command be sent to.</param>
    internal void QueueSceneRead(int sceneNumber, NetworkNode node)
    {
        string key = FeatureSet.ActiLumeScene.Values;
        // The trailing 0x02 selects the request variant of the command entry for this scene.
        var parameters = new byte[] { (byte)sceneNumber, 0x02 };
        QueueAction(() => WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, PRESET_CHANNEL_SETTINGS_CMD, parameters, node, true), key, ReadWriteStatus.Reading, node);
    }

    private void AddScene(ActiLumeSceneData actiLumeSceneData)
    {
        FeatureData[FeatureSet.ActiLumeScene.Values].Rows.Add(actiLumeSceneData.GroupDimLevel, actiLumeSceneData.GroupEnableDaylight, actiLumeSceneData.GroupOverrideDaylight);
    }

    private void ReadDefaultSettings(NetworkNode node)
    {
        ReadMemoryBank(PRESET_CHANNEL_SETTINGS_MB, 0x04, 0x01, ReadPresetByte, node);
        ReadMemoryBank(PRESET_CHANNEL_SETTINGS_MB, 0x05, 0x01, ReadPresetByte, node);
    }

    private void WriteSceneData(ActiLumeSceneData actiLumeSceneData, int group, int sceneNumber, NetworkNode node)
    {

        var daylightBit = (byte)(actiLumeSceneData.GroupEnableDaylight ? 0x01 : 0x00);
        // Shifts the dim level into bits 1-7 so bit 0 can carry the daylight flag, e.g. level 50
        // with daylight gives (50 << 1) | 1 = 101 (0x65). Levels up to 127 fit; the cast drops any
        // higher bit.
        byte shiftedDimLevel = (byte)((actiLumeSceneData.GroupDimLevel) << 1);
        var finalDimLevelEntry = (byte)(daylightBit | shiftedDimLevel);
        var overrideEntry = (byte)(actiLumeSceneData.GroupOverrideDaylight ? 0x01 : 0x00);
        // The trailing 0x01 marks this command entry as a store of the channel's preset, while
        // ReadSceneData sends 0x00 with the same channel and scene.
        var parameters = new byte[] { (byte)group, (byte)sceneNumber, 0x01 };

        // The management bank is unlocked before the two preset bytes are written and locked again
        // only after the command entry, so the command runs while the new bytes are in place.
        UnlockMemoryBank(PRESET_CHANNEL_SETTINGS_MB, node);
        WriteMemoryBank(PRESET_CHANNEL_SETTINGS_MB, 0x04, new byte[] { finalDimLevelEntry }, node);
        WriteMemoryBank(PRESET_CHANNEL_SETTINGS_MB, 0x05, new byte[] { overrideEntry }, node);
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, PRESET_CHANNEL_SETTINGS_CMD, parameters, node, true);
        LockMemoryBank(PRESET_CHANNEL_SETTINGS_MB, node);
    }

    private void ReadPresetByte(CommunicationMessage message)
    {
        byte checkAddress = message.Addr;
        if (checkAddress == 0x04)
        {
            byte data = message.Data[0];
            // Reverses the write packing: bits 1-7 are the dim level, so 0x65 reads back as 50
            // with daylight on.
            _valuesReadBuffer.GroupDimLevel = (data & 0xFE) >> 1;
            _valuesReadBuffer.GroupEnableDaylight = (data & 0x01) == 0x01;
            return;
        }
        // Address 0x05 is read last for each channel, so only this branch completes a row; a reply
        // from any other address is ignored.
        if (checkAddress != 0x05)
            return;
        byte overrideData = message.Data[0];
        _valuesReadBuffer.GroupOverrideDaylight = (overrideData & 0x01) == 0x01;
        // One table row is added per channel, in the order the replies arrive, which holds only
        // while the 0x04 reply comes before the 0x05 reply.
        AddScene(_valuesReadBuffer);
        // A fresh buffer keeps the next channel from inheriting this channel's dim level if its
        // 0x04 reply is not handled.
        _valuesReadBuffer = new ActiLumeSceneData();
    }

    private void ReadSceneData(int channel, int sceneNumber, NetworkNode node)
    {
        var parameters = new byte[] { (byte)channel, (byte)sceneNumber, 0x00 };
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, PRESET_CHANNEL_SETTINGS_CMD, parameters, node, true);
    }
}
