using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Provides a feature that allows a user to read and write dynadim schedules.
/// </summary>
internal class DynadimScenesFeature : DynadimmerFeatureBase
{

	/// <summary>
	/// <see cref="FeatureBase.UsedMemoryBanks"/>
	/// </summary>
	public override List<UInt16> UsedMemoryBanks()
	{
		return new List<ushort>() { 0x5F, 0x60, 0x61 };
	}

	/// <summary>
	/// Writes the dynad schedules to the host.
	/// </summary>
	/// <param name="scenes">The list of scenes to write to the devices.</param>
	/// <param name="node">The node.</param>
	/// <param name="maxNumberOfScenes">The maximum number of scenes to write.</param>
	public override void WriteDynadimScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		List<Action> actions = new List<Action>();
		// Steps are written in time order, so slot 0 always holds the earliest step and the device
		// sees a rising sequence.
		List<DynadimScriptScene> orderedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();
		int sceneIndex = 0;

		foreach (DynadimScriptScene s in orderedScenes)
		{
			var sceneToWrite = s;
			// Each lambda gets its own copy of the index; capturing sceneIndex itself would make
			// every queued write use its final value.
			var temp = sceneIndex;

			// Steps are checked as they are reached, so an out-of-range step throws before
			// anything is queued or written.
			if (s.Hour < 0 || s.Hour > 23)
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour", "23:59"));
			if (s.Minute < 0 || s.Minute > 59)
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute", "23:59"));
			if (s.DimLevel < 0 || s.DimLevel > 100)
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "DimLevel", "100"));

			var sceneModifed = sceneToWrite;
			// Percent is scaled to the 0..255 byte range the device stores; for example, 40% gives
			// 102 and 100% gives 255.
			sceneModifed.DimLevel = (int)Math.Round(sceneToWrite.DimLevel * 2.55);

			actions.Add(() => WriteSceneEntry(sceneModifed, temp, node, maxNumberOfScenes));
			sceneIndex += 1;
		}

		// The device always holds four steps. Unused slots repeat the latest step, so the level
		// stays unchanged for the rest of the profile. OnSceneRead folds these repeats back into
		// one step.
		for (; sceneIndex < 4; sceneIndex += 1)
		{
			var temp1 = sceneIndex;
			var sceneToWrite = orderedScenes.Last();

			actions.Add(() => WriteSceneEntry(sceneToWrite, temp1, node, maxNumberOfScenes));
		}

		// All entries are queued as one batch under the Scenes feature, so they run in slot order.
		QueueActions(actions, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.WriteWaitingVerification, node);
	}

	/// <summary>
	/// Builds the bytes to write a scene to a device.
	/// </summary>
	/// <param name="scene">The scene to write.</param>
	/// <param name="sceneNumber">The scene number to write.</param>
	/// <param name="node">The node.</param>
	/// <param name="maxNumberOfScenes">The maximum number of scenes to write.</param>
	public override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
	{
		byte[] bytesToWrite = new byte[6];
		bytesToWrite[0] = (byte)scene.Hour;
		bytesToWrite[1] = (byte)scene.Minute;
		bytesToWrite[2] = (byte)scene.DimLevel;

		// The bank is unlocked before slot 0 and locked again after slot 3. This relies on the
		// slots being written in order 0..3.
		if (sceneNumber == 0)
			UnlockMemoryBank(0x5F, node);

		// Slots above 3 have no address. They are skipped, but the unlock for slot 0 still
		// happens.
		if (sceneNumber > 3)
			return;

		WriteMemoryBank(0x5F, _sceneAddr[sceneNumber], bytesToWrite, node);

		if (sceneNumber == 3)
			LockMemoryBank(0x5F, node);
	}

	/// <summary>
	/// Clears the override data and queues a read of the override state.
	/// </summary>
	/// <param name="node">The node.</param>
	internal void RefreshOverride(NetworkNode node)
	{
		FeatureData[FeatureSet.DynadimLed.Override].Clear();
		QueueAction(() => ReadOverrideState(node), FeatureSet.DynadimLed.Override, ReadWriteStatus.ReadWaitingVerification, node);
	}

	/// <summary>
	/// Clears the override data and queues a write of the override state.
	/// </summary>
	/// <param name="enabled">If true the override is switched on.</param>
	/// <param name="node">The node.</param>
	internal void SetOverride(bool enabled, NetworkNode node)
	{
		FeatureData[FeatureSet.DynadimLed.Override].Clear();
		QueueAction(() => WriteOverrideState(enabled, node), FeatureSet.DynadimLed.Override, ReadWriteStatus.WriteWaitingVerification, node);
	}

	/// <summary>
	/// Asks the device for the number of scenes it holds.
	/// </summary>
	/// <param name="node">The node.</param>
	protected override void RequestSceneCount(NetworkNode node)
	{
		// Command 98 returns the number of steps held in its first data byte.
		ReadCommand(98, (message) => OnSceneCountRead(message, node), node);
	}

	/// <summary>
	/// Reads the midnight time reference from the device.
	/// </summary>
	/// <param name="node">The node.</param>
	protected override void ReadTimeBank(NetworkNode node)
	{
		ReadMemoryBank(0x60, 0x1A, 2, OnTimeBankRead, node);
	}

	/// <summary>
	/// Reads the flag that indicates if the scenes are time based.
	/// </summary>
	/// <param name="node">The node.</param>
	protected override void ReadTimeBasedMode(NetworkNode node)
	{
		ReadMemoryBank(0x61, 0x30, 1, OnTimeBasedModeRead, node);
	}

	/// <summary>
	/// Reads the dynad schedules from the device.
	/// </summary>
	/// <param name="node">The node.</param>
	/// <param name="maxNumberOfScenes">The maximum number of scenes to read.</param>
	protected override void ReadScenes(NetworkNode node, int maxNumberOfScenes)
	{
		// Clears the counter and list before the four reads, because OnSceneRead reports only when
		// it reaches the fourth reply.
		_numberOfScenesRead = 0;
		_scenes = new List<DynadimScriptScene>();

		for (int i = 0; i < 4; i += 1)
		{
			ReadMemoryBank(0x5F, _sceneAddr[i], 6, (m) => OnSceneRead(m, maxNumberOfScenes), node);
		}
	}

	/// <summary>
	/// Writes the midnight time reference to the device.
	/// </summary>
	/// <param name="midnightLine">The midnight time reference.</param>
	/// <param name="node">The node.</param>
	protected override void WriteTimeBank(int midnightLine, NetworkNode node)
	{
		// Stored big-endian: the high byte goes first. For example, 300 is written as 0x01 0x2C.
		// Only the low 16 bits are kept.
		byte high = (byte)(midnightLine >> 8 & 0xFF);
		byte low = (byte)midnightLine;
		byte[] data = new byte[2];
		data[0] = high;
		data[1] = low;

		// Every bank write is wrapped in unlock and lock, and in that order.
		UnlockMemoryBank(0x60, node);
		WriteMemoryBank(0x60, 0x1A, data, node);
		LockMemoryBank(0x60, node);
	}

	/// <summary>
	/// Sets a flag on the device that indicates if scripted (true) or manual (false) control.
	/// </summary>
	/// <param name="timeBased">If true on device becomes schedule based(scripted). False device is manual.</param>
	/// <param name="node">The node.</param>
	protected override void WriteDynadimScenesTime(bool timeBased, NetworkNode node)
	{
		var data = new byte[1];
		data[0] = (byte)(timeBased ? 1 : 0);

		UnlockMemoryBank(0x61, node);
		WriteMemoryBank(0x61, 0x30, data, node);
		LockMemoryBank(0x61, node);
	}

	/// <summary>
	/// Handles the number of scenes reported by the device.
	/// </summary>
	/// <param name="message">The message.</param>
	/// <param name="node">The node.</param>
	protected override void OnSceneCountRead(CommunicationMessage message, NetworkNode node)
	{
		ReportSceneCount((int)message.Data[0]);
	}

	/// <summary>
	/// Converts the bytes read from memory into the midnight time reference.
	/// </summary>
	/// <param name="message">The message.</param>
	protected override void OnTimeBankRead(CommunicationMessage message)
	{
		byte[] bytes = new byte[2];
		// Swaps the big-endian device bytes into the little-endian order that BitConverter expects
		// on Windows. 0x01 0x2C reads back as 300. Values from 0x8000 upward come back negative
		// because ToInt16 is signed.
		bytes[0] = message.Data[1];
		bytes[1] = message.Data[0];
		ReportTimeBank((int)BitConverter.ToInt16(bytes, 0));
	}

	/// <summary>
	/// Reads the device scenes time. true is timed scenes enabled.
	/// </summary>
	/// <param name="message">The message.</param>
	protected override void OnTimeBasedModeRead(CommunicationMessage message)
	{
		// Only a byte of exactly 1 counts as time-based; any other value reads as manual.
		ReportTimeBasedMode(message.Data[0] == 1);
	}

	/// <summary>
	/// Converts the bytes read from memory into script <see cref="DynadimScriptScene"/>.
	/// </summary>
	/// <param name="message">The message with the bytes to convert.</param>
	/// <param name="maxNumberOfScenes">The maximum number of scenes to read.</param>
	protected override void OnSceneRead(CommunicationMessage message, int maxNumberOfScenes)
	{
		// Reverses the write scaling. 102 gives 40, so a percent written and read back is
		// unchanged.
		int dim = (int)Math.Round(message.Data[2] / 2.55);
		int hour = message.Data[0];
		int minute = message.Data[1];

		DynadimScriptScene scene = new DynadimScriptScene(0, dim, hour, minute);
		// A step equal to the one before it is treated as padding and dropped. Four identical
		// slots therefore give a single step.
		if (_numberOfScenesRead == 0
			|| !_scenes[_scenes.Count - 1].Equals(scene))
			_scenes.Add(scene);

		_numberOfScenesRead += 1;
		// Reports only after all four replies arrive, so a lost reply means no report.
		if (_numberOfScenesRead == 4)
			ReportScenes(_scenes, true);
	}

	/// <summary>
	/// Reads the override state from the device.
	/// </summary>
	/// <param name="node">The node.</param>
	private void ReadOverrideState(NetworkNode node)
	{
		ReadMemoryBank(0x61, 0x17, 1, OnOverrideStateRead, node);
	}

	/// <summary>
	/// Writes the override state to the device.
	/// </summary>
	/// <param name="enabled">If true the override is switched on.</param>
	/// <param name="node">The node.</param>
	private void WriteOverrideState(bool enabled, NetworkNode node)
	{
		var data = new byte[1];
		// Inverted encoding: a byte of 0 means the override is on, and 1 means it is off.
		data[0] = (byte)(enabled ? 0 : 1);

		UnlockMemoryBank(0x61, node);
		WriteMemoryBank(0x61, 0x17, data, node);
		LockMemoryBank(0x61, node);
	}

	/// <summary>
	/// Reads the override state. A zero byte means the override is switched on.
	/// </summary>
	/// <param name="message">The message.</param>
	private void OnOverrideStateRead(CommunicationMessage message)
	{
		AddOverrideState(message.Data[0] == 0);
	}

	/// <summary>
	/// Adds the override state to the feature data.
	/// </summary>
	/// <param name="enabled">if set to <c>true</c> the override is switched on.</param>
	private void AddOverrideState(bool enabled)
	{
		// Each read adds a row. RefreshOverride and SetOverride clear the table first, so it holds
		// only the latest state.
		DataRowCollection data = this.FeatureData[FeatureSet.DynadimLed.Override].Rows;
		data.Add(new object[] { enabled });
	}
}
