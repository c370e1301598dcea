/*
 * Writes the emergency level, dimming flag and feature enable flag to a node's emergency feature
 * memory bank. Each value goes out as a one-byte payload that is built before the bank is
 * unlocked, written at its own address, and followed by a lock of the bank.
 */
using System;

internal class BankPayloadWriter : BankCommandBase
{
	internal BankPayloadWriter(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}

	protected override void WriteEmergencyLevel(int emergencyLevel, NetworkLayout.NetworkNode node)
	{
        byte[] data = new byte[1];
        // Convert.ToByte throws OverflowException for any level outside 0 to 255 instead of
        // truncating it, and it throws before the bank is unlocked.
        data[0] = Convert.ToByte(emergencyLevel);

		base.UnlockMemoryBank(EmergencyFeatureMemoryBank.BankAddress, node);
		base.WriteMemoryBank(EmergencyFeatureMemoryBank.BankAddress, EmergencyFeatureMemoryBank.LevelAddress, data, node);
		base.LockMemoryBank(EmergencyFeatureMemoryBank.BankAddress, node);
	}

	protected override void WriteDimmingState(bool dimmingEnabled, NetworkLayout.NetworkNode node)
	{
        var data = new byte[1];
        // The flag is encoded as 1 for true and 0 for false.
        data[0] = (byte)(dimmingEnabled ? 1 : 0);
		
		base.UnlockMemoryBank(EmergencyFeatureMemoryBank.BankAddress, node);
		base.WriteMemoryBank(EmergencyFeatureMemoryBank.BankAddress, EmergencyFeatureMemoryBank.DimmingEnabledAddress, data, node);
		base.LockMemoryBank(EmergencyFeatureMemoryBank.BankAddress, node);
	}

	protected override void WriteFeatureState(bool featureEnabled, NetworkLayout.NetworkNode node)
	{
        var data = new byte[1];
        data[0] = (byte)(featureEnabled ? 1 : 0);

        base.UnlockMemoryBank(EmergencyFeatureMemoryBank.BankAddress, node);
        base.WriteMemoryBank(EmergencyFeatureMemoryBank.BankAddress, EmergencyFeatureMemoryBank.FeatureEnableAddress, data, node);
        base.LockMemoryBank(EmergencyFeatureMemoryBank.BankAddress, node);
    }
}
