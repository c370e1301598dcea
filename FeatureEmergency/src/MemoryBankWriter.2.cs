/*
 * Writes each emergency setting straight into the HighMemory bank, with every one-byte write
 * placed between an unlock and a lock of that bank. Reads stay inherited from DeviceController.
 */
using CommLayer;
using NetworkLayout;
using Utility;

class MemoryBankWriter : DeviceController
{
	internal MemoryBankWriter(ICommunicationManager commManager) : base(commManager)
	{
	}
	
	protected override void WriteEmergencyLevel(int emergencyLevel, NetworkNode node)
	{
		UnlockMemoryBank((ushort)MemoryBankA.HighMemory, node);
		WriteMemoryBank((ushort)MemoryBankA.HighMemory, (byte)MemoryItemHighMemory.EmergencyLight,
			new[] { (byte)emergencyLevel }, node);
		LockMemoryBank((ushort)MemoryBankA.HighMemory, node);
	}

	protected override void WriteDimmingCommand(bool dimmingEnabled, NetworkNode node)
	{
		UnlockMemoryBank((ushort)MemoryBankA.HighMemory, node);
		WriteMemoryBank((ushort)MemoryBankA.HighMemory, (byte)MemoryItemHighMemory.EmergencyMode,
			new[] { Conversion.ToByte(dimmingEnabled) }, node);
		LockMemoryBank((ushort)MemoryBankA.HighMemory, node);
	}

	protected override void WriteFeatureCommand(bool featureEnabled, NetworkNode node)
	{
		UnlockMemoryBank((ushort)MemoryBankA.HighMemory, node);
		WriteMemoryBank((ushort)MemoryBankA.HighMemory, (byte)MemoryItemHighMemory.EmergencyFeature,
			new[] { Conversion.ToByte(featureEnabled) }, node);
		LockMemoryBank((ushort)MemoryBankA.HighMemory, node);
	}
}
