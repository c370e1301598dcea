/*
 * Reads a node's emergency settings from the HighMemory bank and sets them by sending command
 * entries to the LowMemory bank. Each request reads one byte at the item's offset and hands the
 * decoded value to an Update method in a callback. Results therefore come back through those
 * methods rather than as return values. Subclasses can replace the writes and still use these
 * reads.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DeviceController : BaseEmergencyFeatureCommands
{
	internal DeviceController(ICommunicationManager commManager) : base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)MemoryBankA.HighMemory };
	}

	protected override void RequestEmergencyLevel(NetworkNode node)
	{
		ReadMemoryBank((ushort)MemoryBankA.HighMemory, (byte)MemoryItemHighMemory.EmergencyLight, 1,
			message =>
			{
				// The read asks for one byte, so only Data[0] is used: a stored 0x05 becomes level
				// 5.
				var emergencyLevel = message.Data[0];

				UpdateEmergencyLevel((int)emergencyLevel);
			}, node);
	}

	protected override void RequestEmergencyAck(NetworkNode node)
	{
		ReadMemoryBank((ushort)MemoryBankA.HighMemory, (byte)MemoryItemHighMemory.EmergencyMode, 1,
			message =>
			{
				var dimmingMode = message.Data[0];

				// Any byte other than 0x01, including 0x02, decodes as false.
				UpdateDimmingMode(dimmingMode == 0x01);
			}, node);
	}

	protected override void RequestDimmingState(NetworkNode node)
	{
		ReadMemoryBank((ushort)MemoryBankA.HighMemory, (byte)MemoryItemHighMemory.EmergencyFeature, 1,
			message =>
			{
				var featureEnabled = message.Data[0];

				UpdateFeatureEnabled(featureEnabled == 0x01);
			}, node);
	}

	protected override void WriteEmergencyLevel(int emergencyLevel, NetworkNode node)
	{
		// Byte 0 holds the level and byte 1 the HighMemory offset of EmergencyLight, and both go
		// out in one SetEmergencyMode entry.
		var buffer = new byte[2];
		buffer[1] = (byte)MemoryItemHighMemory.EmergencyLight;
		buffer[0] = Convert.ToByte(emergencyLevel);
		WriteCommandEntry((ushort)MemoryBankA.LowMemory, (byte)CommandEntry.SetEmergencyMode, buffer, node, true);
	}

	protected override void WriteDimmingCommand(bool dimmingEnabled, NetworkNode node)
	{
		var buffer = new byte[]
		{
			dimmingEnabled ? (byte)0x02 : (byte)CommandValue.SetToSceneMode
		};
		WriteCommandEntry((ushort)MemoryBankA.LowMemory, (byte)CommandEntry.SetEmergencyMode, buffer, node, true);
	}

	protected override void WriteFeatureCommand(bool featureEnabled, NetworkNode node)
	{
		// Enabled is encoded as 0x00 and disabled as 0x01 in this entry.
		var buffer = new byte[] { featureEnabled ? (byte)0x00 : (byte)0x01 };
		WriteCommandEntry((ushort)MemoryBankA.LowMemory, (byte)CommandEntry.SetEmergencyMode, buffer, node, true);
	}
}
