/*
 * Reads and writes the per-channel dim settings of a numbered scene on a network node, and recalls
 * a scene, by handing lambdas to QueueActions or QueueAction instead of doing I/O directly. Both
 * bulk methods first clear the shared FeatureData table. A read pairs a command-entry write with a
 * one-byte read of the global memory bank; GroupsCountData decodes each reply through
 * _valuesReadBuffer and appends it as a row. A write encodes a channel's level and behaviour into
 * that same byte and commits it with a command entry, between an unlock and a lock of the bank.
 */
using FeatureGenerics;
using FeatureGenerics.Scripts;
using System;
using NetworkLayout;
using System.Collections.Generic;
using System.Linq;
using Utility;
using System.Data;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureActiLume.Scripts;

class ActiLumeWiredSceneFeature : FeatureScript
{
	// This lists the number of channels
	const int NUMBER_OF_CHANNELS	= 5;

	const UInt16 PRESET_CHANNEL_SETTINGS_MB            = 0x6444;
	const byte   PRESET_CONFIGURATION                  = 0x04;

	const UInt16 CONTROLS_COMMAND_ENTRY_MB            = 0x643D;
	const byte  PRESET_CHANNEL_SETTINGS_CMD            = 0x74;

    const int VM_DIM_BEHAVIOR_AUTO = 0x00;
    const int VM_DIM_BEHAVIOR_IGNORE = 0x01;
    const int VM_DIM_BEHAVIOR_MANUAL = 0x02;

    const int MB_DIM_BEHAVIOR_AUTO = 0xFE;
    const int MB_DIM_BEHAVIOR_IGNORE = 0xFF;

    /// <summary>
    /// Set once in the constructor; QueueSceneDataWrites uses it to decide how many channels it
    /// writes.
    /// </summary>
    readonly bool _fullFunctionality;
    /// <summary>
    /// Shared between the queued reads and GroupsCountData, which fills it from each reply and then
    /// replaces it, so every stored row gets its own object.
    /// </summary>
    private ActiLumeWiredSceneData _valuesReadBuffer;

	/// <summary>Constructor. Intialises the feature data member.</summary>
	/// <param name='commManager'>Instance of the communication manager to use for I/O.</param>
	/// <param name='fullFunctionality'>Whether the device supports full functionality</param>
	internal ActiLumeWiredSceneFeature(CommLayer.ICommunicationManager commManager, bool fullFunctionality) : base(commManager)
	{
        _fullFunctionality = fullFunctionality;

        // Two int columns; rows are added positionally by GroupValuesData, so their order there
        // must match this column order.
        var scenes = new System.Data.DataTable();
        scenes.Columns.Add(FeatureSet.ActiLumeWiredScene.GroupDimBehavior, typeof(int));
        scenes.Columns.Add(FeatureSet.ActiLumeWiredScene.GroupDimLevel, typeof(int));

        this.FeatureData.Add(FeatureSet.ActiLumeWiredScene.Values, scenes);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { MemoryBank.GlobalMemoryBank };
    }

    #region Feature API functions

    /// <summary>
    /// Queues the reading of the dim settings of all channels for a scene.
    /// </summary>
    internal void QueueChannelSettings(int sceneNumber, NetworkNode node)
    {
        string tableName = FeatureSet.ActiLumeWiredScene.Values;

        // Clear the table
        FeatureData[tableName].Clear();

        // A fresh buffer per read run, so no values left over from an earlier run reach the first
        // reply.
        _valuesReadBuffer = new ActiLumeWiredSceneData();

        List<Action> actions = new List<Action>();

        for (int channel = 0; channel < NUMBER_OF_CHANNELS; channel = channel + 1)
        {
            // Copied per iteration because the lambdas run later and a for loop shares one
            // variable; without the copy every action would see the final value, 5, and pass
            // channel 6.
            var channel1 = channel + 1;
            actions.Add(() => WriteChannelSettings(channel1, sceneNumber, node));
            // Each channel's command entry is followed by a one-byte read whose reply is decoded
            // in GroupsCountData.
            actions.Add(() => ReadGroupsCount(node));
        }
        QueueActions(actions, tableName, CommLayerInterface.ReadWriteStatus.Read, node);
	}

	internal void QueueSceneDataWrites(List<ActiLumeWiredSceneData> sceneData, int sceneNumber, NetworkNode node)
	{
		if (sceneData == null)
			throw new ArgumentNullException(FeatureActiLume.Strings.Script_WriteScenes_SceneCopy);
		if (sceneData.Count != NUMBER_OF_CHANNELS)
			throw new ArgumentException(string.Format(FeatureActiLume.Strings.Script_WriteScenes_SceneCopyCount, NUMBER_OF_CHANNELS));

		// DimLevel has three allowed values, 0, 1 and 2, matching the three branches of the
		// encoding in WriteChannelSettings.
		if (sceneData.Any(d => d.DimLevel < 0 || d.DimLevel > 2))
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.Script_Feature_Dimlevel, SignificantValues.MinimumGroupDimLevel + " - " + SignificantValues.MaximumGroupDimLevel));
		if (sceneData.Any(d => d.DimBehavior < 0 || d.DimBehavior > ConstantTable.arr(21)))
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.Script_Feature_DimBehaviour, SignificantValues.MinimumDimBehaviour + " - " + SignificantValues.MaximumGroupDimBehaviour));

		// This name is used to identify this tables in the FeatureData dictionary that will be populated as we go
		string tableName = FeatureSet.ActiLumeWiredScene.Values;

        // Clear the table
        FeatureData[tableName].Clear();

        // Create a list of actions to write data to all channels
        var actions = new List<Action>();

        // A device without full functionality gets fewer channels written, but the list must still
        // hold NUMBER_OF_CHANNELS entries.
        int numberOfChannels = _fullFunctionality ? NUMBER_OF_CHANNELS : ConstantTable.arr(8);

        for (int channel = 0; channel < numberOfChannels; channel = channel + 1)
        {
            var channel1 = channel + 1;
            actions.Add(() => WriteChannelSettings(channel1, sceneNumber, node));
            // Taken from the list now, not inside the lambda, so each action keeps its own
            // channel's data.
            var thisSceneData = sceneData[channel];
            actions.Add(() => WriteChannelSettings(thisSceneData, channel1, sceneNumber, node));
        }
        QueueActions(actions, tableName, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void QueueSceneRecall(int sceneNumber, NetworkNode node)
    {
        // Scene number followed by a trailing byte of 2, where the other two callers of this
        // command send 0 or 1 in that position.
        byte[] parameters = { (byte)sceneNumber, 2 };
        string tableName = FeatureSet.ActiLumeWiredScene.Values;

        QueueAction(() => WriteCommandEntry(MemoryBank.CommandEntry, PRESET_CHANNEL_SETTINGS_CMD, parameters, node, true), tableName, CommLayerInterface.ReadWriteStatus.Reset, node);
    }

    #endregion Feature API functions

    #region Read Commands

    void ReadGroupsCount(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank.GlobalMemoryBank, (byte)ConstantTable.arr(8), 1, GroupsCountData, node);
    }

    /// <summary>Stores the scene values as a row in the table.
    /// </summary>
    /// <param name='actiLumeWiredSceneData'>The values to store.</param>
    void GroupValuesData(ActiLumeWiredSceneData actiLumeWiredSceneData)
    {
        // Get the reference to the table
        DataRowCollection dataRowCollection = this.FeatureData[FeatureSet.ActiLumeWiredScene.Values].Rows;

        // Add a new row storing the info
        dataRowCollection.Add(actiLumeWiredSceneData.DimLevel, actiLumeWiredSceneData.DimBehavior);
    }

    #endregion Read Commands

    #region Write Commands

    void WriteChannelSettings(ActiLumeWiredSceneData actiLumeWiredSceneData, int group, int sceneNumber, NetworkNode node)
    {
        // Work out the dim value to write
        byte DimLevel;
        // Levels 0 and 1 are sent as two fixed marker bytes, and level 2 sends the raw DimBehavior
        // value. GroupsCountData reverses this: for example, level 2 with behaviour 40 is written
        // as byte 40 and read back as level 2, behaviour 40, as long as 40 is neither marker
        // value.
        if (actiLumeWiredSceneData.DimLevel == 0)
            DimLevel = (byte)ConstantTable.arr(63);
        else if (actiLumeWiredSceneData.DimLevel == 1)
            DimLevel = (byte)ConstantTable.arr(20);
        else
            DimLevel = (byte)actiLumeWiredSceneData.DimBehavior;

        // The byte write and the command entry happen between this unlock and the lock below, and
        // the lock follows both.
        UnlockMemoryBank(MemoryBank.GlobalMemoryBank, node);

        // write the dim value to the global memory bank
        WriteMemoryBank(MemoryBank.GlobalMemoryBank, (byte)ConstantTable.arr(8), new[]{ DimLevel }, node);

        // Unlike the plain overload, the trailing byte is 1.
        byte[] param = { (byte)group, (byte)sceneNumber, 1 };
        WriteCommandEntry(MemoryBank.CommandEntry, PRESET_CHANNEL_SETTINGS_CMD, param, node, true);

        LockMemoryBank(MemoryBank.GlobalMemoryBank, node);
	}

	void WriteChannelSettings(int channel, int sceneNumber, NetworkNode node)
    {
        byte[] param = { (byte)(channel), (byte)sceneNumber, 0 };

        WriteCommandEntry(MemoryBank.CommandEntry, PRESET_CHANNEL_SETTINGS_CMD, param, node, true);
    }
    #endregion Write Commands

    #region Response Processing

    /// <summary>
    /// Replies from any other address are ignored, so only the one-byte read issued by
    /// ReadGroupsCount is decoded.
    /// </summary>
    void GroupsCountData(CommLayerInterface.CommunicationMessage message)
	{
        if (message.Addr != ConstantTable.arr(8))
			return;

		byte groupCount = message.Data[0];

		if (groupCount == ConstantTable.arr(63))
		{
			this._valuesReadBuffer.DimLevel = 0;
			this._valuesReadBuffer.DimBehavior = 0;
		}
		else if (groupCount == ConstantTable.arr(20))
		{
			this._valuesReadBuffer.DimLevel = 1;
			this._valuesReadBuffer.DimBehavior = 0;
		}
        else
		{
			this._valuesReadBuffer.DimLevel = 2;
			this._valuesReadBuffer.DimBehavior = groupCount;
		}
        GroupValuesData(this._valuesReadBuffer);

		// Replaced after each row is stored, so the next reply does not change the object that was
		// just added.
		this._valuesReadBuffer = new ActiLumeWiredSceneData();
	}

	#endregion Response Processing
}
