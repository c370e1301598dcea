/*
 * Reads and writes a dimming schedule of scenes kept in memory bank 0x1A of a network node.
 * Writing builds scenes from a dim period and level, checks each one, then queues a job that
 * unlocks the bank, writes fixed settings, the scene count and the time-sorted entries, and locks
 * the bank again. Reading resets the shared counters and scene list, reads the count byte at 0x1B,
 * then queues a config read plus one 0x11-byte read per scene. Each reply adds one scene, and the
 * reply that brings the received count up to the expected count passes the list to ScenesReceived.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommLayer;
using CommLayerInterface;

using FeatureDynadimmer;
using FeatureGenerics;

using NetworkLayout;
using Utility;

internal class DynadimmerScheduleFeature : DynadimmerScriptFeature
{
	internal DynadimmerScheduleFeature(ICommunicationManager commManager) : base(commManager)
	{ }

	/// <summary>
	/// Memory bank 0x1A is the only bank this feature reads or writes.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { 0x1A };
	}

	/// <summary>
	/// Clears the counters and the list first, so scenes from an earlier read are not mixed into
	/// this one.
	/// </summary>
	protected override void RequestScenes(NetworkNode node)
	{
		ReceivedSceneCount = 0;
		ExpectedSceneCount = 0;
		IsEnabled = true;
		Scenes.Clear();
		ReadSceneCount(node);
	}

	/// <summary>
	/// Every scene must have fade 0, a dim level from 0 to 5, an hour of 0, 4 or 11, and minute 0.
	/// Any other value throws before anything is queued, so a bad scene writes nothing.
	/// </summary>
	protected override void DownloadApplySettings(int dimPeriod, int dimLevel, NetworkNode node)
	{
		var scenes = CreateScenes(dimPeriod, dimLevel);

		foreach (var scene in scenes)
		{
			if (scene.Fade != 0)
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.Fade, FeatureGenericStrings.TimeNumber));
			if (scene.DimLevel > 5 || scene.DimLevel < 0)
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.DimLevel, FeatureGenericStrings.NumberBelowSix));
			if (scene.Hour != 11 && scene.Hour != 0 && scene.Hour != 4)
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.Hour, FeatureGenericStrings.Hours));
			if (scene.Minute != 0)
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.Minute, FeatureGenericStrings.TimeNumber));
		}

		QueueAction(() => WriteScenesSorted(scenes, node), FeatureSet.LumiStep.Scenes, ReadWriteStatus.Write, node);
	}

	/// <summary>
	/// Unlocking comes before any write and locking comes after the last one. Sorting puts the
	/// slots in time order. For example, hours 11, 0 and 4 go into slots 0, 1 and 2 as 0, 4 and 11.
	/// </summary>
	protected void WriteScenesSorted(List<DynadimScriptScene> scenes, NetworkNode node)
	{
		UnlockMemoryBank(0x1A, node);
		WriteScheduleSettings(0, false, false, node);
		int scenesCount = scenes.Count;
		WriteSceneCount(scenesCount, node);

		var sorted = scenes.OrderBy(scene => scene.Hour).ThenBy(scene => scene.Minute).ToList();

		for (var i = 0; i < sorted.Count; i++)
		{
			WriteSceneEntry(sorted[i], i, node);
		}

		LockMemoryBank(0x1A, node);
	}

	protected virtual void WriteScheduleSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
	{
		WriteMemoryBank(0x1A, 0x03, Utility.Conversion.ToBigEndianByteArray((ushort)midnightLine), node);
		WriteMemoryBank(0x1A, 0x04, new byte[1] { Convert.ToByte(timeReference) }, node);
		WriteMemoryBank(0x1A, 0x0E, new byte[1] { Convert.ToByte(overrideEnabled) }, node);
	}

	protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
	{
		WriteMemoryBank(0x1A, 0x1B, new byte[1] { (byte)scenesCount }, node);
	}

	protected virtual void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
	{
		// Each step takes a 0x11-byte slot after 0x1C: hour, minute and level at +0 to +2, and a
		// two-byte big-endian fade at +7. For example, step 2 starts at 0x1C + 2 * 0x11 = 0x3E.
		int bytesOffset = 0x1C + (sceneNumber * 0x11);
		WriteMemoryBank(0x1A, (byte)bytesOffset, new byte[1] { (byte)scene.Hour }, node);
		WriteMemoryBank(0x1A, (byte)(bytesOffset + 1), new byte[1] { (byte)scene.Minute }, node);
		WriteMemoryBank(0x1A, (byte)(bytesOffset + 2), new byte[1] { (byte)scene.DimLevel }, node);
		WriteMemoryBank(0x1A, (byte)(bytesOffset + 7), Utility.Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
	}

	protected virtual void ReadSceneCount(NetworkNode node)
	{
		ReadMemoryBank(0x1A, 0x1B, 0x01, message => SceneCountReply(message, node), node);
	}

	/// <summary>
	/// The 0x03 read takes two bytes, which matches the big-endian ushort written there.
	/// </summary>
	protected virtual void ReadConfig(NetworkNode node)
	{
		ReadMemoryBank(0x1A, 0x0E, 0x01, CheckStateReply, node);
		ReadMemoryBank(0x1A, 0x04, 0x01, CheckTimeReferenceReply, node);
		ReadMemoryBank(0x1A, 0x03, 0x02, CheckEnabledReply, node);
	}

	protected virtual void ReadSceneAt(int sceneIndex, NetworkNode node)
	{
		int bytesOffset = 0x1C + (sceneIndex * 0x11);
		ReadMemoryBank(0x1A, (byte)bytesOffset, 0x11, SceneReply, node);
	}

	/// <summary>
	/// If the count is above 2, nothing more is queued. If it is 0, only the config is read and no
	/// scene replies follow.
	/// </summary>
	private void SceneCountReply(CommunicationMessage message, NetworkNode node)
	{
		ExpectedSceneCount = message.Data[0];

		if (ExpectedSceneCount > 2)
			return;

		var actions = new List<Action>();
		actions.Add(() => ReadConfig(node));

		for (var i = 0; i < ExpectedSceneCount; i++)
		{
			// Copies the loop variable so that each queued lambda keeps its own index.
			int sceneIndex = i;
			actions.Add(() => ReadSceneAt(sceneIndex, node));
		}

		QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Read, node);
	}

	private void SceneReply(CommunicationMessage message)
	{
		int received = ReceivedSceneCount;
		ReceivedSceneCount = received + 1;

		// Gets the slot number back from the reply address. For example, 0x2D gives (0x2D - 0x1C)
		// / 0x11 = 1.
		int index = (message.Addr - 0x1C) / 0x11;
		int hour = message.Data[0];
		int minute = message.Data[1];
		int dimLevel = message.Data[2];
		int fade = (message.Data[7] << 14) + message.Data[3];

		Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, index));

		// Only the reply that brings the received count up to the expected count hands over the
		// list.
		if (ReceivedSceneCount != ExpectedSceneCount)
			return;

		ScenesReceived(Scenes, IsEnabled);
	}
}
