using System;
using CommLayer;
using NetworkLayout;
using FeatureGenerics;
using Utility.ErrorLogger;
using CommLayerInterface;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using NetworkLayout.DataManagers;
using NetworkLayout.ThreadingUtilities;
using FeatureGenerics.AbstractBaseClasses;
using System.Collections;

/// <summary>Module Memory</summary>
internal class MinDimLevelBankFeature : FeatureBase
{
    #region constructors
    #region three source
    /// <param name="commManager">Specify a specific ICommunicationManager to use</param>
    public MinDimLevelBankFeature(ICommunicationManager commManager) : base(commManager) { }
    #endregion
    #endregion

    #region public
    #region properties
    #endregion

    #region methods
    #region three source
    /// <summary>Specify memory banks that this feature utilizes</summary>
    /// <returns>Unique list of all the memory banks that this feature uses</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // The read and the write below use the same bank, so it is the only one listed.
        return new List<ushort>() { (ushort)ConstantTable.qd(19) };
    }

    /// <summary>Queue setting the minimum dimming level on the module.</summary>
    /// <param name="minDimLevel">minimum dimming level value</param>
    /// <param name="node">the device that this action will be queued to execute on</param>
    /// <exception cref="ArgumentException">if minDimLevel is not in the correct range</exception>
    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        if (minDimLevel < ConstantTable.qd(20) || minDimLevel > ConstantTable.qd(17))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange
                , Labels.qa(7565), Labels.qa(7673)));

        // The check runs on the caller's value; only the scaled, rounded value is queued and
        // written.
        int minDimLevelData = (int)Math.Round(minDimLevel * ConstantTable.wy(0));
        // Cleared before queuing so no earlier value is reported while this write is pending.
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => { WriteMinDimLevel(minDimLevelData, node); }, Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantTable.qd(10), node);
    }

    /// <summary>Reads the minimum dimming level from the module.</summary>
    /// <param name="node">the device that this action will be queued to execute on</param>
    protected override void RequestMinDimLevelBank(NetworkNode node)
    {
        // Bank and offset match WriteMinDimLevel, so the value read back is the one last written.
        ReadMemoryBank((ushort)ConstantTable.qd(19), (byte)ConstantTable.qd(21), (byte)ConstantTable.qd(7), OnMinDimLevelRead, node);
    }

    /// <summary>Writes the mininum dimming level to the module.</summary>
    /// <param name="minDimLevel">minimum dimming level</param>
    /// <param name="node">the device that this action will be queued to execute on</param>
    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for a negative value or one above 65535;
        // BitConverter gives bytes in the machine's byte order.
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));
        ushort bank = (ushort)ConstantTable.qd(19);
        byte location = (byte)ConstantTable.qd(21);
        // The write sits between an unlock and a lock of the same bank; the bank is locked again
        // after every write.
        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, location, data, node);
        LockMemoryBank(bank, node);
    }

    private void OnMinDimLevelRead(CommunicationMessage message)
    {
        // Only one byte of the reply is taken, even though the write sends two bytes.
        int minDimLevel = message.Data[ConstantTable.qd(9)];
        // Dividing by the same factor the write multiplied by turns the stored value back into the
        // caller's scale.
        minDimLevel = (int)Math.Round(minDimLevel / ConstantTable.wy(0));

        UpdateFeatureData(minDimLevel);
    }
    #endregion
    #endregion
    #endregion
}
