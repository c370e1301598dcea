/*
 * Reads and writes a dimmer node's scene schedule through memory-bank accesses, all within the
 * bank given by AddressTable.oo(26). Writes go out one field at a time, and reads return through
 * callbacks. A scene-list read runs as a chain: __n8b9794607bbcacfe485db95b reads the scene count,
 * and OnSceneCountRead queues one batch holding a status read plus one ReadScene per scene.
 * OnSceneRead then adds each reply to Scenes until ReceivedSceneCount reaches ExpectedSceneCount,
 * and passes the list and ScenesEnabled to ds. The small context classes carry the controller and
 * node into these callbacks and queued actions.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;

internal class DynadimmerSceneController : DimmerSceneFeature
{
	/// <summary>
	/// Binds the node to the one-argument message callback, so OnSceneCountRead knows which node to
	/// queue the follow-up reads for.
	/// </summary>
	private sealed class ReadSceneListContext
	{
		public DynadimmerSceneController controller;

		public NetworkNode node;

		internal void OnMessageReceived(CommunicationMessage message)
		{
			controller.OnSceneCountRead(message, node);
		}
	}

	/// <summary>
	/// One instance is shared by every SceneContext in a batch, and its ReadStatus is the first
	/// action in that batch.
	/// </summary>
	private sealed class SceneStatusContext
	{
		public DynadimmerSceneController controller;

		public NetworkNode node;

		internal void ReadStatus()
		{
			controller.__n54f6c2c8befae0d0c8ac7725(node);
		}
	}

	/// <summary>
	/// Holds its own copy of the index. A C# for-loop variable is shared across passes, so
	/// capturing it directly would let every queued action see its final value.
	/// </summary>
	private sealed class SceneContext
	{
		public SceneStatusContext status;

		public int sceneIndex;

		internal void ReadSceneState()
		{
			status.controller.ReadScene(sceneIndex, status.node);
		}
	}

	internal DynadimmerSceneController(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	protected override void WriteEnabledState(bool enabled, NetworkNode node)
	{
		// This is the only write method here that wraps its write in unlock and lock calls on the
		// same bank.
		UnlockMemoryBank((ushort)AddressTable.oo(26), node);
		int bank = AddressTable.oo(26);
		int address = AddressTable.oo(3);
		byte[] data = new byte[AddressTable.oo(0)];
		data[AddressTable.oo(1)] = Convert.ToByte(enabled);
		WriteMemoryBank((ushort)bank, (byte)address, data, node);
		LockMemoryBank((ushort)AddressTable.oo(26), node);
	}

	protected override void ReadDimmerSettings(NetworkNode node)
	{
		ReadMemoryBank((ushort)AddressTable.oo(26), (byte)AddressTable.oo(3), (byte)AddressTable.oo(0), OnDimmerSettingsRead, node);
	}

	protected override void WriteScheduleTime(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
	{
		int bank = AddressTable.oo(26);
		int address = AddressTable.oo(17);
		// The ushort cast keeps only the low 16 bits, so out-of-range values wrap instead of
		// failing.
		byte[] timeData = Conversion.ToBigEndianByteArray((ushort)midnightLine);
		WriteMemoryBank((ushort)bank, (byte)address, timeData, node);
		// The mode byte is the sum of two choices, one for each flag, and is written in a separate
		// call after the time.
		int mode = timeReference ? AddressTable.oo(0) : AddressTable.oo(1);
		mode += overrideEnabled ? AddressTable.oo(1) : AddressTable.oo(2);
		int modeBank = AddressTable.oo(26);
		int modeAddress = AddressTable.oo(15);
		byte[] modeData = new byte[AddressTable.oo(0)];
		modeData[AddressTable.oo(1)] = (byte)mode;
		WriteMemoryBank((ushort)modeBank, (byte)modeAddress, modeData, node);
	}

	protected override void WriteSceneCount(int scenesCount, NetworkNode node)
	{
		int bank = AddressTable.oo(26);
		int address = AddressTable.oo(14);
		byte[] data = new byte[AddressTable.oo(0)];
		data[AddressTable.oo(1)] = (byte)scenesCount;
		WriteMemoryBank((ushort)bank, (byte)address, data, node);
	}

	protected override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
	{
		// Scene records sit at a fixed stride from a base offset. ReadScene uses the same formula
		// and OnSceneRead inverts it. The byte cast on the address truncates large results.
		int sceneAddress = AddressTable.oo(27) + sceneNumber * AddressTable.oo(17);

		byte[] hourData = new byte[AddressTable.oo(0)];
		hourData[AddressTable.oo(1)] = (byte)scene.Hour;
		WriteMemoryBank((ushort)AddressTable.oo(26), (byte)sceneAddress, hourData, node);

		byte[] minuteData = new byte[AddressTable.oo(0)];
		minuteData[AddressTable.oo(1)] = (byte)scene.Minute;
		WriteMemoryBank((ushort)AddressTable.oo(26), (byte)(sceneAddress + AddressTable.oo(0)), minuteData, node);

		byte[] dimLevelData = new byte[AddressTable.oo(0)];
		dimLevelData[AddressTable.oo(1)] = (byte)scene.DimLevel;
		WriteMemoryBank((ushort)AddressTable.oo(26), (byte)(sceneAddress + AddressTable.oo(2)), dimLevelData, node);

		// Fade is written as two big-endian bytes. OnSceneRead rebuilds it from two reply bytes,
		// shifting the first one up as the high part.
		byte[] fadeData = new byte[AddressTable.oo(2)];
		fadeData[AddressTable.oo(1)] = (byte)((uint)scene.Fade >> AddressTable.oo(14));
		fadeData[AddressTable.oo(0)] = (byte)(uint)scene.Fade;
		WriteMemoryBank((ushort)AddressTable.oo(26), (byte)(sceneAddress + AddressTable.oo(7)), fadeData, node);
	}

	protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
	{
		ReadSceneListContext context = new ReadSceneListContext();
		context.controller = this;
		context.node = node;
		ReadMemoryBank((ushort)AddressTable.oo(26), (byte)AddressTable.oo(14), (byte)AddressTable.oo(0), context.OnMessageReceived, context.node);
	}

	protected override void __n54f6c2c8befae0d0c8ac7725(NetworkNode node)
	{
		// Both replies feed the enabled state. OnScheduleModeRead can only narrow it.
		ReadMemoryBank((ushort)AddressTable.oo(26), (byte)AddressTable.oo(17), (byte)AddressTable.oo(2), UpdateEnabledFlag, node);
		ReadMemoryBank((ushort)AddressTable.oo(26), (byte)AddressTable.oo(15), (byte)AddressTable.oo(0), OnScheduleModeRead, node);
	}

	protected override void ReadScene(int sceneIndex, NetworkNode node)
	{
		int sceneAddress = AddressTable.oo(27) + sceneIndex * AddressTable.oo(17);
		ReadMemoryBank((ushort)AddressTable.oo(26), (byte)sceneAddress, (byte)AddressTable.oo(17), OnSceneRead, node);
	}

	private void OnDimmerSettingsRead(CommunicationMessage message)
	{
		// Passes ds whether the first reply byte is above the AddressTable.oo(1) value.
		ds(message.Data[AddressTable.oo(1)] > AddressTable.oo(1));
	}

	private void OnScheduleModeRead(CommunicationMessage message)
	{
		bool firstFlag = Convert.ToBoolean(message.Data[AddressTable.oo(1)] & AddressTable.oo(0));
		bool secondFlagMatches = (Convert.ToBoolean(message.Data[AddressTable.oo(1)] & AddressTable.oo(2)) ? 1 : 0) == AddressTable.oo(1);
		int state = firstFlag ? AddressTable.oo(1) : ((secondFlagMatches ? 1 : 0) == AddressTable.oo(1) ? 1 : 0);
		// ANDing with the current value means this reply can clear ScenesEnabled but never set it.
		ScenesEnabled = ((ScenesEnabled ? 1 : 0) & state) != 0;
	}

	private void OnSceneRead(CommunicationMessage message)
	{
		// The counter rises once for every reply, whatever its address.
		ReceivedSceneCount = ReceivedSceneCount + AddressTable.oo(0);
		// Recovers the scene index from the reply address by undoing the stride formula used in
		// ReadScene.
		int sceneIndex = (message.Addr - AddressTable.oo(27)) / AddressTable.oo(17);
		int hour = message.Data[AddressTable.oo(1)];
		int minute = message.Data[AddressTable.oo(0)];
		int dimLevel = message.Data[AddressTable.oo(2)];
		int fade = (message.Data[AddressTable.oo(7)] << AddressTable.oo(14)) + message.Data[AddressTable.oo(3)];
		Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));
		// ds is called only when the two counts are exactly equal, so it fires at most once per
		// pass of the counter through ExpectedSceneCount.
		if (ReceivedSceneCount == ExpectedSceneCount)
		{
			ds(Scenes, ScenesEnabled);
		}
	}

	private void OnSceneCountRead(CommunicationMessage message, NetworkNode node)
	{
		SceneStatusContext statusContext = new SceneStatusContext();
		statusContext.controller = this;
		statusContext.node = node;
		ExpectedSceneCount = (int)message.Data[AddressTable.oo(1)];
		// A count above this bound queues nothing, so no scene replies arrive and OnSceneRead
		// never reaches ds.
		if (ExpectedSceneCount > AddressTable.oo(2))
		{
			return;
		}
		List<Action> commandsBatch = new List<Action>();
		commandsBatch.Add(statusContext.ReadStatus);
		for (int sceneIndex = AddressTable.oo(1); sceneIndex < ExpectedSceneCount; sceneIndex += AddressTable.oo(0))
		{
			SceneContext sceneContext = new SceneContext();
			sceneContext.status = statusContext;
			sceneContext.sceneIndex = sceneIndex;
			commandsBatch.Add(sceneContext.ReadSceneState);
		}
		// The whole batch goes into the existing LumiStep Scenes sub-queue, with the status read
		// ahead of the scene reads in index order.
		QueueActionsToExistingSubQueue(commandsBatch, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)AddressTable.oo(2), statusContext.node);
	}
}
