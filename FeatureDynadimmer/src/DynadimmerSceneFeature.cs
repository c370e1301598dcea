/*
 * Reads and writes a node's dimming schedule through memory banks and commands provided by
 * FeatureBase. Reads fetch a status byte, a two-byte value in bank 0x60, an enable flag and an
 * override byte in bank 0x61, and four six-byte scene records in bank 0x5F, with replies decoded
 * in callbacks and passed to the base class storage. Scene reads share _numberOfScenesRead and
 * _scenes, which ReadScenes resets before issuing the four reads, so a new scene read should not
 * overlap one in progress. Writes unlock a bank, write to it, then lock it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using CommLayerInterface;
using NetworkLayout;
using FeatureGenerics;
using FeatureDynadimmer;

using Utility;

internal class DynadimmerSceneFeature : FeatureBase
{
	#region Constructors...

	public DynadimmerSceneFeature() : base() { }

	#endregion

	#region FeatureBase Overrides...

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { 0x5F, 0x60, 0x61 };
	}

	#region Reading


	protected override void RequestSceneStatus(NetworkNode node)
	{
		base.ReadCommand(0x62, (m) => HandleByteReply(m, node), node);
	}

	protected override void ReadScheduleBank(NetworkNode node)
	{
		base.ReadMemoryBank(0x60, 0x1A, 2, (m) => HandleMidnightLineReply(m), node);
	}

	protected override void ReadEnabledFlag(NetworkNode node)
	{
		base.ReadMemoryBank(0x61, 0x30, 1, (m) => HandleEnabledFlagReply(m), node);
	}

	protected override void ReadScenes(NetworkNode node, int maxNumberOfScenes)
	{
		// ParseSceneRecords counts replies against this to know when all four records have
		// arrived.
		_numberOfScenesRead = 0;
		_scenes = new List<DynadimScriptScene>();

		for (int i = 0; i < 4; i++)
		{
			base.ReadMemoryBank(0x5F, _sceneAddr[i], 6, (m) => ParseSceneRecords(m, maxNumberOfScenes), node);
		}
	}

	#endregion

	#region Writing


	protected override void WriteMidnightLine(Int32 midnightLine, NetworkNode node)
	{
		// Stored high byte first: 291 (0x0123) becomes { 0x01, 0x23 }, which
		// HandleMidnightLineReply reassembles.
		Byte high = (Byte)((midnightLine >> 8) & 0xFF);
		Byte low = 0;

		low = (Byte)midnightLine;

		Byte[] cacheData = new Byte[2] { high, low };

		base.UnlockMemoryBank(0x60, node);
		base.WriteMemoryBank(0x60, 0x1A, cacheData, node);
		base.LockMemoryBank(0x60, node);
	}

	protected override void WriteTimeBased(Boolean timeBased, NetworkNode node)
	{
		// Encoded as 0x01 for true, matching the test in HandleEnabledFlagReply.
		Byte[] cacheData = new Byte[1] { (Byte)(timeBased ? 0x01 : 0x00) };

		base.UnlockMemoryBank(0x61, node);
		base.WriteMemoryBank(0x61, 0x30, cacheData, node);
		base.LockMemoryBank(0x61, node);
	}

	public override void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		Int32 k = 0;
		List<Action> actions = new List<Action>();
		// Sorted by hour then minute, and rebuilt as new scene objects so the doubling of DimLevel
		// below does not change the caller's scenes.
		var sortedList = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();
		foreach (DynadimScriptScene scene in sortedList)
		{
			if (scene.Hour < 0 || scene.Hour > 23)
			{
				throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour", "23"));
			}

			if (scene.Minute < 0 || scene.Minute > 59)
			{
				throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute", "59"));
			}

			if (scene.DimLevel < 0 || scene.DimLevel > 50)
			{
				throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "DimLevel", "50"));
			}

			DynadimScriptScene sceneToWrite = scene;

			// Levels 0 to 50 are stored doubled, so 25 is written as 50; ParseSceneRecords halves
			// it back.
			sceneToWrite.DimLevel = (Int32)Math.Round((Double)scene.DimLevel * 2.0);

			// Copied so each queued closure keeps its own index rather than the final value of k.
			Int32 sceneIndex = k;

			actions.Add(() => { WriteScene(sceneToWrite, sceneIndex, node, maxNumberOfScenes); });

			k += 1;
		}

		// With fewer than four scenes, the remaining slots repeat the last sorted scene; the
		// reader drops consecutive equal records, so the padding does not show up as extra scenes.
		while (k < 4)
		{
			Int32 sceneIdex = k;

			var sceneToWrite = sortedList.Last();

			actions.Add(() => { WriteScene(sceneToWrite, sceneIdex, node, maxNumberOfScenes); });

			k += 1;
		}

		base.QueueActions(actions, FeatureSet.DynadimLed.Scenes, CommLayerInterface.ReadWriteStatus.WriteCommand, node);
	}

	/// <summary>
	/// Bytes 3 to 5 stay zero. The bank is unlocked at index 0 and locked at index 3, so the queued
	/// writes must run in index order.
	/// </summary>
	public override void WriteScene(DynadimScriptScene scene, Int32 sceneNumber, NetworkNode node, Int32 maxNumberOfScenes)
	{
		Byte[] data = new Byte[6];

		data[0] = (Byte)scene.Hour;
		data[1] = (Byte)scene.Minute;
		data[2] = (Byte)scene.DimLevel;

		Byte[] sceneData = data;

		if (sceneNumber == 0)
		{
			UnlockMemoryBank(0x5F, node);
		}

		// Indexes above 3 are dropped, so only the first four sorted scenes are written.
		if (sceneNumber > 3)
		{
			return;
		}

		base.WriteMemoryBank(0x5F, _sceneAddr[sceneNumber], sceneData, node);

		if (sceneNumber == 3)
		{
			LockMemoryBank(0x5F, node);
		}
	}

	internal void RefreshOverride(NetworkNode node)
	{
		base.FeatureData[FeatureSet.DynadimLed.Override].Clear();
		base.QueueAction(() => ReadOverride(node), FeatureSet.DynadimLed.Override, CommLayerInterface.ReadWriteStatus.ReadCommand, node);
	}

	internal void QueueOverrideWrite(Boolean enabled, NetworkNode node)
	{
		base.FeatureData[FeatureSet.DynadimLed.Override].Clear();
		base.QueueAction(() => WriteOverride(enabled, node), FeatureSet.DynadimLed.Override, CommLayerInterface.ReadWriteStatus.WriteCommand, node);
	}

	private void ReadOverride(NetworkNode node)
	{
		base.ReadMemoryBank(0x61, 0x17, 1, (m) => HandleOverrideReply(m), node);
	}

	private void HandleOverrideReply(CommunicationMessage message)
	{
		// 0x00 means enabled here, the reverse of the enable flag's encoding; WriteOverride writes
		// the same mapping.
		AddOverrideRow(message.Data[0] == 0x00);
	}

	private void AddOverrideRow(Boolean enabled)
	{
		base.FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(new Object[] { enabled });
	}

	private void WriteOverride(Boolean enabled, NetworkNode node)
	{
		Byte[] enabledData = new Byte[1] { (Byte)(enabled ? 0x00 : 0x01) };
		UnlockMemoryBank(0x61, node);
		base.WriteMemoryBank(0x61, 0x17, enabledData, node);
		LockMemoryBank(0x61, node);
	}

	#endregion

	#endregion

	#region Private...

	#region Read/Write...

	protected override void HandleByteReply(CommunicationMessage message, NetworkNode node)
	{
		StoreReadResult((Int32)message.Data[0]);
	}

	protected override void HandleMidnightLineReply(CommunicationMessage message)
	{
		// The reply is high byte first, so the pair is swapped for BitConverter on a little-endian
		// host: { 0x01, 0x23 } gives 291.
		Byte[] math = new Byte[2] { message.Data[1], message.Data[0] };
		StoreMidnightLine((Int32)BitConverter.ToInt16(math, 0));
	}

	protected override void HandleEnabledFlagReply(CommunicationMessage message)
	{
		StoreReadResult(message.Data[0] == 0x01);
	}

	protected override void ParseSceneRecords(CommunicationMessage message, Int32 maxNumberOfScenes)
	{
		// Halves the stored level with Math.Round's default to-even rounding: 51 gives 25.5, which
		// rounds to 26.
		Int32 dimLevel = (Int32)Math.Round((Double)message.Data[2] / 2.0);
		Int32 hour = message.Data[0];
		Int32 minute = message.Data[1];

		// A record equal to the previous one is skipped, which removes the padding WriteScenes
		// adds. Fade is not stored, so it is read back as 0.
		if (_numberOfScenesRead != 0)
		{
			DynadimScriptScene scene = new DynadimScriptScene(0, dimLevel, hour, minute);

			if (_scenes[_scenes.Count - 1].Equals(scene) == false)
			{
				_scenes.Add(scene);
			}
		}
		else
		{
			_scenes.Add(new DynadimScriptScene(0, dimLevel, hour, minute));
		}

		_numberOfScenesRead += 1;

		// The fourth reply completes the read and hands the collected list to the base class.
		if (_numberOfScenesRead == 4)
		{
			StoreReadResult(_scenes, true);
		}
	}

	#endregion

	#endregion
}
