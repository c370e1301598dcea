using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;

using FeatureGenerics;

using NetworkLayout;

/// <summary>
/// An implementation of MinDimLevelOneToTenVolt feature
/// </summary>
internal class MinDimLevelReader : FeatureControllerBase
{
    #region constructors
    /// <summary>
    /// Inherits queueing, memory bank access and FeatureData storage from FeatureControllerBase;
    /// this class adds the percentage scaling for the level.
    /// </summary>
    public MinDimLevelReader(ICommunicationManager commManager) : base(commManager) { }
    #endregion

    #region methods
    public override List<ushort> UsedMemoryBanks()
    {
        // The level lives in a single memory bank, so the unlock, write and lock steps all target
        // this one bank.
        return new List<ushort>() { (ushort)ProtocolConstants.GetInt(19) };
    }

    /// <summary>
    /// Verifies validity of the minDimLevel and queues the write request
    /// </summary>
    /// <param name="minDimLevel">Minimum dimming level of EB</param>
    internal override void SetMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // verify valid range of the parameter
        if (minDimLevel < ProtocolConstants.GetInt(20) || minDimLevel > ProtocolConstants.GetInt(17))
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringKeys.Get(33205), StringKeys.Get(33185)));

        // calculates value from percentage to device data
        int minDimLevelData = (int)Math.Round(minDimLevel * ProtocolConstants.GetDouble(0));

        // Clearing the stored level before queueing means a later read sees no stale value while
        // the write is still pending.
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        // sends requests to write requested value to data register
        base.QueueAction(() => WriteMinDimLevelBank(minDimLevelData, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ProtocolConstants.GetInt(10), node);
    }

    /// <summary>
    /// Reads actual minimum dim level from the memory bank
    /// </summary>
    protected override void ReadMinDimLevelBank(NetworkNode node)
    {
        // The read callback expects the level byte at the index it reads from message.Data, so the
        // offset and length here must stay aligned with that parse.
        this.ReadMemoryBank((ushort)ProtocolConstants.GetInt(19), (byte)ProtocolConstants.GetInt(21), (byte)ProtocolConstants.GetInt(7), OnMessageMinDimLevelReceived, node);
    }

    /// <summary>
    /// Runs from the queued action, not when SetMinDimLevel is called, so the range check has
    /// already happened by the time this executes.
    /// </summary>
    protected override void WriteMinDimLevelBank(int minDimLevel, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for a negative value or one above 65535;
        // BitConverter then orders the two bytes by machine endianness.
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));

        // unlock this bank before writing
        this.UnlockMemoryBank((ushort)ProtocolConstants.GetInt(19), node);

        // write to Data register
        this.WriteMemoryBank((ushort)ProtocolConstants.GetInt(19), (byte)ProtocolConstants.GetInt(21), data, node);

        // lock this bank again
        this.LockMemoryBank((ushort)ProtocolConstants.GetInt(19), node);
    }

    /// <summary>
    /// Callback. Used to parse message received after queue action and to store it to FeatureData
    /// </summary>
    /// <param name="message"></param>
    private void OnMessageMinDimLevelReceived(CommunicationMessage message)
    {
        // Only one byte of the reply is used, so any scaled value above 255 cannot be read back
        // whole.
        int minDimLevel = message.Data[ProtocolConstants.GetInt(9)];

        // calculates percentage from device data
        minDimLevel = (int)Math.Round(minDimLevel / ProtocolConstants.GetDouble(0));

        // store min dim level in FeatureData
        StoreMinDimLevel(minDimLevel);
    }
    #endregion
}
