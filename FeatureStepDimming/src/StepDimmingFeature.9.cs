/*
 * Reads and writes step-dimming settings held in device memory bank 0x4: an enabled flag at offset
 * 0x3, and a seven-byte block from offset 0x5 holding the mode and dim levels. Each read names a
 * callback that takes the returned bytes and adds a row to the matching FeatureData table. Each
 * write is wrapped in an unlock and a lock of the same bank.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal class StepDimmingFeature : MemoryBankFeature 
{
    public StepDimmingFeature(ICommunicationManager commManager) : base(commManager){}

    public override List<UInt16> UsedMemoryBanks()
    {
        // Bank 0x4 is the only bank that the reads and writes below touch.
        return new List<UInt16>() {0x4};
    }

    protected override void ReadDimmingMode(NetworkNode node)
    {
        //Read whether the feature is enabled or not
        ReadMemoryBank(0x4, 0x3, 0x1, new Action<CommunicationMessage>(OnEnabledRead), node);
    }

    protected override void internalSetCommand(bool enabled, NetworkNode node)
    {
        byte enable = (enabled == true ? (byte)0x1:(byte)0x0);

        UnlockMemoryBank(0x4, node);
        WriteMemoryBank(0x4, 0x3, new byte[1] {enable}, node);
        LockMemoryBank(0x4, node);
    }

    protected override void ReadDimmingLevels(NetworkNode node)
    {
        //Read the mode and all dim levels in one go
        ReadMemoryBank(0x4, 0x5, 0x7, new Action<CommunicationMessage>(OnSettingsRead), node);
    }

    protected override void WriteDimmingSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // Covers the block at offset 0x5 that ReadDimmingLevels reads, with the mode first; the
        // line 2 level sits six bytes past the start of that block.
        byte[] settings = new byte[3];
        settings[0] = values[FeatureSet.StepDimming.Mode];
        settings[1] = values[FeatureSet.StepDimming.BiLevelActiveDimLevel];
        settings[2] = values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
        // All four lookups run before the unlock, so a missing key throws KeyNotFoundException
        // without leaving the bank unlocked.
        byte line2Level = values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];

        UnlockMemoryBank(0x4, node);
        WriteMemoryBank(0x4, 0x5, settings, node);
        // 0x5 + 6 is offset 0xB, which matches Data[6] in OnSettingsRead; offsets 0x8 to 0xA are
        // left unchanged.
        WriteMemoryBank(0x4, 0x5 + 6, new byte[1] {line2Level}, node);
        LockMemoryBank(0x4, node);
    }

    private void OnEnabledRead(CommunicationMessage message)
    {
        // Any nonzero byte counts as enabled, although internalSetCommand writes only 0x1 or 0x0.
        FeatureData[FeatureSet.StepDimming.Enabled].Rows.Add(message.Data[0] >= 0x1);
    }

    private void OnSettingsRead(CommunicationMessage message)
    {
        FeatureData[FeatureSet.StepDimming.Mode].Rows.Add(message.Data[0]);
        FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[1]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[2]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[6]);
    }
}
