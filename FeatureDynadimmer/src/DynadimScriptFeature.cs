using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using CommLayerInterface;
using Utility;
using Dynadim = Utility.FeatureSet.Dynadim;

// This feature provides methods to program and monitor the dynamic dimming schedule.
internal class DynadimScriptFeature : FeatureBase
{
	public DynadimScriptFeature(ICommunicationManager commManager) : base(commManager)
	{
		// Create data collections.
		DataTable midnightLineData;
		
		var enabledData = new DataTable(Dynadim.Enabled);
		midnightLineData = new DataTable(Dynadim.MidnightLine);
		enabledData.Columns.Add(TextResources.ud(24093), typeof(bool));
		midnightLineData.Columns.Add(TextResources.ud(24084), typeof(int));
		FeatureData.Add(Dynadim.Enabled, enabledData);
		FeatureData.Add(Dynadim.MidnightLine, midnightLineData);
	}
	// This method returns the memory banks that are used by this feature.
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { (ushort)Constants.ug(95) };
	}
	// Take the script information and program the scenes.
	public override void ProgramScriptInformation(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
	{
		// Clear out the existing scene data.
		FeatureData[Dynadim.Scenes].Rows.Clear();

		// Actions run later, in list order, so the schedule clear is always sent before any scene
		// write.
		List<Action> queue = new List<Action>();

		// Clear the schedule before the scenes are programmed.
		queue.Add(() => ClearSchedule(node));

		// Sort the scenes by starting time.
		scenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

		// Program each scene.
		int n = Constants.ug(1);
		foreach (var scene in scenes)
		{
			// Validate the scene.
			ValidateScene(scene);

			// Add to the queue.
			var sceneToWrite = scene;
			// Copy the counter so each queued write keeps its own slot number. Capturing n would
			// give every write the value n has after the loop.
			var index = n;
			queue.Add(() => WriteSceneEntry(sceneToWrite, index, node, maxNumberOfScenes));

			// Increment the step counter.
			n += Constants.ug(0);
		}

		// Clear out the rest of the scene slots that are not being programmed.
		while (n < maxNumberOfScenes)
		{
			// Same per-iteration copy as above, so each filler write targets its own slot.
			var index = n;
			// Slots past the supplied scenes get this filler scene, so no entry from an earlier
			// schedule survives.
			queue.Add(() => WriteSceneEntry(new DynadimScriptScene(Constants.ug(1), Constants.ug(1), Constants.ug(101), Constants.ug(101)), index, node, maxNumberOfScenes));
			n += Constants.ug(0);
		}

		// Start the queue.
		QueueActions(queue, Dynadim.Scenes, ReadWriteStatus.Write, node);
	}
	// Create a command to write a scene entry.
	public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
	{
		byte[] memoryData;
		memoryData = new byte[Constants.ug(14)];
		// Fade is split into a high and a low byte. Only its low 16 bits reach the driver, and
		// ValidateScene bounds it first.
		memoryData[Constants.ug(1)] = (byte)(scene.Fade >> Constants.ug(13) & Constants.ug(86));
		memoryData[Constants.ug(0)] = (byte)(scene.Fade & Constants.ug(86));
		// The dim level is scaled before it is split into two bytes. HandleSceneEntry divides by
		// the same factor when reading it back.
		memoryData[Constants.ug(2)] = (byte)(scene.DimLevel * Constants.ug(85) >> Constants.ug(13) & Constants.ug(86));
		memoryData[Constants.ug(4)] = (byte)(scene.DimLevel * Constants.ug(85) & Constants.ug(86));
		memoryData[Constants.ug(3)] = (byte)(scene.Minute & Constants.ug(86));
		memoryData[Constants.ug(11)] = (byte)(scene.Hour & Constants.ug(86));
		memoryData[Constants.ug(12)] = (byte)(sceneNumber & Constants.ug(86));
		WriteCommandEntry((ushort)Constants.ug(96), (byte)Constants.ug(97), memoryData, node, Constants.ug(0) != 0);
	}
	// Update the feature data.
	internal void QueueEnabledReset(NetworkNode node)
	{
		FeatureData[Dynadim.Enabled].Clear();
		QueueAction(() => ReadEnabledState(node), Dynadim.Enabled, ReadWriteStatus.Read, node);
	}
	// Update the feature data.
	internal void QueueEnabledWrite(bool enabled, NetworkNode node)
	{
		FeatureData[Dynadim.Enabled].Rows.Clear();
		QueueAction(() => WriteEnabledCommand(enabled, node), Dynadim.Enabled, ReadWriteStatus.Write, node);
	}
	// Validate that the scene can be programmed.
	protected void ValidateScene(DynadimScriptScene scene)
	{
		if (scene.Fade > Constants.ug(86) || scene.Fade < Constants.ug(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextResources.ud(24165), TextResources.ud(24178)));
		}

		if (scene.DimLevel > Constants.ug(85) || scene.DimLevel < Constants.ug(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextResources.ud(24180), TextResources.ud(24128)));
		}

		if (scene.Hour > Constants.ug(34) || scene.Hour < Constants.ug(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextResources.ud(24138), TextResources.ud(24151)));
		}

		if (scene.Minute > Constants.ug(77) || scene.Minute < Constants.ug(1))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextResources.ud(24154), TextResources.ud(23973)));
		}
	}
	// Add the enabled value to the feature data.
	protected void AddEnabledRow(bool enabled)
	{
		var values = new object[Constants.ug(0)];
		values[Constants.ug(1)] = enabled;
		FeatureData[Dynadim.Enabled].Rows.Add(values);
	}
	// Create a command to read dynamic dimming enabled.
	protected virtual void ReadEnabledState(NetworkNode node)
	{
		// The reply handler tests a single bit of the returned byte, not the whole byte.
		ReadMemoryBank((ushort)Constants.ug(98), (byte)Constants.ug(11), (byte)Constants.ug(0), HandleEnabledReply, node);
	}
	// Create a command to read the minimum dim level.
	protected override void ReadMinDimLevel(NetworkNode node)
	{
		ReadCommand(Constants.ug(94), message => HandleDimLevelReply(message, node), node);
	}
	// Create a command to read the midnight line.
	protected override void ReadMidnightLine(NetworkNode node)
	{
		ReadMemoryBank((ushort)Constants.ug(95), (byte)Constants.ug(3), (byte)Constants.ug(2), HandleMidnightLine, node);
	}
	// Read the memory bank for the dynamic dimming enabled flag.
	protected override void ReadEnabledFlag(NetworkNode node)
	{
		ReadMemoryBank((ushort)Constants.ug(95), (byte)Constants.ug(25), (byte)Constants.ug(0), HandleEnabledFlag, node);
	}
	// Start reading the scenes.
	protected override void RetrieveScenes(NetworkNode node, int maxNumberOfScenes)
	{
		// Reset the cache and both counters before requesting the count, so replies from an
		// earlier read are not mixed in.
		_scenes = new List<DynadimScriptScene>(); // Clear out the cache.
		_numberOfScenesRetrieved = Constants.ug(1);
		_numberOfScenes = Constants.ug(1);
		ReadSceneCount(node, maxNumberOfScenes);
	}
	// Create a command to write dynamic dimming enabled.
	protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
	{
		byte[] memoryData = new byte[Constants.ug(2)];
		memoryData[Constants.ug(0)] = (byte)Constants.ug(4);
		memoryData[Constants.ug(1)] = (byte)(enabled ? Constants.ug(0) : Constants.ug(1));
		WriteCommandEntry((ushort)Constants.ug(96), (byte)Constants.ug(0), memoryData, node, Constants.ug(0) != 0);
	}
	// Create a command to write the midnight line.
	protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
	{
		byte high = (byte)(midnightLine >> Constants.ug(13) & Constants.ug(86));
		// The cast keeps only the low 8 bits. The high byte is taken separately above.
		byte low = (byte)midnightLine;
		byte[] memoryData = new byte[Constants.ug(2)];
		memoryData[Constants.ug(1)] = high;
		memoryData[Constants.ug(0)] = low;
		WriteCommandEntry((ushort)Constants.ug(96), (byte)Constants.ug(99), memoryData, node, Constants.ug(0) != 0);
	}
	// Create a command to write the time based setting.
	protected override void WriteTimeBased(bool timeBased, NetworkNode node)
	{
		byte[] memoryData;
		if (timeBased)
		{
			memoryData = new byte[Constants.ug(0)];
			memoryData[Constants.ug(1)] = (byte)Constants.ug(0);
		}
		else
		{
			memoryData = new byte[Constants.ug(0)];
		}
		WriteCommandEntry((ushort)Constants.ug(96), (byte)Constants.ug(100), memoryData, node, Constants.ug(0) != 0);
	}
	// Process the response to reading dynamic dimming enabled.
	protected virtual void HandleEnabledReply(CommunicationMessage message)
	{
		AddEnabledRow((message.Data[Constants.ug(1)] & Constants.ug(13)) > Constants.ug(1));
	}
	// Process the response to reading the midnight line.
	protected override void HandleMidnightLine(CommunicationMessage message)
	{
		byte[] value = new byte[Constants.ug(2)];
		// The two reply bytes are swapped before decoding, so the value comes out in the byte
		// order BitConverter.ToInt16 expects.
		value[Constants.ug(1)] = message.Data[Constants.ug(0)];
		value[Constants.ug(0)] = message.Data[Constants.ug(1)];
		ht((int)BitConverter.ToInt16(value, Constants.ug(1)));
	}
	// Process the response to reading Dynamic Dimming enabled.
	protected override void HandleEnabledFlag(CommunicationMessage message)
	{
		hs(Convert.ToBoolean(message.Data[Constants.ug(1)]));
	}
	// Process the response to reading script scenes.
	protected override void HandleSceneEntry(CommunicationMessage message, int maxNumberOfScenes)
	{
		int fade = 0;
		int dimLevel = 0;

		// Increment the tracker for the amount of scenes read.
		_numberOfScenesRetrieved += Constants.ug(0);

		// Read the fade level.
		fade = message.Data[Constants.ug(1)];

		// Read the day type.
		var dayType = message.Data[Constants.ug(0)];

		// Read the scene index.
		var sceneIndex = message.Data[Constants.ug(2)];

		// Read the hour for the schedule time.
		var scheduleHour = (message.Data[Constants.ug(11)] << Constants.ug(13)) + message.Data[Constants.ug(12)];

		// Read the dim level.
		dimLevel = ((message.Data[Constants.ug(4)] << Constants.ug(13)) + message.Data[Constants.ug(3)]) / Constants.ug(85);

		// Skip empty entries.
		if (dayType != Constants.ug(101) && sceneIndex != Constants.ug(101))
		{
			// Add to the scene collection.
			_scenes.Add(new DynadimScriptScene(scheduleHour, dimLevel, dayType, sceneIndex, fade));
		}

		// Do we need to read more?
		if (_numberOfScenesRetrieved != _numberOfScenes)
			return;

		// Order by the starting time.
		_scenes = _scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

		// Check whether the scene indexes follow the order.
		var inOrder = Constants.ug(0) != 0;
		// Indexes are expected to rise by one per scene from this start value. The first mismatch
		// marks the whole set as out of order.
		var index = Constants.ug(1);
		foreach (var scene in _scenes)
		{
			if (scene.SceneIndex != index)
			{
				inOrder = Constants.ug(1) != 0;
				break;
			}
			index += Constants.ug(0);
		}

		hs(_scenes, inOrder);
	}
	// Process the response to reading the scene count.
	protected virtual void HandleSceneCount(CommunicationMessage message, NetworkNode node, int maxNumberOfScenes)
	{
		List<Action> queue;
		int n;

		// Store the number of scenes.
		_numberOfScenes = message.Data[Constants.ug(1)];
		hu(_numberOfScenes);

		queue = new List<Action>();
		n = Constants.ug(1);

		// Retrieve all of the scenes.
		while (n < _numberOfScenes)
		{
			// Add the step to the queue.
			queue.Add(() => ReadSceneEntry(node, maxNumberOfScenes));

			// Increment the step counter.
			n += Constants.ug(0);
		}

		// Queue.
		QueueActionsToExistingSubQueue(queue, Dynadim.Scenes, ReadWriteStatus.Read, node);
	}
	// Process the response to reading the minimum dim level.
	protected override void HandleDimLevelReply(CommunicationMessage message, NetworkNode node)
	{
		byte minDimLevel;

		// Read again when the reading failed.
		if ((int)message.Result != Constants.ug(0) && message.Type == MessageType.Dali)
		{
			// The status is set before the retry is queued, so the pending read shows as in
			// progress.
			SetReadWriteStatus(Constants.ug(0) != 0);
			QueueActionsToExistingSubQueue(new List<Action>() { () => ReadDimLevel(node) }, Dynadim.MinDimLevel, ReadWriteStatus.Read, node);
			return;
		}

		// Store the minimum dim level.
		minDimLevel = message.Data[Constants.ug(1)];

		// Convert this minimum dim level.
		if (message.Type == MessageType.Dali)
		{
			minDimLevel = Dali.ArcPowerToLightLevel(minDimLevel);
		}

		// Write the feature data.
		hs(minDimLevel);
	}
	// Create a command to read the dim level.
	protected virtual void ReadDimLevel(NetworkNode node)
	{
		ReadMemoryBank((ushort)Constants.ug(102), (byte)Constants.ug(103), (byte)Constants.ug(0), message => HandleDimLevelReply(message, node), node);
	}
	// Create a command to read the scene count.
	protected virtual void ReadSceneCount(NetworkNode node, int maxNumberOfScenes)
	{
		ReadMemoryBank((ushort)Constants.ug(95), (byte)Constants.ug(14), (byte)Constants.ug(0), message => HandleSceneCount(message, node, maxNumberOfScenes), node);
	}
	// Create a command to read a scene entry.
	protected virtual void ReadSceneEntry(NetworkNode node, int maxNumberOfScenes)
	{
		ReadMemoryBank((ushort)Constants.ug(95), (byte)Constants.ug(13), (byte)Constants.ug(14), message => HandleSceneEntry(message, maxNumberOfScenes), node);
	}
	// This void presents a command to clear the entire schedule.
	protected void ClearSchedule(NetworkNode node)
	{
		// An empty payload. The command code alone tells the driver to clear the schedule.
		WriteCommandEntry((ushort)Constants.ug(96), (byte)Constants.ug(104), new byte[Constants.ug(0)], node, Constants.ug(0) != 0);
	}
}
