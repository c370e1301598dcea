/*
 * Reads and writes a minimum dim level and an enable flag in a device's memory banks on a network
 * node. Apply and enable methods first throw on out-of-range input, then clear the cached feature
 * value, then queue an action through QueueAction. Queued writes unlock the bank, write it and
 * lock it again, and read callbacks turn raw message bytes into a value for SetFeatureValue. The
 * two bank-level classes differ in bank, offset and encoding: one scales the percentage by a
 * lookup factor and stores two bytes, the other stores one unscaled byte.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

/// <summary>
/// Keeps the inherited bank read and write and overrides only the range check, using a different
/// lower limit lookup and different message arguments.
/// </summary>
internal class MinDimLevelFeature : MinDimLevelBankFeature
{
    public MinDimLevelFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// The exception is thrown before the cache is cleared, so rejected input leaves the cached
    /// value in place. Clearing before queueing keeps a stale value from being served while the
    /// write is pending.
    /// </summary>
    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Check range
        if (minDimLevel < ConstantLookup.qd(7) || minDimLevel > ConstantLookup.qd(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.qa(4288), StringLookup.qa(4300)));
        }

        // Convert minDimLevel from % to voltage
        var minDimLevelData = (int)Math.Round(minDimLevel * ConstantLookup.wy(0));

        // clear Feature cache
        this.FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        // queue action
        this.QueueAction(() => this.WriteMinDimLevelBank(minDimLevelData, node), MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantLookup.qd(10), node);
    }
}

internal class MinDimLevelBankFeature : DeviceFeatureBase
{
    public MinDimLevelBankFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Lists only the level bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantLookup.qd(19) };
    }

    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Check range
        if (minDimLevel < ConstantLookup.qd(20) || minDimLevel > ConstantLookup.qd(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.qa(4308), StringLookup.qa(4256)));
        }

        // Convert minDimLevel from % to voltage
        var minDimLevelData = (int)Math.Round(minDimLevel * ConstantLookup.wy(0));

        // clear Feature cache
        this.FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        // queue action
        this.QueueAction(() => this.WriteMinDimLevelBank(minDimLevelData, node), MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantLookup.qd(10), node);
    }

    protected override void ReadMinDimLevel(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantLookup.qd(19), (byte)ConstantLookup.qd(21), (byte)ConstantLookup.qd(7), this.OnMinDimLevelRead, node);
    }

    protected override void WriteMinDimLevelBank(int minDimLevel, NetworkNode node)
    {
        // BitConverter gives two bytes in machine byte order, and Convert.ToUInt16 throws
        // OverflowException for negative values or values above 65535.
        var data = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));
        // The unlock, write and lock calls run in this order inside one queued action, so the bank
        // is locked again after the write.
        this.UnlockMemoryBank((ushort)ConstantLookup.qd(19), node);
        this.WriteMemoryBank((ushort)ConstantLookup.qd(19), (byte)ConstantLookup.qd(21), data, node);
        this.LockMemoryBank((ushort)ConstantLookup.qd(19), node);
    }

    private void OnMinDimLevelRead(CommunicationMessage message)
    {
        // Only one byte of the reply is read, at the offset given by the lookup.
        int dimLevel = message.Data[ConstantLookup.qd(9)];
        // Dividing by the same wy(0) factor used on write undoes the percent scaling; rounding on
        // both sides means a level may not return exactly as it was written.
        dimLevel = (int)Math.Round(dimLevel / ConstantLookup.wy(0));
        this.SetFeatureValue(dimLevel);
    }
}

internal class EnabledMinDimLevelFeature : DeviceFeatureBase
{
    public EnabledMinDimLevelFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantLookup.qd(22) };
    }

    /// <summary>
    /// Queued with a different status lookup from the write paths.
    /// </summary>
    internal void ReadEnabled(NetworkNode node)
    {
        // clear Feature cache
        this.FeatureData[MinDimLevelOneToTenVolt.Enabled].Clear();

        // queue action
        this.QueueAction(() => this.ReadEnabledBank(node), MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantLookup.qd(13), node);
    }

    internal void WriteEnabled(bool enabled, NetworkNode node)
    {
        // clear Feature cache
        this.FeatureData[MinDimLevelOneToTenVolt.Enabled].Clear();

        // queue action
        this.QueueAction(() => this.WriteEnabledBank(enabled, node), MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantLookup.qd(10), node);
    }

    /// <summary>
    /// Unlike the other classes, the level is passed to the bank write unscaled.
    /// </summary>
    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Check range
        if (minDimLevel < ConstantLookup.qd(9) || minDimLevel > ConstantLookup.qd(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.qa(4271), StringLookup.qa(4283)));
        }

        // clear Feature cache
        this.FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        // queue action
        this.QueueAction(() => this.WriteMinDimLevelBank(minDimLevel, node), MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantLookup.qd(10), node);
    }

    protected override void ReadMinDimLevel(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(11), (byte)ConstantLookup.qd(7), this.OnMinDimLevelRead, node);
    }

    protected override void WriteMinDimLevelBank(int minDimLevel, NetworkNode node)
    {
        var data = new byte[ConstantLookup.qd(7)];
        // The cast keeps only the low 8 bits of the level.
        data[ConstantLookup.qd(9)] = (byte)minDimLevel;
        this.UnlockMemoryBank((ushort)ConstantLookup.qd(22), node);
        this.WriteMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(11), data, node);
        this.LockMemoryBank((ushort)ConstantLookup.qd(22), node);
    }

    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantLookup.qd(23), (byte)ConstantLookup.qd(8), (byte)ConstantLookup.qd(7), this.OnEnabledBankRead, node);
    }

    protected virtual void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        // The array is filled by index and then reversed, so the fixed value and the flag end up
        // in the opposite order to how they are assigned here.
        var data = new byte[ConstantLookup.qd(13)];
        data[ConstantLookup.qd(9)] = (byte)ConstantLookup.qd(10);
        data[ConstantLookup.qd(7)] = Convert.ToByte(enabled);
        Array.Reverse(data);
        // The flag is sent as a command entry rather than a bank write, with no unlock or lock
        // around it.
        this.WriteCommandEntry((ushort)ConstantLookup.qd(24), (byte)ConstantLookup.qd(13), data, node, ConstantLookup.qd(7) != 0);
    }

    protected virtual void OnEnabledBankRead(CommunicationMessage message)
    {
        // BitArray numbers bits from the least significant bit of the first byte onward, so bit
        // index i is bit i%8 of byte i/8.
        var bits = new BitArray(message.Data);
        this.SetFeatureValue(bits[ConstantLookup.qd(10)]);
    }

    /// <summary>
    /// Returns the stored byte as-is, matching the unscaled write above.
    /// </summary>
    private void OnMinDimLevelRead(CommunicationMessage message)
    {
        int dimLevel = message.Data[ConstantLookup.qd(9)];
        this.SetFeatureValue(dimLevel);
    }
}
