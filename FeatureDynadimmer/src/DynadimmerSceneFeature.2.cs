/*
 * Reads and writes a lighting node's dimming schedule and flags, mostly through one memory bank,
 * using the base class's queued read and write calls. Global-settings and override changes first
 * queue a flag read, because both settings share one byte and the one not being changed must keep
 * the device's value. Scene reading is a chain of callbacks. RequestScenes resets state,
 * ReadSceneData fetches the count, HandleSceneCountResponse queues WriteSceneData to fetch that
 * many entries, and HandleSceneResponse parses them for ReceiveScenes. SceneCount, _scenes and the
 * two flag buffers are the state these callbacks share.
 */
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

internal class DynadimmerSceneFeature : DynadimOverrideFeature
{
	internal DynadimmerSceneFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}

	/// <summary>
	/// Holds the scene count read from the device. WriteSceneData sizes its read from it, and
	/// HandleSceneResponse bounds its loop by it.
	/// </summary>
	protected int SceneCount
	{
		get { return _scenesCountBuffer; }
		set { _scenesCountBuffer = value; }
	}

	public override void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		// The write runs later from the queue, so the caller's list must not be changed before
		// then. SendScenesToDevice pads a copy of this list, not the list itself.
		QueueAction(() => SendScenesToDevice(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
	}

	public override void WriteGlobalSettings(bool timeBased, NetworkNode node)
	{
		List<Action> actions = new List<Action>();
		actions.Add(() => ReadFlags(node));
		// _overrideModeBuffer is read when this action runs, not when it is queued. If the queued
		// ReadFlags has completed by then, the override value written back is the one last read
		// from the device.
		actions.Add(() => WriteGlobalSettings(node, timeBased, _overrideModeBuffer));
		FeatureData[FeatureSet.Dynadim.TimeBased].Clear();
		QueueActions(actions, FeatureSet.Dynadim.TimeBased, ReadWriteStatus.Write, node);
	}

	public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
	{
		// Each scene has a fixed-size slot, so its offset is the start of the scene area plus
		// sceneNumber times the slot size. WriteSceneData reads from the same start with the same
		// slot size.
		byte dynadimLightLvl_MSB_Block = (byte)(ConstantTable.vc(18) + sceneNumber * ConstantTable.vc(4));
		byte[] bytes = new byte[ConstantTable.vc(4)];
		// Fade is split into two bytes by the same shift HandleSceneResponse uses to rebuild it.
		// Every field is masked to fit one byte.
		bytes[ConstantTable.vc(6)] = (byte)((scene.Fade >> ConstantTable.vc(14)) & ConstantTable.vc(90));
		bytes[ConstantTable.vc(3)] = (byte)(scene.Fade & ConstantTable.vc(90));
		bytes[ConstantTable.vc(0)] = (byte)(scene.Minute & ConstantTable.vc(90));
		bytes[ConstantTable.vc(1)] = (byte)(scene.Hour & ConstantTable.vc(90));
		bytes[ConstantTable.vc(2)] = (byte)(scene.DimLevel & ConstantTable.vc(90));
		// dynadim scene
		WriteMemoryBank((ushort)ConstantTable.vc(99), dynadimLightLvl_MSB_Block, bytes, node);
	}

	internal override void UpdateOverride(bool overrideEnabled, NetworkNode node)
	{
		List<Action> actions = new List<Action>();
		actions.Add(() => ReadFlags(node));
		// _timeBasedBuffer is read when the action runs, after the queued ReadFlags, so the
		// time-based setting is written back as last read from the device.
		actions.Add(() => WriteGlobalSettings(node, _timeBasedBuffer, overrideEnabled));
		FeatureData[FeatureSet.Dynadim.Override].Clear();
		QueueActions(actions, FeatureSet.Dynadim.Override, ReadWriteStatus.Write, node);
	}

	protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
	{
		// The single flag write is bracketed by unlocking and locking the bank, as the other write
		// sequences here are.
		UnlockMemoryBank((ushort)ConstantTable.vc(99), node);
		byte[] bytes = new byte[ConstantTable.vc(0)];
		bytes[ConstantTable.vc(1)] = Conversion.ToByte(enabled);
		WriteMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(3), bytes, node);
		LockMemoryBank((ushort)ConstantTable.vc(99), node);
	}

	protected override void ReadFeatureFlag(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(3), (byte)ConstantTable.vc(0), HandleEnabledResponse, node);
	}

	protected override void ReadSceneList(NetworkNode node)
	{
		// Reads from a different bank than the other calls, and passes the node on to
		// HandleWriteResponse along with the reply.
		ReadMemoryBank((ushort)ConstantTable.vc(110), (byte)ConstantTable.vc(3), (byte)ConstantTable.vc(0), x => HandleWriteResponse(x, node), node);
	}

	protected override void RequestScenes(NetworkNode node, int maxNumberOfScenes)
	{
		// Resets the collected scenes and the count before the read chain starts, so a new request
		// does not append to an earlier result.
		_scenes = new List<DynadimScriptScene>();
		SceneCount = ConstantTable.vc(1);
		ReadSceneData(node, maxNumberOfScenes);
	}

	protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
	{
		// unlock
		UnlockMemoryBank((ushort)ConstantTable.vc(99), node);
		WriteMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(4), GetFlagsTimeState((short)midnightLine), node);
		LockMemoryBank((ushort)ConstantTable.vc(99), node);
	}

	protected override void WriteSceneData(NetworkNode node, int maxNumberOfScenes)
	{
		// Reads, not writes: it fetches SceneCount slots in one request from the start of the
		// scene area. The length is cast to byte, so a product above 255 wraps.
		ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(18), (byte)(ConstantTable.vc(4) * SceneCount), x => HandleSceneResponse(x, maxNumberOfScenes), node);
	}

	protected override void ReadOverrideBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(15), (byte)ConstantTable.vc(0), OnOverrideRead, node);
	}

	protected override void ReadEnabledState(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(15), (byte)ConstantTable.vc(0), HandleEnabledStateResponse, node);
	}

	protected override void HandleEnabledResponse(CommunicationMessage message)
	{
		AddEnabledRow(Convert.ToBoolean(message.Data[ConstantTable.vc(1)]));
	}

	protected override void ReadLightLevel(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(4), (byte)ConstantTable.vc(2), HandleLightLevelResponse, node);
	}

	protected override void ReadSceneData(NetworkNode node, int maxNumberOfScenes)
	{
		ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(14), (byte)ConstantTable.vc(0), x => HandleSceneCountResponse(x, maxNumberOfScenes), node);
	}

	protected override void HandleEnabledStateResponse(CommunicationMessage message)
	{
		AddEnabledStateRow(Convert.ToBoolean(message.Data[ConstantTable.vc(1)] & ConstantTable.vc(0)));
	}

	protected override void OnOverrideRead(CommunicationMessage message)
	{
		// Uses the same mask and comparison that ReceiveFlags applies for the override buffer, on
		// the same flags byte.
		AddOverrideRow(Convert.ToBoolean((message.Data[ConstantTable.vc(1)] & ConstantTable.vc(2)) == ConstantTable.vc(1)));
	}

	#region Bank Read And Write Helpers

	protected void HandleSceneCountResponse(CommunicationMessage message, int maxNumberOfScenes)
	{
		// The count comes from the device reply and drives both the size of the next read and the
		// parsing loop.
		SceneCount = message.Data[ConstantTable.vc(1)];
		AddSceneCountRow(SceneCount);
		List<Action> actions = new List<Action>();
		// The entry read joins the existing Scenes read sub-queue, so it runs as part of the same
		// scene request.
		actions.Add(() => WriteSceneData(message.Node, maxNumberOfScenes));
		QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, message.Node);
	}

	protected override void HandleSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
	{
		// Entries are parsed only when the device count exceeds maxNumberOfScenes. Otherwise
		// ReceiveScenes gets the list as RequestScenes left it, with the flag false.
		bool midnightStartsCurrentScene = (SceneCount > maxNumberOfScenes ? 1 : 0) == ConstantTable.vc(1);

		if (midnightStartsCurrentScene)
		{
			int dataPosition = ConstantTable.vc(1);
			// Each step moves dataPosition to the next fixed-size slot, and counterScenes becomes
			// the scene's index.
			for (int counterScenes = ConstantTable.vc(1); counterScenes < SceneCount; counterScenes += ConstantTable.vc(0))
			{
				int minute = message.Data[dataPosition];
				int hour = message.Data[ConstantTable.vc(0) + dataPosition];
				int dimLevel = message.Data[ConstantTable.vc(2) + dataPosition];
				// Fade is rebuilt from two bytes, one shifted up, matching how WriteSceneEntry
				// splits it.
				int fade = (message.Data[ConstantTable.vc(6) + dataPosition] << ConstantTable.vc(14)) + message.Data[ConstantTable.vc(3) + dataPosition];
				// A slot whose minute or hour holds the placeholder value is filler of the kind
				// SendScenesToDevice writes, so it is dropped.
				if (minute != ConstantTable.vc(105) && hour != ConstantTable.vc(105))
				{
					_scenes.Add(new DynadimScriptScene(fade, dimLevel, minute, hour, counterScenes));
				}
				dataPosition += ConstantTable.vc(4);
			}
		}
		ReceiveScenes(_scenes, midnightStartsCurrentScene);
	}

	protected virtual void SendScenesToDevice(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		foreach (var scene in scenes)
		{
			// Every scene is validated before the bank is unlocked, so if ValidateScene throws,
			// nothing has been sent yet.
			ValidateScene(scene);
		}
		UnlockMemoryBank((ushort)ConstantTable.vc(99), node);
		int counterScenes = scenes.Count;
		// The count written is the caller's count, taken before padding, so the stored count
		// excludes the filler slots.
		WriteScenesCount(counterScenes, node);
		scenes = new List<DynadimScriptScene>(scenes);
		for (; counterScenes < ConstantTable.vc(4); counterScenes += ConstantTable.vc(0))
		{
			// Filler scenes carry the same placeholder minute and hour that HandleSceneResponse
			// skips on reading.
			scenes.Add(new DynadimScriptScene(ConstantTable.vc(1), ConstantTable.vc(86), ConstantTable.vc(105), ConstantTable.vc(105)));
		}
		// The stored scene rows are cleared before the new entries go out.
		base.FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
		// Scenes are written in time order, so slot indexes follow hour and then minute rather
		// than the caller's order.
		List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
		for (int counter = ConstantTable.vc(1); counter < sortedScenes.Count; counter += ConstantTable.vc(0))
		{
			int localCounter = counter;
			WriteSceneEntry(sortedScenes[localCounter], localCounter, node, maxNumberOfScenes);
		}
		LockMemoryBank((ushort)ConstantTable.vc(99), node);
	}

	/// <summary>
	/// Pads the given list in place with the same filler scene SendScenesToDevice uses until the
	/// fixed slot count is reached, then returns the new count. A count already at or above that
	/// limit adds nothing and comes back unchanged.
	/// </summary>
	protected virtual int FillDefaultScenes(int scenesCount, List<DynadimScriptScene> scenes)
	{
		while (scenesCount < ConstantTable.vc(4))
		{
			scenes.Add(new DynadimScriptScene(ConstantTable.vc(1), ConstantTable.vc(86), ConstantTable.vc(105), ConstantTable.vc(105)));
			int counterScenes = scenesCount + ConstantTable.vc(0);
			scenesCount = counterScenes;
		}
		return scenesCount;
	}

	#endregion

	#region Helper methods
	private static byte[] GetFlagsTimeState(short value)
	{
		// Splits the value into two bytes: the plain cast keeps the low bits and the shifted cast
		// keeps the higher bits. WriteMidnightLine writes the pair at its offset.
		byte[] bytes = new byte[ConstantTable.vc(2)];
		bytes[ConstantTable.vc(0)] = (byte)value;
		bytes[ConstantTable.vc(1)] = (byte)(value >> ConstantTable.vc(14));
		return bytes;
	}

	private void WriteGlobalSettings(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
	{
		// Both choices are summed into one settings byte, written at the same offset whose bits
		// ReceiveFlags and the response handlers decode with masks.
		int dynadimPossibleSettings = (timeReference ? ConstantTable.vc(0) : ConstantTable.vc(1)) + (overrideEnabled ? ConstantTable.vc(1) : ConstantTable.vc(2));
		UnlockMemoryBank((ushort)ConstantTable.vc(99), node);
		byte[] bytes = new byte[ConstantTable.vc(0)];
		bytes[ConstantTable.vc(1)] = (byte)dynadimPossibleSettings;
		WriteMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(15), bytes, node);
		LockMemoryBank((ushort)ConstantTable.vc(99), node);
	}

	private void ReadFlags(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(15), (byte)ConstantTable.vc(0), ReceiveFlags, node);
	}

	private void ReceiveFlags(CommunicationMessage message)
	{
		byte addr = message.Addr;
		// Replies from any other offset are ignored, so only the flags read updates the two
		// buffers.
		if (addr != ConstantTable.vc(15))
		{
			return;
		}
		// Both buffers come from the same flags byte, each through its own mask, and are later fed
		// back into WriteGlobalSettings.
		_timeBasedBuffer = (message.Data[ConstantTable.vc(1)] & ConstantTable.vc(0)) == ConstantTable.vc(0);
		_overrideModeBuffer = (message.Data[ConstantTable.vc(1)] & ConstantTable.vc(2)) == ConstantTable.vc(1);
	}

	private void WriteScenesCount(int scenesCount, NetworkNode node)
	{
		byte[] bytes = new byte[ConstantTable.vc(0)];
		// The cast keeps only the low eight bits of the count.
		bytes[ConstantTable.vc(1)] = (byte)scenesCount;
		WriteMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(14), bytes, node);
	}
	#endregion
}
