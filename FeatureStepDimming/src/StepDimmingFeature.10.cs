/*
 * Reads and writes step dimming settings on a network node through the base class's memory-bank
 * calls. Reads add one row per value to the FeatureData tables named by FeatureSet.StepDimming
 * keys. Writes put bytes back at the same offsets, each one wrapped in a lock and unlock of the
 * bank.
 */
using NetworkLayout;
using System.Collections.Generic;
using Utility;
using CommLayerInterface;
using CommLayer;
using Dt = System.Data;

internal class StepDimmingFeature : DimmingFeatureBase
{
    public StepDimmingFeature(ICommunicationManager commManager) : base(commManager)
    {            
    }

    /// <summary>
    /// Reports bank 1028 as the only bank this feature uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { 1028 };
    }

    #region Get Calls

    protected override void ReadEnabled(NetworkNode node)
    {
        // Reads one byte at offset 4; any nonzero value counts as enabled, so 0 gives false and 5
        // gives true.
        ReadMemoryBank(BankIds.StepDimming.StepDimming, 4, 1, (msg) =>
        {
            FeatureData[FeatureSet.StepDimming.Enabled].Rows.Add(msg.Data[0] >= (byte) 1);
        },
        node);
    }

    protected override void ReadValues(NetworkNode node)
    {
        // Reads four bytes from offset 3, and Data[0] through Data[3] map in order to the mode and
        // the three dim levels.
        ReadMemoryBank(BankIds.StepDimming.StepDimming, 3, 4, (message) =>
        {
            FeatureData[FeatureSet.StepDimming.Mode].Rows.Add(message.Data[0]);
            FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[1]);
            FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[2]);
            FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[3]);
        }, node);
    }

    #endregion

    #region Set Calls

    protected override void SetEnabled(bool enabled, NetworkNode node)
    {
        //Lock Bank
        LockMemoryBank(BankIds.StepDimming.StepDimming, node);

        //Write the parameters
        WriteMemoryBank(BankIds.StepDimming.StepDimming, 4, new byte[] { (byte)(enabled ? POWER_DEFAULT.ON : POWER_DEFAULT.OFF) }, node);
        
        //UnLock Bank
        UnlockMemoryBank(BankIds.StepDimming.StepDimming, node);        
    }

    protected override void WriteValues(Dictionary<string, byte> values, NetworkNode node)
    {
        // All four keys must be present in values, or the Dictionary indexer throws before the
        // bank is locked.
        var writeContent = new byte[4];

        writeContent[0] = values[FeatureSet.StepDimming.Mode];
        writeContent[1] = values[FeatureSet.StepDimming.BiLevelActiveDimLevel];
        writeContent[2] = values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
        writeContent[3] = values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];




        //Lock Bank
        LockMemoryBank(BankIds.StepDimming.StepDimming, node);

        //Write the parameters
        WriteMemoryBank(BankIds.StepDimming.StepDimming, 3, writeContent, node);
                
        //Unlock Bank
        UnlockMemoryBank(BankIds.StepDimming.StepDimming, node);
    }

    #endregion
}
