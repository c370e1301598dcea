using System;
using CommLayer;
using NetworkLayout;
using System.Linq;
using FeatureGenerics;
using Utility.ErrorLogger;
using CommLayerInterface;
using System.Collections;
using System.Collections.Generic;
using NetworkLayout.DataManagers;
using NetworkLayout.ThreadingUtilities;
using FeatureGenerics.AbstractBaseClasses;

/// <summary>
/// Unlike MinDimLevelBankFeature, the minimum level is stored unscaled, and an on/off setting is
/// read from one bank and written through a command entry.
/// </summary>
internal class EnabledFeature : FeatureBase
{
    #region public
    #region constants
    #endregion

    #region constructors
    #region three source
    /// <param name="commManager">Specify a specific ICommunicationManager to use</param>
    public EnabledFeature(ICommunicationManager commManager) : base(commManager) { }
    #endregion
    #endregion

    #region properties
    #endregion

    #region methods
    #region three source
    /// <summary>Specify memory banks that this feature utilizes</summary>
    /// <returns>Unique list of all the memory banks that this feature uses</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only this bank is listed, though RequestEnabledBank reads another bank and
        // WriteEnabledBank writes through a command entry.
        return new List<ushort>() { (ushort)ConstantTable.qd(22) };
    }

    /// <summary>Queue reading whether 1-10V is enabled.</summary>
    /// <param name="node">the device that this action will be queued to execute on</param>
    internal void ReadEnabled(NetworkNode node)
    {
        // Cleared first so a stale on/off value is not reported while the read is queued.
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => { RequestEnabledBank(node); }, Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantTable.qd(13), node);
    }

    /// <summary>Queue turning the 1-10V feature off or on.</summary>
    /// <param name="enabled">A value indicating whether 1-10 is enabled or disabled.</param>
    /// <param name="node">the device that this action will be queued to execute on</param>
    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => { WriteEnabledBank(enabled, node); }, Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantTable.qd(10), node);
    }

    /// <summary>Queue setting the minimum dimming level on the module.</summary>
    /// <param name="minDimLevel">minimum dimming level value</param>
    /// <param name="node">the device that this action will be queued to execute on</param>
    /// <exception cref="ArgumentException">if minDimLevel is not in the correct range</exception>
    internal override void SetMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // No scaling here: the checked value is what is written and read back.
        if (minDimLevel < ConstantTable.qd(9) || minDimLevel > ConstantTable.qd(17))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange
                , Labels.qa(7650), Labels.qa(7662)));

        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => { WriteMinDimLevel(minDimLevel, node); }, Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantTable.qd(10), node);
    }

    /// <summary>Reads the minimum dimming level from the module.</summary>
    /// <param name="node">the device that this action will be queued to execute on</param>
    protected override void RequestMinDimLevelBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(11), (byte)ConstantTable.qd(7), OnMinDimLevelRead, node);
    }

    /// <summary>Writes the mininum dimming level to the module.</summary>
    /// <param name="minDimLevel">minimum dimming level</param>
    /// <param name="node">the device that this action will be queued to execute on</param>
    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.qd(7)];
        // The cast keeps only the low eight bits of minDimLevel.
        data[ConstantTable.qd(9)] = (byte)minDimLevel;
        ushort bank = (ushort)ConstantTable.qd(22);
        byte location = (byte)ConstantTable.qd(11);
        // Unlock, write, lock run in this order inside one queued action.
        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, location, data, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>Queue getting the read from the 1-10V Enabled.</summary>
    /// <param name="node">the device that this action will be queued to execute on</param>
    protected virtual void RequestEnabledBank(NetworkNode node)
    {
        // This bank differs from the one in UsedMemoryBanks.
        ReadMemoryBank((ushort)ConstantTable.qd(23), (byte)ConstantTable.qd(8), (byte)ConstantTable.qd(7), OnEnabledBankRead, node);
    }

    /// <summary>
    /// Sets the line voltage 1-10V configuration value.
    /// Turn the 1-10V feature off or on.
    /// </summary>
    /// <param name="enabled">
    /// A value indicating whether 1-10 is enabled or disabled.
    /// </param>
    /// <param name="node">the device that this action will be queued to execute on</param>
    protected virtual void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.qd(13)];
        // The buffer is filled in one order and reversed before sending, so these positions refer
        // to the order before the reversal.
        data[ConstantTable.qd(9)] = (byte)ConstantTable.qd(10);
        // Convert.ToByte gives 1 for true and 0 for false.
        data[ConstantTable.qd(7)] = Convert.ToByte(enabled);
        Array.Reverse(data);
        // The final argument is ConstantTable.qd(7) compared with zero, so it is fixed for every
        // call.
        WriteCommandEntry((ushort)ConstantTable.qd(24), (byte)ConstantTable.qd(13), data, node, ConstantTable.qd(7) != 0);
    }

    protected virtual void OnEnabledBankRead(CommunicationMessage message)
    {
        // BitArray indexes bits starting with the lowest bit of the first byte, so the index below
        // is a bit position, not a byte index.
        BitArray data = new BitArray(message.Data);
        bool value = data[ConstantTable.qd(10)];

        UpdateFeatureData(value);
    }

    private void OnMinDimLevelRead(CommunicationMessage message)
    {
        // Taken as is; the write does not scale this value, so the read does not either.
        int minDimLevel = message.Data[ConstantTable.qd(9)];

        UpdateFeatureData(minDimLevel);
    }
    #endregion
    #endregion
    #endregion
}
