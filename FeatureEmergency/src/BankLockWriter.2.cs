/// <summary>
/// Writes emergency settings to a node's emergency feature memory bank. Each override unlocks the
/// bank, writes one byte at its own address within it, and then locks the bank again. Each call
/// therefore changes one value and leaves the bank relocked.
/// </summary>
internal class BankLockWriter : BankCommandBase
{
	internal BankLockWriter(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}

	protected override void WriteEmergencyLevel(int emergencyLevel, NetworkLayout.NetworkNode node)
	{
		UnlockMemoryBank(EmergencyFeatureMemoryBank.BankAddress, node);
		// The (byte) cast keeps only the low eight bits in the default unchecked context, so a
		// level of 300 is written as 44.
		WriteMemoryBank(EmergencyFeatureMemoryBank.BankAddress, EmergencyFeatureMemoryBank.LevelAddress, new byte[] { (byte)emergencyLevel }, node);
		LockMemoryBank(EmergencyFeatureMemoryBank.BankAddress, node);
	}

	protected override void WriteDimmingState(bool dimmingEnabled, NetworkLayout.NetworkNode node)
	{
		UnlockMemoryBank(EmergencyFeatureMemoryBank.BankAddress, node);
		WriteMemoryBank(EmergencyFeatureMemoryBank.BankAddress, EmergencyFeatureMemoryBank.DimmingEnabledAddress, new byte[] { Utility.Conversion.ToByte(dimmingEnabled) }, node);
		LockMemoryBank(EmergencyFeatureMemoryBank.BankAddress, node);
	}

	protected override void WriteFeatureState(bool featureEnabled, NetworkLayout.NetworkNode node)
	{
		UnlockMemoryBank(EmergencyFeatureMemoryBank.BankAddress, node);
		WriteMemoryBank(EmergencyFeatureMemoryBank.BankAddress, EmergencyFeatureMemoryBank.FeatureEnableAddress, new byte[] { Utility.Conversion.ToByte(featureEnabled) }, node);
		LockMemoryBank(EmergencyFeatureMemoryBank.BankAddress, node);
	}
}
