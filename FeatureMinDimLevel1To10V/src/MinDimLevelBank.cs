using System;
using System.Collections.Generic;
using CommLayer;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using FeatureGenerics;

/// <summary>
/// Feature handler that reads and writes the minimum dim level through one memory bank, scaling
/// values between the requested level and the stored form.
/// </summary>
class MinDimLevelBank : BankFeatureBase
{

    /// <summary>
    /// Initializes a new instance of the <see cref="MinDimLevelBank"/> class.
    /// </summary>
    public MinDimLevelBank(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantProvider.qd(19) };
    }

    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Out-of-range levels throw before anything is cleared or queued, so cached data stays
        // intact on failure.
        if (minDimLevel < ConstantProvider.qd(20) || minDimLevel > ConstantProvider.qd(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.qa(13827), StringTable.qa(13879)));
        }
        else
        {
            // The level is scaled and rounded here, once, so the queued write carries the stored
            // form rather than the requested level.
            int minDimLevelData = (int)Math.Round(minDimLevel * ConstantProvider.wy(0));

            // Stale results are cleared before queuing so a later read sees only the outcome of
            // this write.
            FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
            QueueAction(() => WriteMinDimLevel(minDimLevelData, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Write, node);
        }
    }

    /// <summary>
    /// Called to process the response to the min dim level query.
    /// </summary>
    /// <param name="message">The response to the min dim level query</param>
    private void UpdateMinDimLevel(CommunicationMessage message)
    {
        int minDimLevel = message.Data[ConstantProvider.qd(9)];

        // Reverses the scaling used on write; rounding both ways means a read-back value can
        // differ slightly from what was requested.
        minDimLevel = (int)Math.Round(minDimLevel / ConstantProvider.wy(0));

        UpdateResults(minDimLevel);
    }

    protected override void LoadExtestedMemoryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.qd(19), (byte)ConstantProvider.qd(21),
            (byte)ConstantProvider.qd(7), UpdateMinDimLevel, node);

    }

    /// <summary>
    /// Encodes the write memory bank.
    /// </summary>
    /// <param name="minDimLevel">Min Dim Level</param>
    /// <param name="node">Node.</param>
    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException if the scaled value falls outside the ushort
        // range.
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));

        // The bank is unlocked before the write and locked again after it; this order must be
        // kept.
        UnlockMemoryBank((ushort)ConstantProvider.qd(19), node);
        WriteMemoryBank((ushort)ConstantProvider.qd(19), (byte)ConstantProvider.qd(21), data, node);
        LockMemoryBank((ushort)ConstantProvider.qd(19), node);
    }
}
