/*
 * Sets emergency values by writing one byte straight into the HighMemory bank and keeps the reads
 * inherited from DeviceController. Each setter builds a one-byte buffer, unlocks the bank, writes
 * the byte at the setting's item offset and then locks the bank again.
 */
using System;
using CommLayer;
using NetworkLayout;

class CommandWriter : DeviceController
{
	internal CommandWriter(ICommunicationManager commManager) : base(commManager)
	{
	}

	protected override void WriteEmergencyLevel(int emergencyLevel, NetworkNode node)
	{
		var buffer = new byte[1];
		// Convert.ToByte throws OverflowException for levels outside 0 to 255, so a level of 256
		// fails before the bank is unlocked.
		buffer[0] = Convert.ToByte(emergencyLevel);
		UnlockMemoryBank((ushort)MemoryBankA.HighMemory, node);
		WriteMemoryBank((ushort)MemoryBankA.HighMemory, (byte)MemoryItemHighMemory.EmergencyLight, buffer, node);
		LockMemoryBank((ushort)MemoryBankA.HighMemory, node);
	}

	protected override void WriteDimmingCommand(bool dimmingEnabled, NetworkNode node)
	{
		var buffer = new byte[1];
		// True is stored as 0x01 and false as 0x00, which the inherited reads decode back as true
		// and false.
		buffer[0] = (byte)(dimmingEnabled ? 0x01 : 0x00);
		UnlockMemoryBank((ushort)MemoryBankA.HighMemory, node);
		WriteMemoryBank((ushort)MemoryBankA.HighMemory, (byte)MemoryItemHighMemory.EmergencyMode, buffer,
			node);
		LockMemoryBank((ushort)MemoryBankA.HighMemory, node);
	}

	protected override void WriteFeatureCommand(bool featureEnabled, NetworkNode node)
	{
		var buffer = new byte[1];
		buffer[0] = (byte)(featureEnabled ? 0x01 : 0x00);
		UnlockMemoryBank((ushort)MemoryBankA.HighMemory, node);
		WriteMemoryBank((ushort)MemoryBankA.HighMemory, (byte)MemoryItemHighMemory.EmergencyFeature, buffer,
			node);
		LockMemoryBank((ushort)MemoryBankA.HighMemory, node);
	}
}
