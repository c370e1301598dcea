/*
 * Drives a network node's minimum-dim-level and dim-to-off settings by turning caller requests
 * into queued memory-bank and command-entry operations. Each entry point checks its argument where
 * it has a range, clears the matching FeatureData entry, and queues a lambda under a feature key;
 * the device I/O happens later, when that lambda runs. Every memory-bank write here sits between
 * an unlock and a lock of the same bank. Reads pass a parsing callback that receives the reply
 * message. DimToOffTableDriver keeps its results in a three-column DataTable that its constructor
 * registers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using FeatureGenerics;

/// <summary>
/// Shares every operation with the legacy driver except ApplyLegacyMinDimLevel, whose only change
/// is the lower bound it accepts.
/// </summary>
internal class MinDimLevelDriver : MinDimLevelLegacyDriver
{
    public MinDimLevelDriver(ICommunicationManager commManager) : base(commManager)
    {
    }


    #region Public Methods
    internal override void ApplyLegacyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // The lower bound comes from a different ConstantTable entry than the base method uses.
        // The check runs before Clear, so a rejected value leaves the stored feature data
        // untouched.
        if (minDimLevel < ConstantTable.el(0) || minDimLevel > ConstantTable.el(6))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ("Read"), "minDimLevel"));

        // The device value is computed here, not when the queued action runs. The level is scaled
        // by a factor and rounded with Math.Round's default to-even rule, so 2.5 becomes 2 and 3.5
        // becomes 4.
        int minDimLevelData = (int)Math.Round((minDimLevel) * (ConstantTable.ir(0)));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteLegacyMinDimLevel(minDimLevelData, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantTable.el(3), node);
    }
    #endregion
}

/// <summary>
/// Stores the minimum dim level as a scaled value in one memory bank, the same bank that
/// UsedMemoryBanks reports.
/// </summary>
internal class MinDimLevelLegacyDriver : FeatureBase
{
    #region Ct'or

    public MinDimLevelLegacyDriver(ICommunicationManager commManager) : base(commManager)
    {
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Returns a list of bank numbers that will be read by this instance
    /// </summary>
    /// <returns></returns>
    public override List<UInt16> UsedMemoryBanks()
    {
        // ReadMinDimLevelData and WriteLegacyMinDimLevel both use this bank.
        return new List<UInt16> { (ushort)ConstantTable.el(7) };
    }
    #endregion

    #region protected Methods

    internal override void ApplyLegacyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        if (minDimLevel < ConstantTable.el(8) || minDimLevel > ConstantTable.el(6))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Read", "minDimLevel"));

        int minDimLevelData = (int)Math.Round((minDimLevel) * (ConstantTable.ir(0)));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteLegacyMinDimLevel(minDimLevelData, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantTable.el(3), node);
    }

    protected override void ReadMinDimLevelData(NetworkNode node)
    {
        // Reads from the same bank and offset that WriteLegacyMinDimLevel writes, and hands the
        // reply to RetrieveMinDimDataLevel.
        ReadMemoryBank((ushort)ConstantTable.el(7), (byte)ConstantTable.el(9), (byte)ConstantTable.el(0), RetrieveMinDimDataLevel, node);
    }

    protected override void WriteLegacyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException below zero or above 65535. BitConverter lays
        // out the two bytes in the host's byte order, which puts the low byte first on
        // little-endian machines.
        var value = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));
        // The write must stay between this unlock and the lock below, which leaves the bank locked
        // afterwards.
        UnlockMemoryBank((ushort)ConstantTable.el(7), node);
        WriteMemoryBank((ushort)ConstantTable.el(7), (byte)ConstantTable.el(9), value, node);
        LockMemoryBank((ushort)ConstantTable.el(7), node);
    }
    #endregion

    #region Helper Functions
    private void RetrieveMinDimDataLevel(CommunicationMessage message)
    {
        // Only one byte of the reply is used; dividing it by the write-side factor and rounding
        // undoes the scaling applied in ApplyLegacyMinDimLevel.
        int minDimLevelValue = message.Data[ConstantTable.el(2)];
        minDimLevelValue = (int)Math.Round(minDimLevelValue / ConstantTable.ir(0));
        df(minDimLevelValue);
    }
    #endregion
}

/// <summary>
/// Handles the dim-to-off enabled flag through a command entry, and keeps an unscaled minimum dim
/// level in its own memory bank.
/// </summary>
internal class DimToOffDriver : FeatureBase
{
    public DimToOffDriver(ICommunicationManager commManager) : base(commManager)
    {
    }
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (ushort)ConstantTable.el(10) };
    }

    internal void ReadDimToOffEnabled(NetworkNode node)
    {
        // Clearing first empties the entry before the queued read fills it, so it holds only this
        // request's result.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => ReadEnabledState(node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantTable.el(4), node);
    }

    internal void WriteDimToOffEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => WriteEnabledState(enabled, node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantTable.el(3), node);
    }


    internal override void SetMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Unlike the legacy drivers, this level is stored unscaled, so the value passed in is
        // later cast straight to a byte.
        if (minDimLevel < ConstantTable.el(2) || minDimLevel > ConstantTable.el(6))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Read", "minDimLevel"));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevel(minDimLevel, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantTable.el(3), node);
    }

    protected override void ReadMinDimLevelData(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.el(10), (byte)ConstantTable.el(1), (byte)ConstantTable.el(0), RetrieveMinDimDataLevel, node);
    }

    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Buffer length and index both come from ConstantTable; only one slot is set, and any
        // other slots stay zero.
        byte[] buffer = new byte[ConstantTable.el(0)];
        buffer[ConstantTable.el(2)] = (byte)minDimLevel;
        UnlockMemoryBank((ushort)ConstantTable.el(10), node);
        WriteMemoryBank((ushort)ConstantTable.el(10), (byte)ConstantTable.el(1), buffer, node);
        LockMemoryBank((ushort)ConstantTable.el(10), node);
    }

    #region protected Methods

    protected virtual void ReadEnabledState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.el(11), (byte)ConstantTable.el(12), (byte)ConstantTable.el(0), ParseEnabledReply, node);
    }

    protected virtual void WriteEnabledState(bool enabled, NetworkNode node)
    {
        // Two slots are filled and then the array is reversed, so the bytes reach
        // WriteCommandEntry in the opposite order from how they are assigned. The last argument is
        // true only when that ConstantTable entry is non-zero.
        byte[] commands = new byte[ConstantTable.el(4)];
        commands[ConstantTable.el(2)] = (byte)ConstantTable.el(3);
        commands[ConstantTable.el(0)] = Convert.ToByte(enabled);
        Array.Reverse(commands);
        WriteCommandEntry((ushort)ConstantTable.el(13), (byte)ConstantTable.el(4), commands, node, ConstantTable.el(0) != 0);
    }

    protected virtual void ParseEnabledReply(CommunicationMessage message)
    {
        // BitArray numbers bits from the least significant bit of the first byte upward, so index
        // n selects bit n % 8 of byte n / 8.
        System.Collections.BitArray BA = new System.Collections.BitArray(message.Data);
        df(BA[ConstantTable.el(3)]);
    }

    #endregion

    #region Helper functions

    private void RetrieveMinDimDataLevel(CommunicationMessage message)
    {
        // The byte is used without scaling, matching WriteMinDimLevel.
        int minDimLevelValue = message.Data[ConstantTable.el(2)];
        df(minDimLevelValue);
    }

    #endregion
}

internal class DimToOffTableDriver : CurveDataDevice
{
    public DimToOffTableDriver(ICommunicationManager commManager) : base(commManager)
    {
        // Column order (enabled, fade on, fade off) matters, because ParseDimToOffRow adds rows
        // from an object array that DataRowCollection.Add maps to columns by position.
        DataTable dt = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);

        dt.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(Boolean));
        dt.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
        dt.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));

        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, dt);
    }

    internal void ReadDimToOffTable(NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => ReadDimToOffRows(node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, (ReadWriteStatus)ConstantTable.el(4), node);
    }

    /// <summary>
    /// The caller's bytes are written unchanged, with no length or range check.
    /// </summary>
    internal void WriteDimToOffTable(byte[] values, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => WriteDimToOffRows(values, node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, (ReadWriteStatus)ConstantTable.el(3), node);
    }

    #region protected Methods
    protected void ReadDimToOffRows(NetworkNode node)
    {
        // Uses the same bank and offset that WriteDimToOffRows writes; each call to
        // ParseDimToOffRow adds one row.
        ReadMemoryBank((ushort)ConstantTable.el(10), (byte)ConstantTable.el(12), (byte)ConstantTable.el(5), ParseDimToOffRow, node);
    }

    protected void WriteDimToOffRows(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.el(10), node);
        WriteMemoryBank((ushort)ConstantTable.el(10), (byte)ConstantTable.el(12), values, node);
        LockMemoryBank((ushort)ConstantTable.el(10), node);
    }

    protected void ParseDimToOffRow(CommunicationMessage message)
    {
        var data = FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues];
        // The slot indices must line up with the column order set in the constructor.
        object[] parms = new object[ConstantTable.el(5)];
        parms[ConstantTable.el(0)] = message.Data[ConstantTable.el(0)]; //Fade On
        parms[ConstantTable.el(4)] = message.Data[ConstantTable.el(4)]; //Fade Off
        // The enabled column gets the result of comparing the reply byte with a ConstantTable
        // entry, not the raw byte, so the value fits the Boolean column.
        parms[ConstantTable.el(2)] = (message.Data[ConstantTable.el(2)] == ConstantTable.el(0)); //Enabled
        data.Rows.Add(parms);
    }
    #endregion
}
