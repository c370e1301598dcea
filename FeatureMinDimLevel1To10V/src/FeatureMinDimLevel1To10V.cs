/// <summary>
/// Overrides only the range check of the bank feature; conversion, read-back and the bank write are
/// inherited unchanged.
/// </summary>
internal class MinDimLevelFeature : MinDimLevelBankFeature
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="MinDimLevelFeature"/> class.
    /// </summary>
    /// <param name="commManager">The communication manager used to integrate with this feature..</param>
    public MinDimLevelFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Called to write the minimum dim level data in the PM Device
    /// </summary>
    /// <param name="minDimLevel">minDimLevel to be deployed in the PM Device</param>
    /// <param name="node">Node on which the feature will be deployed.</param>
    internal override void ApplyMinDimLevel(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        // The range check runs before anything is cleared or queued, so a rejected value leaves
        // the cached level and the device untouched. This subclass checks against a different
        // lower bound than the base class.
        if (minDimLevel > ConstantLookup.qd(17) || minDimLevel < ConstantLookup.qd(7))
        {
            // Both bounds are inclusive; only values strictly outside them throw.
            throw new System.ArgumentException(
                                                string.Format(
                                                FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                StringLookup.qa(8848),
                                                StringLookup.qa(8836)));
        }

        // Convert minDimLevel to the device value.
        int minDimLevelData = (int)System.Math.Round(minDimLevel * ConstantLookup.wy(0));

        // Clear cached value in base
        this.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        // Queue deployment
        this.QueueAction(() => this.WriteMinDimLevelBank(minDimLevelData, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, CommLayerInterface.ReadWriteStatus.HighPriority, node);
    }
    #endregion
}
/// <summary>
/// Stores the minimum dim level scaled by a constant factor in one memory bank. The same bank is
/// listed in UsedMemoryBanks, read and written.
/// </summary>
internal class MinDimLevelBankFeature : BaseFeatureController
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="MinDimLevelBankFeature"/> class.
    /// </summary>
    /// <param name="commManager">The communication manager used to integrate with this feature..</param>
    public MinDimLevelBankFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Returns the used MemoryBanks by the MinDimLevelBankFeature.  
    /// </summary>
    /// <returns>The list with the used MemoryBank numbers.</returns>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        // Must list every bank this feature reads or writes.
        return new System.Collections.Generic.List<ushort>
                                                          {
                                                              (ushort)ConstantLookup.qd(19)
                                                          };
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Called to write the data in the PM Device
    /// </summary>
    /// <param name="minDimLevel">minDimLevel to be deployed in the PM Device</param>
    /// <param name="node">Node on which the feature will be deployed.</param>
    internal override void ApplyMinDimLevel(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        // Validation happens on the caller's level, before conversion, so the converted value is
        // never range-checked again.
        if (minDimLevel > ConstantLookup.qd(17) || minDimLevel < ConstantLookup.qd(20))
        {
            throw new System.ArgumentException(
                                                string.Format(
                                                FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                StringLookup.qa(8844),
                                                StringLookup.qa(8816)));
        }

        // Convert minDimLevel to the device value.
        int minDimLevelData = (int)System.Math.Round(minDimLevel * ConstantLookup.wy(0));

        // Clear cached value in base
        this.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        // Queue deployment
        this.QueueAction(() => this.WriteMinDimLevelBank(minDimLevelData, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, CommLayerInterface.ReadWriteStatus.HighPriority, node);
    }

    /// <summary>
    /// Called to read the data in the PM Device
    /// </summary>
    /// <param name="node">Node on which the feature will be deployed.</param>
    protected override void InternalReadLampValue(NetworkLayout.NetworkNode node)
    {
        // Reads back from the same bank and offset that WriteMinDimLevelBank writes to.
        this.ReadMemoryBank((ushort)ConstantLookup.qd(19), (byte)ConstantLookup.qd(21), (byte)ConstantLookup.qd(7), this.HandleInternalReadURPAddressResponse, node);
    }

    /// <summary>
    /// Called to write the data in the PM Device
    /// </summary>
    /// <param name="minDimLevel">The converted minimum dim level to be written.</param>
    /// <param name="node">Node on which the feature will be deployed.</param>
    protected override void WriteMinDimLevelBank(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        // Serialize the value
        byte[] value = System.BitConverter.GetBytes(System.Convert.ToUInt16(minDimLevel));
        // Unlock, write and lock must stay in this order. The bank is locked again straight after
        // the single write.
        this.UnlockMemoryBank((ushort)ConstantLookup.qd(19), node);
        // BitConverter emits the two bytes in the host's byte order. Convert.ToUInt16 throws
        // OverflowException if the converted level is below 0 or above 65535.
        this.WriteMemoryBank((ushort)ConstantLookup.qd(19), (byte)ConstantLookup.qd(21), value, node);
        // Relocks even though no result of the write is checked here.
        this.LockMemoryBank((ushort)ConstantLookup.qd(19), node);
    }

    /// <summary>
    /// Handles the read minimum dim level response.
    /// </summary>
    /// <param name="message">The read response message.</param>
    private void HandleInternalReadURPAddressResponse(CommLayerInterface.CommunicationMessage message)
    {
        // Inverts the scaling applied on write so the reported level is in the caller's units.
        int minDimLevel = message.Data[ConstantLookup.qd(9)];
        // Math.Round here is banker's rounding, so a quotient ending exactly in .5 goes to the
        // even neighbour. Only the single byte at this index is read back, even though the write
        // sends two bytes.
        minDimLevel = (int)System.Math.Round(minDimLevel / ConstantLookup.wy(0));
        this.HandleOverrideMinDimLevelUpdate(minDimLevel);
    }
    #endregion
}
/// <summary>
/// Handles both the enabled flag and an unscaled minimum dim level. The level uses one bank. The
/// flag is read from a different bank and is written through a command entry rather than a bank
/// write.
/// </summary>
internal class EnabledFeature : BaseFeatureController
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="EnabledFeature"/> class.
    /// </summary>
    /// <param name="commManager">The communication manager used to integrate with this feature..</param>
    public EnabledFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Returns the used MemoryBanks by the EnabledFeature.  
    /// </summary>
    /// <returns>The list with the used MemoryBank numbers.</returns>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        // Only the dim level bank is listed. The bank read for the enabled state and the command
        // entry are not included.
        return new System.Collections.Generic.List<ushort>
                                                          {
                                                              (ushort)ConstantLookup.qd(22)
                                                          };
    }
    #endregion

    #region Internal methods

    /// <summary>
    /// Called to request the enabled state from the PM Device
    /// </summary>
    /// <param name="node">Node from which the state will be read.</param>
    internal void RequestEnabled(NetworkLayout.NetworkNode node)
    {
        // Clear cached value
        this.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();

        // Queue read
        this.QueueAction(() => this.ReadEnabledStateBank(node), Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled, CommLayerInterface.ReadWriteStatus.LowPriority, node);
    }

    /// <summary>
    /// Called to write the enabled state in the PM Device
    /// </summary>
    /// <param name="enabled">Enabled state to be deployed in the PM Device</param>
    /// <param name="node">Node on which the feature will be deployed.</param>
    internal void SetEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        // Clear cached value
        this.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();

        // Queue deployment
        this.QueueAction(() => this.WriteEnabledBank(enabled, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled, CommLayerInterface.ReadWriteStatus.HighPriority, node);
    }

    /// <summary>
    /// Called to write the minimum dim level in the PM Device
    /// </summary>
    /// <param name="minDimLevel">The minimum dim level to be deployed in the PM Device</param>
    /// <param name="node">Node on which the feature will be deployed.</param>
    internal override void SetMinDimLevel(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        // No scaling is applied here, so the validated value is the byte that gets written.
        if (minDimLevel > ConstantLookup.qd(17) || minDimLevel < ConstantLookup.qd(9))
        {
            throw new System.ArgumentException(
                                                string.Format(
                                                FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                StringLookup.qa(8827),
                                                StringLookup.qa(8815)));
        }

        // Clear cached value in base
        this.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        // Queue deployment
        this.QueueAction(() => this.WriteMinDimLevelBank(minDimLevel, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, CommLayerInterface.ReadWriteStatus.HighPriority, node);
    }

    /// <summary>
    /// Called to read the minimum dim level data in the PM Device
    /// </summary>
    /// <param name="node">Node on which the feature will be deployed.</param>
    protected override void InternalReadLampValue(NetworkLayout.NetworkNode node)
    {
        // Offset and length match the single-byte write in WriteMinDimLevelBank.
        this.ReadMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(11), (byte)ConstantLookup.qd(7), this.HandleInternalReadURPAddressResponse, node);
    }

    /// <summary>
    /// Called to write the minimum dim level data in the PM Device
    /// </summary>
    /// <param name="minDimLevel">minDimLevel to be deployed in the PM Device</param>
    /// <param name="node">Node on which the feature will be deployed.</param>
    protected override void WriteMinDimLevelBank(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        // Serialize the value
        byte[] lampValueArray = new byte[ConstantLookup.qd(7)];
        // The cast keeps only the low 8 bits. The range check above is what keeps the level from
        // wrapping.
        lampValueArray[ConstantLookup.qd(9)] = (byte)minDimLevel;

        // Same unlock, write and lock sequence as the bank feature, on this feature's own bank.
        this.UnlockMemoryBank((ushort)ConstantLookup.qd(22), node);
        this.WriteMemoryBank((ushort)ConstantLookup.qd(22), (byte)ConstantLookup.qd(11), lampValueArray, node);
        this.LockMemoryBank((ushort)ConstantLookup.qd(22), node);
    }

    /// <summary>
    /// Called to read the enabled state data in the PM Device
    /// </summary>
    /// <param name="node">Node on which the feature will be deployed.</param>
    protected virtual void ReadEnabledStateBank(NetworkLayout.NetworkNode node)
    {
        // The enabled state is read from its own bank. It is not written there; SetEnabled goes
        // through a command entry instead.
        this.ReadMemoryBank((ushort)ConstantLookup.qd(23), (byte)ConstantLookup.qd(8), (byte)ConstantLookup.qd(7), this.OnEnabledRead, node);
    }

    /// <summary>
    /// Called to write the minimum dim level enable data in the PM Device
    /// </summary>
    /// <param name="enabled">minDimLevelEnable to be deployed in the PM Device</param>
    /// <param name="node">Node on which the feature will be deployed.</param>
    protected virtual void WriteEnabledBank(bool enabled, NetworkLayout.NetworkNode node)
    {
        // Command payload: one reserved operation byte plus one enabled byte.
        System.Byte[] minDimLevelEnableDisableDataArray = new byte[ConstantLookup.qd(13)];
        // This byte is always sent with the same constant value, regardless of the enabled flag.
        byte operationReserved = (byte)ConstantLookup.qd(10);

        // The positions are assigned before the reverse, so each byte ends up at the opposite
        // index in the payload actually sent.
        minDimLevelEnableDisableDataArray[ConstantLookup.qd(9)] = operationReserved;
        // Convert.ToByte(bool) yields 1 for true and 0 for false.
        minDimLevelEnableDisableDataArray[ConstantLookup.qd(7)] = System.Convert.ToByte(enabled);

        // Reverse array for endianness.
        System.Array.Reverse(minDimLevelEnableDisableDataArray);
        // The final flag is derived from a constant, so it is the same for every call.
        this.WriteCommandEntry((ushort)ConstantLookup.qd(24), (byte)ConstantLookup.qd(13), minDimLevelEnableDisableDataArray, node, ConstantLookup.qd(7) != 0);
    }

    /// <summary>
    /// Handles the read enabled state response.
    /// </summary>
    /// <param name="message">The read response message.</param>
    protected virtual void OnEnabledRead(CommLayerInterface.CommunicationMessage message)
    {
        // BitArray numbers bits from the least significant bit of byte 0 upward. Bit index i is
        // bit i % 8 of byte i / 8.
        System.Collections.BitArray data = new System.Collections.BitArray(message.Data);
        // Only this single bit decides the reported enabled state; all other bits in the response
        // are ignored.
        this.HandleMinDimLevelEnable(data[ConstantLookup.qd(10)]);
    }

    /// <summary>
    /// Handles the read MinDimLevel  response.
    /// </summary>
    /// <param name="message">The read response message.</param>
    private void HandleInternalReadURPAddressResponse(CommLayerInterface.CommunicationMessage message)
    {
        // Reported as read, with no conversion, mirroring the unscaled write.
        int minDimLevel = message.Data[ConstantLookup.qd(9)];
        this.HandleOverrideMinDimLevelUpdate(minDimLevel);
    }
    #endregion
}
