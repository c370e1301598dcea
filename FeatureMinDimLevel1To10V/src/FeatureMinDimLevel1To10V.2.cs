/*
 * Validates a requested minimum dimming level, converts it into the stored form and queues a write
 * to a device memory bank for a network node. Reads of the same bank come back through a callback
 * that reverses the conversion and hands the level to ProcessMinDimLevelData.
 * EnabledFlagController also reads an enabled flag from a bank and sets it through a command
 * entry. Each request clears that feature's entry in FeatureData and then queues a deferred action
 * with QueueAction. Memory-bank writes run in the order unlock, write, lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CommLayer;
using CommLayerInterface;

using DeviceLayerInterface;

using FeatureGenerics;
using Utility;

using NetworkLayout;

using FeatureSet = Utility.FeatureSet.MinDimLevelOneToTenVolt;
using System.Collections;

/// <summary>
/// Changes only the lower bound of the range check; the conversion and the bank write come from
/// MinDimLevelBankController.
/// </summary>
class MinDimLevelController : MinDimLevelBankController
{
    #region Constructors
    public MinDimLevelController(ICommunicationManager commManager)
        : base(commManager) { }
    #endregion Constructors

    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // bounds check value
        if (minDimLevel < ValueProvider.qd(7) || minDimLevel > ValueProvider.qd(17))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minimum Dimming Level", (int)FeatureSet.MinDimLevel.Dim100 / 10));

        // The stored value is round(level × factor); ProcessMinDimLevelData divides by the same
        // factor, so a level written as L reads back as round(round(L × f) / f).
        int minDimLevelData = (int)Math.Round(minDimLevel * ValueProvider.wy(0));
        // Clears this feature's cached data before queueing, so no value from an earlier request
        // stays beside the one the queued write produces.
        FeatureData[FeatureSet.MinDimLevel].Clear();
        // The lambda captures minDimLevelData and node, and the write runs only when the queued
        // action executes, not during this call.
        QueueAction(() => WriteMinDimLevelBank(minDimLevelData, node), FeatureSet.MinDimLevel, (ReadWriteStatus)ValueProvider.qd(10), node);
    }
}

class MinDimLevelBankController : MemoryBankFeature
{
    #region Constructors
    public MinDimLevelBankController(ICommunicationManager commManager)
        : base(commManager) { }
    #endregion Constructors

    public override List<ushort> UsedMemoryBanks()
    {
        // The same bank number is used by the read, write, unlock and lock calls in this class.
        return new List<ushort>() { (ushort)ValueProvider.qd(19) };
    }

    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // bounds check value
        if (minDimLevel < ValueProvider.qd(20) || minDimLevel > ValueProvider.qd(17))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minimum Dimming Level", (int)FeatureSet.MinDimLevel.Dim100 / 10));

        int minDimLevelData = (int)Math.Round(minDimLevel * ValueProvider.wy(0));
        FeatureData[FeatureSet.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevelBank(minDimLevelData, node), FeatureSet.MinDimLevel, (ReadWriteStatus)ValueProvider.qd(10), node);
    }

    protected override void ReadMinDimLevelBank(NetworkNode node)
    {
        // The response goes to the private ProcessMinDimLevelData overload, which takes a message
        // and converts it before passing the level on.
        ReadMemoryBank((ushort)ValueProvider.qd(19), (byte)ValueProvider.qd(21), (byte)ValueProvider.qd(7), ProcessMinDimLevelData, node);
    }

    protected override void WriteMinDimLevelBank(int minDimLevel, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException if the value is negative or above 65535.
        // BitConverter.GetBytes then returns two bytes in the machine's byte order.
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));
        // The write sits between unlocking and relocking the same bank, so the sequence ends with
        // the bank locked again.
        UnlockMemoryBank((ushort)ValueProvider.qd(19), node);
        WriteMemoryBank((ushort)ValueProvider.qd(19), (byte)ValueProvider.qd(21), data, node);
        LockMemoryBank((ushort)ValueProvider.qd(19), node);
    }

    private void ProcessMinDimLevelData(CommunicationMessage message)
    {
        // Only one byte of the response is decoded, and it is divided by the factor applied on
        // write.
        int data = message.Data[ValueProvider.qd(9)];
        data = (int)Math.Round(data / ValueProvider.wy(0));
        ProcessMinDimLevelData(data);
    }
}

/// <summary>
/// Writes the minimum dimming level to a different bank without scaling, and reads or sets the
/// enabled flag.
/// </summary>
class EnabledFlagController : MemoryBankFeature
{

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ValueProvider.qd(22) };

    }

    #region Constructors
    public EnabledFlagController(ICommunicationManager commManager)
        : base(commManager) { }
    #endregion Constructors

    internal void RequestEnabledFlag(NetworkNode node)
    {
        FeatureData[FeatureSet.Enabled].Clear();
        QueueAction(() => ReadEnabledFlagBank(node), FeatureSet.Enabled, (ReadWriteStatus)ValueProvider.qd(13), node);
    }

    internal void SetEnabledFlag(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.Enabled].Clear();
        QueueAction(() => WriteEnabledFlagBank(enabled, node), FeatureSet.Enabled, (ReadWriteStatus)ValueProvider.qd(10), node);
    }

    internal override void ApplyMinDimLevelSetting(int minDimLevel, NetworkNode node)
    {
        // bounds check value
        if (minDimLevel < ValueProvider.qd(9) || minDimLevel > ValueProvider.qd(17))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minimum Dimming Level", (int)FeatureSet.MinDimLevel.Dim100 / 10));

        FeatureData[FeatureSet.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevelBank(minDimLevel, node), FeatureSet.MinDimLevel, (ReadWriteStatus)ValueProvider.qd(10), node);
    }

    protected override void ReadMinDimLevelBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueProvider.qd(22), (byte)ValueProvider.qd(11), (byte)ValueProvider.qd(7), ProcessMinDimLevelData, node);
    }

    protected override void WriteMinDimLevelBank(int minDimLevel, NetworkNode node)
    {
        byte[] data = new byte[ValueProvider.qd(7)];
        // The (byte) cast keeps only the low eight bits of the level.
        data[ValueProvider.qd(9)] = (byte)(minDimLevel);
        UnlockMemoryBank((ushort)ValueProvider.qd(22), node);
        WriteMemoryBank((ushort)ValueProvider.qd(22), (byte)ValueProvider.qd(11), data, node);
        LockMemoryBank((ushort)ValueProvider.qd(22), node);
    }

    protected virtual void ReadEnabledFlagBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueProvider.qd(23), (byte)ValueProvider.qd(8), (byte)ValueProvider.qd(7), OnEnabledFlagReceived, node);
    }

    protected virtual void WriteEnabledFlagBank(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[ValueProvider.qd(13)];
        // A header byte and the enabled value (1 for true, 0 for false) are placed in the buffer.
        // The buffer is reversed before it is sent as a command entry.
        data[ValueProvider.qd(9)] = (byte)ValueProvider.qd(10);
        data[ValueProvider.qd(7)] = Convert.ToByte(enabled);
        System.Array.Reverse(data);

        WriteCommandEntry((ushort)ValueProvider.qd(24), (byte)ValueProvider.qd(13), data, node, ValueProvider.qd(7) != 0);
    }

    protected virtual void OnEnabledFlagReceived(CommunicationMessage message)
    {
        // BitArray numbers bits from the least significant bit of the first byte, so the selected
        // index picks one bit of the response as the flag.
        BitArray d = new BitArray(message.Data);
        ProcessEnabledData(d[ValueProvider.qd(10)]);
    }

    private void ProcessMinDimLevelData(CommunicationMessage message)
    {
        // Unlike the bank controller, the raw byte is passed on without dividing by a factor.
        int data = message.Data[ValueProvider.qd(9)];
        ProcessMinDimLevelData(data);
    }
}
