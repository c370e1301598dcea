/*
 * Reads and writes the step-dimming settings of a network node through the Settings memory bank.
 * Each read passes a callback that decodes the returned bytes and appends them as rows to
 * FeatureData tables keyed by FeatureSet.StepDimming names. Each write unlocks the bank, writes
 * its bytes and then locks the bank again. Mode and the three active dim levels are handled as one
 * contiguous block that starts at the mode address, so the byte order in reads and writes must
 * match.
 */
using System.Collections.Generic;

using DeviceLayerInterface;

using CommLayer;
using CommLayerInterface;

using NetworkLayout;

using Utility;


internal class StepDimmingFeature : MemoryBankFeatureBase
{
    public StepDimmingFeature(ICommunicationManager commManager)
        : base(commManager)
    { }

    /// <summary>
    /// Reports Settings as the only bank this feature uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { MemoryBanks.Settings };
    }
    protected override void ReadEnabledState(NetworkNode node)
    {
        // The flag is decoded as enabled when the first returned byte is at or above the True
        // value, so any larger byte also counts as enabled.
        ReadMemoryBank(MemoryBanks.Settings, (byte)MemoryBanks.SettingsAddresses.StepDimming_Enabled, (byte)MemoryBanks.SettingsBlockSizes.StepDimming_Enabled, r_enabledMessage => FeatureData[FeatureSet.StepDimming.Enabled].Rows.Add(r_enabledMessage.Data[0] >= (int)MemoryBanks.SettingsValues.StepDimming_Enabled_True), node);
    }
    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        byte enabledValue = enabled ? (byte)MemoryBanks.SettingsValues.StepDimming_Enabled_True : (byte)MemoryBanks.SettingsValues.StepDimming_Enabled_False;

        UnlockMemoryBank(MemoryBanks.Settings, node);
        WriteMemoryBank(MemoryBanks.Settings, (byte)MemoryBanks.SettingsAddresses.StepDimming_Enabled, new byte[] { enabledValue }, node);
        LockMemoryBank(MemoryBanks.Settings, node);
    }
    protected override void ReadModeState(NetworkNode node)
    {
        ReadMemoryBank(MemoryBanks.Settings, (byte)MemoryBanks.SettingsAddresses.StepDimming_Mode, (byte)((int)MemoryBanks.SettingsBlockSizes.StepDimming_Mode +
                        (int)MemoryBanks.SettingsBlockSizes.StepDimming_BiLevelActiveDimLevel + (int)MemoryBanks.SettingsBlockSizes.StepDimming_TriLevelLine1ActiveDimLevel +
                        (int)MemoryBanks.SettingsBlockSizes.StepDimming_TriLevelLine2ActiveDimLevel),
                        r_modeMessage =>
                        {
                            FeatureData[FeatureSet.StepDimming.Mode].Rows.Add(r_modeMessage.Data[0]);
                            FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows.Add(r_modeMessage.Data[1]);
                            FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(r_modeMessage.Data[2]);
                            FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(r_modeMessage.Data[3]);
                        }, node);
    }
    protected override void WriteDimmingValues(Dictionary<string, byte> values, NetworkNode node)
    {
        // Indexing throws KeyNotFoundException if any of the four keys is missing from values. The
        // array order must match the read order above, or fields land at the wrong addresses.
        byte[] modeValueBytes = new byte[]
        {
                    values[FeatureSet.StepDimming.Mode],
                    values[FeatureSet.StepDimming.BiLevelActiveDimLevel],
                    values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel],
                    values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel]
                };

        UnlockMemoryBank(MemoryBanks.Settings, node);
        WriteMemoryBank(MemoryBanks.Settings, (byte)MemoryBanks.SettingsAddresses.StepDimming_Mode, modeValueBytes, node);
        LockMemoryBank(MemoryBanks.Settings, node);
    }
}
