/*
 * Stores a dimmer schedule and settings in a node's memory banks: four time-sorted scene slots in
 * 0x5F, the midnight line in 0x60, and the time-based and override flags in 0x61. Each write is
 * wrapped in unlock and lock calls. For scenes, the unlock on slot 0 and the lock on slot 3
 * bracket a queued list of slot writes. Reads run through callbacks that rebuild the values, and
 * scene replies are counted until all four slots have answered.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureDynadimmer;
using FeatureGenerics;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DynadimSceneStore : DynadimFeatureBase
{
	public override List<UInt16> UsedMemoryBanks()
	{
		return new List<UInt16>
		{
			0x5F,
			0x60,
			0x61
		};
	}

	public override void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		List<Action> actions = new List<Action>();
		// Sorting by hour and then minute sets the slot order. The Select builds new scene
		// objects, so the 0.7 scaling below changes these copies and not the caller's scenes.
		List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();
		int sceneCounter = 0;
		foreach (var scene in sortedScenes)
		{
			// Checks throw before QueueActions runs, so one bad scene queues none of the writes.
			if (scene.Hour < 0 || scene.Hour > 23)
			{
				throw new ArgumentException(
					string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Utility.FeatureSet.Tags.CLOCK, "0-23"));
			}
			if (scene.Minute < 0 || scene.Minute > 145)
			{
				throw new ArgumentException(
					string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Utility.FeatureSet.Tags.MINUTES, "0-145"));
			}
			if (scene.DimLevel < 0 || scene.DimLevel > 150)
			{
				throw new ArgumentException(
					string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Utility.FeatureSet.Tags.LEVEL, "0-150"));
			}
			DynadimScriptScene sceneToWrite = scene;
			// Example: level 100 is stored as 70, and the top value 150 as 105.
			sceneToWrite.DimLevel = (int)System.Math.Round(scene.DimLevel * 0.7);
			// Each lambda gets its own copy of the index, since capturing sceneCounter would give
			// every queued write its final value.
			int sceneIndex = sceneCounter;
			actions.Add(() => WriteScene(sceneToWrite, sceneIndex, node, maxNumberOfScenes));

			sceneCounter = sceneCounter + 1;
		}

		// The device always holds four slots, so unused ones repeat the last sorted scene. An
		// empty list has no scene to repeat, so no padding is queued for it.
		while (sceneCounter < 4 && sortedScenes.Count > 0)
		{
			int sceneIdex = sceneCounter;
			// This is the last scene as scaled above, so padding slots store its 0.7-scaled
			// level.
			DynadimScriptScene sceneToWrite2 = sortedScenes.Last();
			actions.Add(() => WriteScene(sceneToWrite2, sceneIdex, node, maxNumberOfScenes));

			sceneCounter = sceneCounter + 1;
		}

		QueueActions(actions, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.Writing, node);
	}

	public override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
	{
		// A slot holds hour, minute and stored level, then three zero bytes.
		byte[] sceneWrite = new byte[6]
		{
			(byte)scene.Hour,
			(byte)scene.Minute,
			(byte)scene.DimLevel,
			0,
			0,
			0
		};

		//Unlock
		if (sceneNumber == 0)
		{
			// Unlocking at slot 0 and locking after slot 3 relies on slots being written in order,
			// as WriteScenes queues them.
			UnlockMemoryBank((UInt16)0x5F, node);
		}

		//Write
		if (sceneNumber > 3) return;
		// Scenes past the fourth return before writing, so they never reach the device.
		WriteMemoryBank((UInt16)0x5F, _sceneAddr[sceneNumber], (byte[])sceneWrite, node);

		//Lock
		if (sceneNumber == 3)
		{
			LockMemoryBank((UInt16)0x5F, node);
		}
	}

	internal void ClearOverride(NetworkNode node)
	{
		// The cached table is emptied so that the row added by OnOverrideRead becomes its only
		// content.
		FeatureData[FeatureSet.DynadimLed.Override].Clear();
		QueueAction(() => { ReadOverride(node); }, FeatureSet.DynadimLed.Override, ReadWriteStatus.Reading, node);
	}

	internal void SetOverride(bool enabled, NetworkNode node)
	{
		FeatureData[FeatureSet.DynadimLed.Override].Clear();
		QueueAction(() => WriteOverride(enabled, node), FeatureSet.DynadimLed.Override, ReadWriteStatus.Writing, node);
	}

	#region Read

	protected override void ReadDimmerCommand(NetworkNode node)
	{
		ReadCommand(0x2, (message) => OnModeRead(message, node), node);
	}

	protected override void ReadMidnightLine(NetworkNode node)
	{
		ReadMemoryBank(0x60, 26, 2, OnMidnightLineRead, node);
	}

	protected override void ReadTimeBasedFlag(NetworkNode node)
	{
		ReadMemoryBank(0x61, 48, 0, OnTimeBasedFlagRead, node);
	}

	protected override void ReadSceneEntries(NetworkNode node, int maxNumberOfScenes)
	{
		// Resets the list and counter for the four replies that OnSceneRead collects.
		_scenes = new List<DynadimScriptScene>();
		_numberOfScenesRead = 0;
		for (int i = 0; i < 4; i++)
		{
			ReadMemoryBank(0x5F, _sceneAddr[i], 6, (message) => OnSceneRead(message, maxNumberOfScenes), node);
		}
	}
	#endregion



	#region Write

	protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
	{
		byte midMinute = (byte)midnightLine;
		// The 0x3F00 mask keeps six bits of the high byte, and the high byte is written first:
		// 0x0123 is stored as 0x01, 0x23.
		byte midnightLineByte1 = (byte)((midnightLine & 0x3F00) >> 8);

		//Unlock
		UnlockMemoryBank((UInt16)0x60, node);

		//Write
		WriteMemoryBank((UInt16)0x60, 26, new byte[2] { midnightLineByte1, midMinute }, node);

		//Lock
		LockMemoryBank((UInt16)0x60, node);
	}

	protected override void WriteTimeBasedFlag(bool timeBased, NetworkNode node)
	{
		byte[] data = new byte[1] { (byte)(timeBased ? 1 : 0) };

		//Unlock
		UnlockMemoryBank((UInt16)0x61, node);

		//Write
		WriteMemoryBank((UInt16)0x61, 48, (byte[])data, node);

		//Lock
		LockMemoryBank((UInt16)0x61, node);
	}
	#endregion



	protected override void OnModeRead(CommunicationMessage message, NetworkNode node)
	{
		SetMode(message.Data[0]);
	}

	protected override void OnMidnightLineRead(CommunicationMessage message)
	{
		// The bytes are swapped for BitConverter's host byte order on little-endian hardware, so
		// 0x01, 0x23 gives 0x0123, which is 291.
		var bytesToMakeInt = new byte[] { message.Data[1], message.Data[0] };
		SetMidnightLine((int)BitConverter.ToInt16(bytesToMakeInt, 0));
	}

	protected override void OnTimeBasedFlagRead(CommunicationMessage message)
	{
		// Only a stored 1 counts as set.
		SetTimeBased(message.Data[0] == 1);
	}

	protected override void OnSceneRead(CommunicationMessage message, int maxNumberOfScenes)
	{
		// Reverses the write scaling: a stored 70 gives 100, and 105 gives 150.
		int dimLevel = (int)System.Math.Round(message.Data[2] / 0.7);
		int hour, min;
		hour = message.Data[0];
		min = message.Data[1];

		if (_numberOfScenesRead == 0)
		{
			_scenes.Add(new DynadimScriptScene(0, dimLevel, hour, min));
		}
		else
		{
			DynadimScriptScene scene1 = new DynadimScriptScene(0, dimLevel, hour, min);
			// A scene equal to the previous one is dropped, which removes the padding copies that
			// WriteScenes stores. Fade is not stored, so it always reads as 0.
			if (!_scenes[_scenes.Count - 1].Equals(scene1))
			{
				_scenes.Add(scene1);
			}

		}

		_numberOfScenesRead++;
		// SetScenes runs only after the fourth reply.
		if (_numberOfScenesRead == 4)
		{
			SetScenes(_scenes, true);
		}
	}

	void ReadOverride(NetworkNode node)
	{
		ReadMemoryBank(0x61, 23, 0, OnOverrideRead, node);
	}

	void WriteOverride(bool enabled, NetworkNode node)
	{
		byte[] data = new byte[1] { (byte)(enabled ? 1 : 0) };

		//Unlock
		UnlockMemoryBank((UInt16)0x61, node);

		//Write
		WriteMemoryBank((UInt16)0x61, 23, (byte[])data, node);

		//Lock
		LockMemoryBank((UInt16)0x61, node);
	}

	void OnOverrideRead(CommunicationMessage message)
	{
		AddOverrideRow(message.Data[0] == 1);
	}

	void AddOverrideRow(bool enabled)
	{
		FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(new object[] { enabled });
	}
}
