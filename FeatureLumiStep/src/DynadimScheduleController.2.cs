using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
/// Dynadimmer scene handling for LumiStep devices
/// </summary>
internal class DynadimScheduleController : DynadimmerCommandBase
{
	//Dynadimmer Scenes list
	protected List<DynadimScriptScene> Scenes { get; set; }

	//number of scenes read from memory
	protected int SceneTotal { get; set; }
	//scene records read so far
	protected int SceneIndex { get; set; }

	//collects the status flags read from memory
	protected bool AllConfirmed { get; set; }

	/// <summary>
	/// Creates the empty scene list
	/// </summary>
	/// <param name="commManager">Communication manager passed to the base</param>
	internal DynadimScheduleController(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
		// The list is created once and reused, and ReloadScenes empties it before each read.
		Scenes = new List<DynadimScriptScene>();
	}

	/// <summary>
	/// Indicate LumiStep uses only one memory bank
	/// </summary>
	/// <returns></returns>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)AddressMap.oo(8) };
	}

	/// <summary>
	/// Reads whether the Dynadimmer is enabled
	/// </summary>
	/// <param name="node">Network Node that Feature scans noted as a NetworkNode</param>
	protected override void ReadEnabledBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)AddressMap.oo(9), (byte)AddressMap.oo(10), (byte)AddressMap.oo(0), ProcessReadAndSubscribe, node);
	}

	/// <summary>
	/// Resets the collected scene data and starts reading the scenes again
	/// </summary>
	/// <param name="node">Network Node that Feature scans noted as a NetworkNode</param>
	protected override void ReloadScenes(NetworkNode node)
	{
		SceneIndex = AddressMap.oo(1);
		SceneTotal = AddressMap.oo(1);
		// AllConfirmed is only ever changed with &=, so it must be reset here before each read
		// cycle or one earlier failed flag would stick.
		AllConfirmed = AddressMap.oo(0) != 0;
		// Cleared so records from an earlier read are not reported twice.
		Scenes.Clear();
		ReadDynadimmerEntries(node);
	}

	/// <summary>
	/// Validates the scenes and queues the writes of the settings and of each scene
	/// </summary>
	/// <param name="dimPeriod"></param> Information for the dim period, what time the dim will last
	/// <param name="dimLevel"></param> information on what the dim's intensity will be
	/// <param name="node"></param> information of the node of the dimmer
	protected override void ReadDynadimmerScene(int dimPeriod, int dimLevel, NetworkNode node)
	{
		List<Action> dynaQueue;

		List<DynadimScriptScene> usedScenes = ds(dimPeriod, dimLevel);
		dynaQueue = new List<Action>();
		// Every scene is checked before anything is queued, so one bad scene throws and no
		// override, mode, midnight-line or scene write reaches the device.
		foreach (var scene in usedScenes)
		{
			if (scene.Fade != 0)
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MessageStrings.ok(29969), MessageStrings.ok(29964)));
			}

			// The upper bound is the same factor WriteDynadimmerScene multiplies the dim level by,
			// so a valid level also bounds the scaled value that gets split into two bytes.
			if (scene.DimLevel > AddressMap.oo(5) || scene.DimLevel < AddressMap.oo(1))
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MessageStrings.ok(29958), MessageStrings.ok(30002)));
			}

			if (scene.Hour != AddressMap.oo(11) && scene.Hour != 0 && scene.Hour != AddressMap.oo(4))
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MessageStrings.ok(30004), MessageStrings.ok(29987)));
			}

			if (scene.Minute != 0)
			{
				throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MessageStrings.ok(29907), MessageStrings.ok(29964)));
			}
		}

		//queue the override, mode and midnight line writes
		dynaQueue.Add(() => SetDynadimmerOverride(AddressMap.oo(1) != 0, node));
		dynaQueue.Add(() => WriteDynadimmer(AddressMap.oo(1) != 0, node));
		dynaQueue.Add(() => WriteDynadimmerMidnightLine(AddressMap.oo(1), node));

		// Scenes are sorted by hour, then minute, before numbering, so each scene number follows
		// its time order rather than the order the caller supplied.
		usedScenes = usedScenes.OrderBy(x => (x.Hour)).ThenBy(x => (x.Minute)).ToList();
		for (var i = AddressMap.oo(1); i < usedScenes.Count; i += AddressMap.oo(0))
		{
			// A fresh local is needed because the loop variable is shared by every iteration, so
			// without it all queued lambdas would read the final index when they run.
			var sceneNumber = i;
			dynaQueue.Add(() => WriteDynadimmerScene(usedScenes[sceneNumber], sceneNumber, node));
		}

		//subqueue all of the requests to scenes
		QueueActions(dynaQueue, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)AddressMap.oo(3), node);
	}

	/// <summary>
	/// Writes the Dynadimmer mode to switch it on or off.
	/// </summary>
	/// <param name="enabled"></param> Boolean to be sent to the device
	/// <param name="node"></param> node to send the messages to
	protected override void WriteEnabledState(bool enabled, NetworkNode node)
	{
		var mode = (byte)(enabled ? AddressMap.oo(0) : AddressMap.oo(1));

		var message = new byte[AddressMap.oo(2)];
		message[AddressMap.oo(1)] = mode;
		message[AddressMap.oo(0)] = (byte)AddressMap.oo(12);

		WriteCommandEntry((ushort)AddressMap.oo(13), (byte)AddressMap.oo(0), message, node, AddressMap.oo(0) != 0);
	}

	/// <summary>
	/// Combines the two status bytes of the message into AllConfirmed.
	/// </summary>
	/// <param name="message"></param> Data to be parsed
	protected void ApplyRawEnabledFlag(CommunicationMessage message)
	{
		// The byte at index oo(1) becomes the high byte and the byte at oo(0) the low byte. The
		// combined 16-bit value must equal oo(1) to keep AllConfirmed.
		AllConfirmed &= (message.Data[AddressMap.oo(1)] << AddressMap.oo(14) | message.Data[AddressMap.oo(0)]) == AddressMap.oo(1);
	}

	/// <summary>
	/// Combines the override flag of the message into AllConfirmed.
	/// </summary>
	/// <param name="message"></param>
	protected void ApplyOverrideFlag(CommunicationMessage message)
	{
		// Convert.ToBoolean treats any nonzero byte as true, so any nonzero value counts as set.
		var sceneMaskValid = Convert.ToBoolean(message.Data[AddressMap.oo(1)]);
		AllConfirmed &= (sceneMaskValid ? 1 : 0) == AddressMap.oo(1);
	}

	/// <summary>
	/// Combines the flag of the message into AllConfirmed.
	/// </summary>
	/// <param name="message"></param>
	protected void ApplyConvertedEnabledFlag(CommunicationMessage message)
	{
		// As in ApplyOverrideFlag, any nonzero byte counts as set.
		var val = (Convert.ToBoolean(message.Data[AddressMap.oo(1)]) ? 1 : 0) == AddressMap.oo(1);
		AllConfirmed &= (val ? 1 : 0) == AddressMap.oo(1);
	}

	//the remaining routines are helpers used by the routines above

	//helper to separate and queue scene write operations
	/// <summary>
	/// Writes a scene to the NetworkNode.
	/// </summary>
	/// <param name="scene"></param> Scene command to write 
	/// <param name="sceneNumber"></param> The number of what scene the command goes to
	/// <param name="node"></param> Node to send the commands to.
	private void WriteDynadimmerScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
	{
		var sceneData = new byte[AddressMap.oo(15)];

		// Fade is split into a masked high and low byte. Validation only lets a zero fade through,
		// so both bytes come from a zero value here.
		sceneData[AddressMap.oo(1)] = (byte)((scene.Fade >> AddressMap.oo(14)) & AddressMap.oo(16));
		sceneData[AddressMap.oo(0)] = (byte)(scene.Fade & AddressMap.oo(16));
		sceneData[AddressMap.oo(2)] = (byte)((scene.DimLevel * AddressMap.oo(5) >> AddressMap.oo(14)) & AddressMap.oo(16));
		sceneData[AddressMap.oo(7)] = (byte)((scene.DimLevel * AddressMap.oo(5)) & AddressMap.oo(16));
		sceneData[AddressMap.oo(3)] = (byte)(scene.Minute & AddressMap.oo(16));
		sceneData[AddressMap.oo(17)] = (byte)(scene.Hour & AddressMap.oo(16));
		// Only the masked low bits of the scene number are written.
		sceneData[AddressMap.oo(4)] = (byte)(sceneNumber & AddressMap.oo(16));
		WriteCommandEntry((ushort)AddressMap.oo(13), (byte)AddressMap.oo(18), sceneData, node, AddressMap.oo(0) != 0);
	}

	//helper to separate and queue midnight line write operations
	/// <summary>
	/// Writes the midnight line to the NetworkNode.
	/// </summary>
	/// <param name="midnightLine"></param> Command to overwrite the midnight line for the node
	/// <param name="node"></param> Node to send the commands to.
	private void WriteDynadimmerMidnightLine(int midnightLine, NetworkNode node)
	{
		byte lsb;
		byte[] data;

		// The high byte is shifted and masked. The cast on the next line keeps only the low 8 bits
		// of midnightLine.
		var msb = (byte)((midnightLine >> AddressMap.oo(14)) & AddressMap.oo(16));
		lsb = (byte)midnightLine;
		data = new byte[AddressMap.oo(2)];
		data[AddressMap.oo(1)] = msb;
		data[AddressMap.oo(0)] = lsb;

		WriteCommandEntry((ushort)AddressMap.oo(13), (byte)AddressMap.oo(19), data, node, AddressMap.oo(0) != 0);
	}

	//helper
	/// <summary>
	/// Writes the dynadimmer to the network node.
	/// </summary>
	/// <param name="timeBased"></param> Boolean to determine the action to write to the node
	/// <param name="node"></param> Node to send the commands to.
	private void WriteDynadimmer(bool timeBased, NetworkNode node)
	{
		byte[] data;
		if (timeBased)
		{
			data = new byte[AddressMap.oo(0)];
			data[AddressMap.oo(1)] = (byte)AddressMap.oo(0);
		}
		else
		{
			data = new byte[AddressMap.oo(0)];
		}
		WriteCommandEntry((ushort)AddressMap.oo(13), (byte)AddressMap.oo(20), data, node, AddressMap.oo(0) != 0);
	}

	//helper
	/// <summary>
	/// Writes the override setting of the Dynadimmer
	/// </summary>
	/// <param name="overrideEnabled"></param> Boolean to set the override to 
	/// <param name="node"></param> Node to send the commands to.
	private void SetDynadimmerOverride(bool overrideEnabled, NetworkNode node)
	{
		var message = new byte[AddressMap.oo(0)];
		message[AddressMap.oo(1)] = (byte)(overrideEnabled ? AddressMap.oo(1) : AddressMap.oo(0));
		WriteCommandEntry((ushort)AddressMap.oo(13), (byte)AddressMap.oo(21), message, node, AddressMap.oo(0) != 0);
	}

	//helper
	/// <summary>
	/// Reads the dynadimmer (enabled) (memory) from the node.
	/// </summary>
	/// <param name="node"></param> Node to read from
	private void ReadDynadimmer(NetworkNode node)
	{
		ReadMemoryBank((ushort)AddressMap.oo(8), (byte)AddressMap.oo(22), (byte)AddressMap.oo(0), ApplyConvertedEnabledFlag, node);
	}

	//helper
	/// <summary>
	/// Reads the override setting from the node.
	/// </summary>
	/// <param name="node"></param> Node to read from
	private void ReadDynadimmerOverride(NetworkNode node)
	{
		ReadMemoryBank((ushort)AddressMap.oo(8), (byte)AddressMap.oo(23), (byte)AddressMap.oo(0), ApplyOverrideFlag, node);
	}

	//helper
	/// <summary>
	/// Reads the scene status from the node.
	/// </summary>
	/// <param name="node"></param> Node to read from
	private void ReadSceneStatus(NetworkNode node)
	{
		ReadMemoryBank((ushort)AddressMap.oo(8), (byte)AddressMap.oo(3), (byte)AddressMap.oo(2), ApplyRawEnabledFlag, node);
	}

	//helper
	/// <summary>
	/// Processes the information for attribute Dimmer Enabled.
	/// </summary>
	/// <param name="message"></param> Message to parse data
	private void ProcessReadAndSubscribe(CommunicationMessage message)
	{
		ds(((message.Data[AddressMap.oo(1)] & AddressMap.oo(24)) > AddressMap.oo(1)));
	}

	/// <summary>
	/// Processes the scene count and queues the status and scene record reads
	/// </summary>
	/// <param name="message"></param>
	/// <param name="node"></param>
	private void ProcessAdvancedDynadimmer(CommunicationMessage message, NetworkNode node)
	{
		// SceneTotal is stored even when the check below returns early, and in that case no status
		// or scene reads are queued, so this path never reports.
		SceneTotal = message.Data[AddressMap.oo(1)];
		if (message.Data[AddressMap.oo(1)] != AddressMap.oo(2))
		{
			return;
		}

		var memoryActions = new List<Action>();

		// The three status reads are queued ahead of the scene-record reads, since the report
		// after the last record uses AllConfirmed as it stands at that moment.
		memoryActions.Add(() => ReadDynadimmer(node));
		memoryActions.Add(() => ReadDynadimmerOverride(node));
		memoryActions.Add(() => ReadSceneStatus(node));

		// One read action is queued per record, and every action reads the same bank and offset.
		for (var i = AddressMap.oo(1); i < SceneTotal; i += AddressMap.oo(0))
		{
			memoryActions.Add(() => ReadBuildScenes(node));
		}

		QueueActionsToExistingSubQueue(memoryActions, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)AddressMap.oo(2), node);
	}

	/// <summary>
	/// Processes the information for a dynadimmer scene's hour, minute, time, fade, and dim level.
	/// After the last scene the collected scenes are reported.
	/// </summary>
	/// <param name="message"></param> Message to parse data
	private void ProcessBuildScenes(CommunicationMessage message)
	{
		int dimLevel = default;
		int minute = default;
		int hour = default;
		int fade = default;
		int sceneIndex = SceneIndex;

		SceneIndex = sceneIndex + AddressMap.oo(0);
		dimLevel = message.Data[AddressMap.oo(1)];
		fade = message.Data[AddressMap.oo(0)];
		hour = message.Data[AddressMap.oo(2)];
		// This divides by the same factor that WriteDynadimmerScene multiplies dim levels by.
		int time = ((message.Data[AddressMap.oo(7)] << AddressMap.oo(14)) + message.Data[AddressMap.oo(3)]) / AddressMap.oo(5);
		minute = (message.Data[AddressMap.oo(17)] << AddressMap.oo(14)) + message.Data[AddressMap.oo(4)];
		// A skipped record has already been counted in SceneIndex, so the report below still fires
		// after the last read.
		if (fade != AddressMap.oo(25) && hour != AddressMap.oo(25))
		{
			Scenes.Add(new DynadimScriptScene(minute, time, fade, hour, dimLevel));
		}
		// The report only happens once the number of records processed matches the count read from
		// the device.
		if (SceneIndex == SceneTotal)
		{
			ds(Scenes, AllConfirmed);
		}
	}

	//helper
	/// <summary>
	/// Reads one scene record from the node.
	/// </summary>
	/// <param name="node"></param> Node to read from
	private void ReadBuildScenes(NetworkNode node)
	{
		ReadMemoryBank((ushort)AddressMap.oo(8), (byte)AddressMap.oo(14), (byte)AddressMap.oo(15), ProcessBuildScenes, node);
	}

	/// <summary>
	/// Reads the number of Dynadimmer scenes stored on the node
	/// </summary>
	/// <param name="node">Network Node that Feature scans noted as a NetworkNode</param>
	private void ReadDynadimmerEntries(NetworkNode node)
	{
		ReadMemoryBank((ushort)AddressMap.oo(8), (byte)AddressMap.oo(15), (byte)AddressMap.oo(0), message => ProcessAdvancedDynadimmer(message, node), node);
	}
}
