/*
 * Reads and writes a dimming schedule, a midnight line value, an enabled flag and an override flag
 * on a network node through three memory banks. Reads are sent as memory-bank or command requests,
 * and the callbacks decode each reply and report the value. Writes wrap each memory-bank write in
 * an unlock and a lock of that bank. Scene reads share _numberOfScenesRead and _scenes between
 * ReadScenes and OnSceneReceived, so ReadScenes must reset them before its four replies arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;
using static FeatureGenerics.FeatureGenericStrings;

internal partial class DynadimmerSceneController : CommandFeatureBase
{
    public override List<ushort> UsedMemoryBanks() => new List<ushort>() { (ushort)MemoryBanks.DYNADIM_SCENES, (ushort)MemoryBanks.DYNADIM_SETTING, (ushort)MemoryBanks.DYNADIM_FUNCTION };

	#region Device Interaction

	#region Read
	protected override void RequestSceneStatus(NetworkNode node)
	{
		ReadCommand(ConstantTable.Get(98), message => OnStatusReceived(message, node), node);
	}

	protected override void ReadMidnightLine(NetworkNode node)
	{
        ReadMemoryBank((ushort)MemoryBanks.DYNADIM_SETTING, 26, 2, OnMidnightLineReceived, node);
	}

	protected override void ReadEnabledFlag(NetworkNode node)
	{
        ReadMemoryBank((ushort)MemoryBanks.DYNADIM_FUNCTION, 48, 1, OnEnabledFlagReceived, node);
	}

	protected override void ReadScenes(NetworkNode node, int maxNumberOfScenes)
    {
        int i;

        // Resets the shared counter and list so that OnSceneReceived can count exactly four
        // replies for this read.
        _numberOfScenesRead = 0;

        _scenes = new List<DynadimScriptScene>();

        for (i = 0; i < 4; i++)
        {
            // Each slot is six bytes: hour, minute, dim level, then three bytes that WriteScene
            // leaves at zero.
            ReadMemoryBank((ushort)MemoryBanks.DYNADIM_SCENES, _sceneAddr[i], 6, message => OnSceneReceived(message, maxNumberOfScenes), node);
        }
    }

	internal void QueueOverrideRead(NetworkNode node)
	{
		// Clears old rows so the Override callback leaves only the fresh result in the table.
		FeatureData[FeatureSet.DynadimLed.Override].Clear();

		QueueAction(() => ReadLedType(node), FeatureSet.DynadimLed.Override, ReadWriteStatus.Read, node);
	}
    #endregion

	#region Write
	public override void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		var actions = new List<Action>();

		// Sorts by time of day and copies each scene, so the scaling below does not change the
		// caller's objects.
		var orderedScenes = scenes.OrderBy(scene => scene.Hour).ThenBy(scene => scene.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();

		var sceneIndex = 0;

		foreach (var scene in orderedScenes)
		{
			if (scene.Hour < 0 || scene.Hour > 23)
				throw new ArgumentException(string.Format(Script_FeatureValueNotWithinRange, StringTable.Get(25369), StringTable.Get(25374)));

			if (scene.Minute < 0 || scene.Minute > 59)
				throw new ArgumentException(string.Format(Script_FeatureValueNotWithinRange, StringTable.Get(25347), StringTable.Get(25354)));

			if (scene.DimLevel < 0 || scene.DimLevel > 100)
				throw new ArgumentException(string.Format(Script_FeatureValueNotWithinRange, StringTable.Get(25359), StringTable.Get(25592)));

			var sceneToWrite = scene;
			// Copies the loop counter into a local so each queued lambda keeps its own slot
			// number.
			var index = sceneIndex;

			// Converts a percentage to a byte range, for example 50 * 2.55 = 127.5, which
			// Math.Round rounds to even, giving 128.
			sceneToWrite.DimLevel = (int)Math.Round(scene.DimLevel * 2.55);

			actions.Add(() => WriteScene(sceneToWrite, index, node, maxNumberOfScenes));

			sceneIndex++;
		}

		// Fills any unused slots up to four with the latest scene. OnSceneReceived later drops
		// these repeats. An empty list makes Last() throw InvalidOperationException.
		while (sceneIndex < 4)
		{
			var lastScene = orderedScenes.Last();
			var index = sceneIndex;

			actions.Add(() => WriteScene(lastScene, index, node, maxNumberOfScenes));

			sceneIndex++;
		}

		QueueActions(actions, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.Write, node);
	}

	public override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
	{
		var data = new byte[6];

		data[0] = (byte)scene.Hour;
		data[1] = (byte)scene.Minute;
		data[2] = (byte)scene.DimLevel;

		// Unlocking at slot 0 and locking at slot 3 relies on the slots being written in order
		// from 0 to 3.
		if (sceneNumber == 0)
			UnlockMemoryBank((ushort)MemoryBanks.DYNADIM_SCENES, node);

		// Slots past the fourth are ignored, so only the four earliest scenes are stored.
		if (sceneNumber > 3)
			return;

		WriteMemoryBank((ushort)MemoryBanks.DYNADIM_SCENES, _sceneAddr[sceneNumber], data, node);

		if (sceneNumber == 3)
			LockMemoryBank((ushort)MemoryBanks.DYNADIM_SCENES, node);
	}

	protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
	{
		// Stores the value high byte first. For example, 300 (0x012C) becomes {0x01, 0x2C}.
		var errorLevel = (byte)(((uint)(midnightLine >> 8)) & 0xFF);

		var byteValue = (byte)midnightLine;

		var data = new byte[]
		{
			errorLevel,
			byteValue
		};

        UnlockMemoryBank((ushort)MemoryBanks.DYNADIM_SETTING, node);
        WriteMemoryBank((ushort)MemoryBanks.DYNADIM_SETTING, 26, data, node);
        LockMemoryBank((ushort)MemoryBanks.DYNADIM_SETTING, node);
    }

	protected override void WriteEnabledFlag(bool timeBased, NetworkNode node)
	{
		var data = new byte[1]
		{
			(byte)(timeBased ? 1 : 0)
		};

        UnlockMemoryBank((ushort)MemoryBanks.DYNADIM_FUNCTION, node);
        WriteMemoryBank((ushort)MemoryBanks.DYNADIM_FUNCTION, 48, data, node);
        LockMemoryBank((ushort)MemoryBanks.DYNADIM_FUNCTION, node);
    }

	internal void QueueOverrideWrite(bool enabled, NetworkNode node)
	{
		FeatureData[FeatureSet.DynadimLed.Override].Clear();

		QueueAction(() => WriteLedType(enabled, node), FeatureSet.DynadimLed.Override, ReadWriteStatus.Write, node);
	}
	#endregion

	#endregion

	#region Process Responses

	#region Read Responses
	protected override void OnStatusReceived(CommunicationMessage message, NetworkNode node)
	{
        ReportValue((int)message.Data[0]);
	}

	protected override void OnMidnightLineReceived(CommunicationMessage message)
	{
		// Swaps the two bytes into the order BitConverter.ToInt16 expects on a little-endian
		// machine, so {0x01, 0x2C} reads back as 300.
		var data = new byte[]
		{
			message.Data[1],
			message.Data[0]
		};

        TCurveMidnight(BitConverter.ToInt16(data, 0));
	}

	protected override void OnEnabledFlagReceived(CommunicationMessage message)
	{
        ReportValue(message.Data[0] == 1);
	}

	protected override void OnSceneReceived(CommunicationMessage message, int maxNumberOfScenes)
	{
		// Round to fix scaling errors
		var dimLevel = (int)Math.Round(message.Data[2] / 2.55);

        var NewScene = new DynadimScriptScene(0, dimLevel, message.Data[0], message.Data[1]);

		// Skips a scene that equals the last one kept, which collapses the padding written by
		// WriteScenes.
		if(_numberOfScenesRead == 0)
			_scenes.Add(NewScene);
		else if(!_scenes[_scenes.Count - 1].Equals(NewScene))
			_scenes.Add(NewScene);
		_numberOfScenesRead++;

		// Reports the list only after all four slot replies have been counted.
		if (_numberOfScenesRead == 4)
			ReportValue(_scenes, true);
	}
	#endregion
	#endregion

	#region Device Specific Functions

	#region Read
	private void ReadLedType(NetworkNode node)
	{
        ReadMemoryBank((ushort)MemoryBanks.DYNADIM_FUNCTION, (byte)ConstantTable.Get(23), 1, Override, node);
	}
	#endregion

	#region Write
	private void WriteLedType(bool enabled, NetworkNode node)
	{
		var data = new byte[1]
		{
			(byte)(enabled ? 0 : 1)
		};

        UnlockMemoryBank((ushort)MemoryBanks.DYNADIM_FUNCTION, node);
        WriteMemoryBank((ushort)MemoryBanks.DYNADIM_FUNCTION, (byte)ConstantTable.Get(23), data, node);
        LockMemoryBank((ushort)MemoryBanks.DYNADIM_FUNCTION, node);
	}
	#endregion

	#region Helper Functions
	private void Override(CommunicationMessage message)
	{
		Override(message.Data[0] == 0);
	}

	private void Override(bool enabled)
	{
		// Adds one row holding the decoded flag. The queue methods clear this table beforehand.
		FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(enabled);
	}
	#endregion

	#endregion
}
