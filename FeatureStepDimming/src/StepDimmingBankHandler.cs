/*
 * Reads and writes a node's step-dimming settings held in the UserData memory bank. Read requests
 * return asynchronously through EnabledCallback or ModeCallback. Each callback appends one row per
 * reply to the matching FeatureData table. Every write is wrapped as unlock, write, lock on that
 * same bank, in that order. The four-byte step-dimming block uses the same byte layout for both
 * reading and writing.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;


internal class StepDimmingBankHandler : MemoryBankFeature
{
    public StepDimmingBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    
    public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { (ushort)MemoryBanks.UserData };
	}

	protected override void RequestEnabledState(NetworkNode node)
	{
        ReadMemoryBank((ushort)MemoryBanks.UserData, (byte)UserDataCommands.ModeConfig, 
            (byte)ModeConfig.StepDimming, EnabledCallback, node);
    }

    protected override void SetEnabledState(Boolean enabled, NetworkNode node)
	{
		// The flag is sent as a one-byte payload at the ModeConfig command.
		byte byteTrue = enabled ? (byte)CommandOption.True : (byte)CommandOption.False;

		UnlockMemoryBank((ushort)MemoryBanks.UserData, node);
		WriteMemoryBank((ushort)MemoryBanks.UserData, (byte)UserDataCommands.ModeConfig, new byte[] { byteTrue }, node);
		LockMemoryBank((ushort)MemoryBanks.UserData, node);
	}

    protected override void RequestModeState(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.UserData, (byte)UserDataCommands.StepDimming,
            4, ModeCallback, node);
    }

    /// <summary>
    /// The dictionary must hold all four keys; a missing one throws KeyNotFoundException before the
    /// bank is unlocked or anything is sent.
    /// </summary>
    protected override void WriteStepDimmingValues(Dictionary<string, byte> values, NetworkNode node)
    {
        byte[] data = new byte[4];
        data[0] = values[FeatureSet.StepDimming.Mode];
        data[1] = values[FeatureSet.StepDimming.BiLevelActiveDimLevel];
        data[2] = values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
        data[3] = values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];

        UnlockMemoryBank((ushort)MemoryBanks.UserData, node);
        WriteMemoryBank((ushort)MemoryBanks.UserData, (byte)UserDataCommands.StepDimming, data, node);
        LockMemoryBank((ushort)MemoryBanks.UserData, node);
    }

    void EnabledCallback(CommunicationMessage message)
    {
        // Any nonzero first byte reads as enabled, so 0x00 gives false and 0x02 gives true.
        FeatureData[FeatureSet.StepDimming.Enabled].Rows
            .Add((message.Data[0] < 1) == false);
    }

    void ModeCallback(CommunicationMessage message)
    {
        // Byte order matches the array built in WriteStepDimmingValues, so a value written at
        // index 1 comes back as the bi-level dim level.
        FeatureData[FeatureSet.StepDimming.Mode].Rows.Add(message.Data[0]);
        FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[1]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[2]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[3]);
    }
}
