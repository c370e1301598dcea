using System;
using System.Collections;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;

using FeatureGenerics;

using NetworkLayout;

/// <summary>
/// MinDimLevelOneToTenVolt feature with enable switch
/// </summary>
internal class DimLevelFeature : FeatureControllerBase
{
    #region constructors
    /// <summary>
    /// Stores the level as a raw byte without scaling and adds a separate enable flag that is
    /// written through a command entry.
    /// </summary>
    public DimLevelFeature(ICommunicationManager commManager) : base(commManager)
    {
    }
    #endregion

    #region methods
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ProtocolConstants.GetInt(22) };
    }

    /// <summary>
    /// Queues messages to read whether the feature is enabled
    /// </summary>
    internal void ReadEnabled(NetworkNode node)
    {
        // Read and write of the enable flag share one FeatureData slot, and each clears it before
        // queueing so a result is never mixed with an older one.
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();

        base.QueueAction(() => ReadEnabledBank(node), Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ProtocolConstants.GetInt(13), node);
    }

    /// <summary>
    /// Queues messages to enable or disable the feature
    /// </summary>
    internal void WriteEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();

        base.QueueAction(() => WriteEnabledBank(enabled, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ProtocolConstants.GetInt(10), node);
    }

    /// <summary>
    /// Verifies validity of the minDimLevel and queues the write request
    /// </summary>
    /// <param name="minDimLevel">Minimum dimming level of EB</param>
    internal override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // verify valid range of the parameter
        if (minDimLevel < ProtocolConstants.GetInt(9) || minDimLevel > ProtocolConstants.GetInt(17))
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringKeys.Get(33176), StringKeys.Get(33172)));

        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        // Unlike the percentage variants, the level is passed through unconverted, so the accepted
        // range has to match the device units directly.
        base.QueueAction(() => WriteMinDimLevelBank(minDimLevel, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ProtocolConstants.GetInt(10), node);
    }

    /// <summary>
    /// Reads actual minimum dim level from the memory bank
    /// </summary>
    protected override void ReadMinDimLevelBank(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ProtocolConstants.GetInt(22), (byte)ProtocolConstants.GetInt(11), (byte)ProtocolConstants.GetInt(7), OnMessageMinDimLevelReceived, node);
    }

    protected override void WriteMinDimLevelBank(int minDimLevel, NetworkNode node)
    {
        byte[] data = new byte[ProtocolConstants.GetInt(7)];
        // The cast keeps only the low eight bits, so the upper limit in WriteMinDimLevel must keep
        // the value within a byte.
        data[ProtocolConstants.GetInt(9)] = (byte)minDimLevel;

        // unlock this bank before writing
        this.UnlockMemoryBank((ushort)ProtocolConstants.GetInt(22), node);

        // write to Data register
        this.WriteMemoryBank((ushort)ProtocolConstants.GetInt(22), (byte)ProtocolConstants.GetInt(11), data, node);

        // lock this bank again
        this.LockMemoryBank((ushort)ProtocolConstants.GetInt(22), node);
    }

    /// <summary>
    /// The flag is read from a different bank than UsedMemoryBanks reports, so that bank is not
    /// covered by the reported list.
    /// </summary>
    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ProtocolConstants.GetInt(23), (byte)ProtocolConstants.GetInt(8), (byte)ProtocolConstants.GetInt(7), OnEnabledRead, node);
    }

    protected virtual void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[ProtocolConstants.GetInt(13)];
        data[ProtocolConstants.GetInt(9)] = (byte)ProtocolConstants.GetInt(10);
        data[ProtocolConstants.GetInt(7)] = Convert.ToByte(enabled);
        // The bytes are filled in one order and then reversed, so each value ends up at the
        // opposite index from the one it was assigned to.
        Array.Reverse(data);

        this.WriteCommandEntry((ushort)ProtocolConstants.GetInt(24), (byte)ProtocolConstants.GetInt(13), data, node, ProtocolConstants.GetInt(7) != 0);
    }

    /// <summary>
    /// Callback. Stores the enabled flag to FeatureData
    /// </summary>
    protected virtual void OnEnabledRead(CommunicationMessage message)
    {
        // BitArray numbers bits from the least significant bit of the first byte upward, so this
        // index selects one bit across the whole reply.
        StoreEnabled(new BitArray(message.Data)[ProtocolConstants.GetInt(10)]);
    }

    /// <summary>
    /// Callback. Used to parse message received after queue action and to store it to FeatureData
    /// </summary>
    /// <param name="message"></param>
    private void OnMessageMinDimLevelReceived(CommunicationMessage message)
    {
        int minDimLevel = message.Data[ProtocolConstants.GetInt(9)];

        // store min dim level in FeatureData
        StoreMinDimLevel(minDimLevel);
    }
    #endregion
}
