/*
 * Reads and writes a dimming scene schedule in memory bank 0x1A of a network node. A write
 * validates every scene, then queues one action that unlocks the bank, writes schedule settings
 * and the scene count, writes the scenes in time order into 0x11-byte slots from address 28, and
 * locks the bank again. A read clears the shared counters and scene list and reads the count byte
 * at address 27. It then queues the settings reads and one read per scene. Each scene reply is
 * parsed into Scenes, and once ReceivedSceneCount reaches TotalSceneCount the list goes to ds with
 * FlagsVerified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using FeatureDynadimmer;
using CommLayer;

internal class DynadimScenesFeature : DynadimScheduleController
{
	internal DynadimScenesFeature(ICommunicationManager commManager) : base(commManager) { }

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { 0x1A };
	}

	protected override void ProcessScheduleRead(NetworkNode node)
	{
		// These are reset before reading so that values left from an earlier read cannot make
		// ProcessScene reach the completion count early.
		ReceivedSceneCount = 0;
		TotalSceneCount = 0;
		FlagsVerified = true;
		Scenes.Clear();
		GetScenes(node);
	}

	protected override void ProcessWriteConfigurationToNode(int dimPeriod, int dimLevel, NetworkNode node)
	{
		List<DynadimScriptScene> scenes = ds(dimPeriod, dimLevel);

		foreach (DynadimScriptScene scene in scenes)
		{
			// Every scene is checked before anything is queued, so a single bad scene throws an
			// ArgumentException and nothing is written. The code accepts fade 0, dim level 0 to 5,
			// hour 0, 4 or 11, and minute 0.
			if (scene.Fade != 0)
				throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade (0 = fixed)", "0"));
			if (scene.DimLevel > 5 || scene.DimLevel < 0)
				throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Dim level (1-5)", "1 - 5"));
			if (scene.Hour != 11 && (scene.Hour != 0 && scene.Hour != 4))
				throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour (0 = midnight, 4 = 4am, 11 = 11am)", "0, 4, 11"));
			if (scene.Minute != 0)
				throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute (0-59)", "0"));
		}

		QueueAction(
			delegate { WriteSortedScenes(scenes, node); },
			FeatureSet.LumiStep.Scenes,
			CommLayerInterface.ReadWriteStatus.Write,
			node);
	}

	protected void WriteSortedScenes(List<DynadimScriptScene> scenes, NetworkNode node)
	{
		// The bank is unlocked before the writes and locked only after the last scene is written.
		UnlockMemoryBank(0x1A, node);
		WriteScheduleSettings(0, false, false, node);
		int scenesCount = scenes.Count;
		WriteSceneCount(scenesCount, node);
		// Slots follow time order, so scenes given with hours 11, 0 and 4 land in slots 0, 1 and 2
		// as 0, 4 and 11.
		List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
		for (int i = 0; i < sortedScenes.Count; i++)
			WriteScene(sortedScenes[i], i, node);
		LockMemoryBank(0x1A, node);
	}

	protected virtual void WriteScheduleSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
	{
		// Layout: a two-byte big-endian midnight line at 3, the time reference at 4, and the
		// override flag at 14.
		WriteMemoryBank(0x1A, 3, Utility.Conversion.ToBigEndianByteArray((ushort)midnightLine), node);
		WriteMemoryBank(0x1A, 4, new byte[1] { System.Convert.ToByte(timeReference) }, node);
		WriteMemoryBank(0x1A, 14, new byte[1] { System.Convert.ToByte(overrideEnabled) }, node);
	}

	protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
	{
		WriteMemoryBank(0x1A, 27, new byte[1] { (byte)scenesCount }, node);
	}
	protected virtual void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
	{
		// Slot n starts at 28 + 17n, so slot 0 is at 28 and slot 1 at 45.
		int startingAddress = 28 + (sceneNumber * 0x11);
		WriteMemoryBank(0x1A, (byte)startingAddress, new byte[1] { (byte)scene.Hour }, node);
		WriteMemoryBank(0x1A, (byte)(startingAddress + 1), new byte[1] { (byte)scene.Minute }, node);
		WriteMemoryBank(0x1A, (byte)(startingAddress + 2), new byte[1] { (byte)scene.DimLevel }, node);
		// Fade is written as two big-endian bytes at slot offset 7.
		WriteMemoryBank(0x1A, (byte)(startingAddress + 7), Utility.Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
	}

	protected virtual void GetScenes(NetworkNode node)
	{
		ReadMemoryBank(0x1A, 27, 1, (CommLayerInterface.CommunicationMessage message) =>
			{
				ProcessScenesCount(message, node);
			}, node);
	}

	protected virtual void GetScheduleSettings(NetworkNode node)
	{
		ReadMemoryBank(0x1A, 14, 1, CheckToggleFlagMessage, node);
		ReadMemoryBank(0x1A, 4, 1, CheckTimeReferenceMessage, node);
		ReadMemoryBank(0x1A, 3, 2, CheckFlagMessage, node);
	}

	protected virtual void ReadScene(int sceneIndex, NetworkNode node)
	{
		int startingAddress = 28 + (sceneIndex * 0x11);
		ReadMemoryBank(0x1A, (byte)startingAddress, 0x11, ProcessScene, node);
	}

	private void ProcessScenesCount(CommunicationMessage message, NetworkNode node)
	{
		TotalSceneCount = message.Data[0];
		// With a count above 2, no settings or scenes are queued, so ds is never reached.
		if (TotalSceneCount > 2)
			return;
		List<Action> actions = new List<Action>();
		actions.Add(() => { GetScheduleSettings(node); });
		for (int i = 0; i < TotalSceneCount; i++)
		{
			// Copying the index gives each queued closure its own value rather than the shared
			// loop variable.
			int sceneIndex = i;
			actions.Add(() => { ReadScene(sceneIndex, node); });
		}
		QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, CommLayerInterface.ReadWriteStatus.Read, node);
	}

	private void ProcessScene(CommunicationMessage message)
	{
		int receivedScenes = ReceivedSceneCount;
		ReceivedSceneCount = receivedScenes + 1;
		// Maps the reply address back to its slot, e.g. Addr 45 gives (45 - 28) / 17 = 1.
		int sceneLocationNumber = (message.Addr - 28) / 0x11;
		int hour = message.Data[0];
		int minute = message.Data[1];
		int dimLevel = message.Data[2];
		// Combines slot byte 7 shifted left by 14 with byte 3, e.g. bytes 1 and 2 give 16386.
		int fade = (message.Data[7] << 14) + message.Data[3];
		Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneLocationNumber));
		// This runs only from a scene reply, so a count of 0 never reaches ds.
		if (ReceivedSceneCount == TotalSceneCount)
			ds(Scenes, FlagsVerified);
	}
}
