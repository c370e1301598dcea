using System;
using System.Data;
using NetworkLayout;
using CommLayerInterface;
using Utility.FeatureSet;
using CommLayer;

/// <summary>
/// Represents the indoor Enabled feature.
/// </summary>
internal class EnabledFeature : ResistanceFeature
{
    #region Constructors
    /// <summary>
    /// Creates an instance of class EnabledFeature
    /// </summary>
    /// <param name="commManager">COM port manager object.</param>
    internal EnabledFeature(ICommunicationManager commManager) : base(commManager)
    {
        // This table is keyed separately from the resistance table, so clearing one leaves the
        // other intact.
        DataTable enabledData = new DataTable(Utility.FeatureSet.FenraraIndoor.FeatureId);
        enabledData.Columns.Add(FenraraIndoor.Enabled, typeof(System.Boolean));

        this.FeatureData.Add(FenraraIndoor.Enabled, enabledData);
    }
    #endregion

    #region Methods
    #region Feature Interface
    /// <summary>
    /// Clears the stored status and queues a read of the enable/disable status from the hardware.
    /// </summary>
    /// <param name="node">Subnetworks node.</param>
    internal void RefreshEnabled(NetworkNode node)
    {
        // Clearing first means an empty table signals that the read is still pending.
        FeatureData[FenraraIndoor.Enabled].Rows.Clear();

        QueueAction(() => ReadEnabledFromHardware(node), FenraraIndoor.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Clears the stored status and queues a write of the enable/disable status to the hardware.
    /// </summary>
    /// <param name="enabled">true to enable; otherwise false</param>
    /// <param name="node">Subnetworks node.</param>
    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        // The cached status is dropped because the write does not repopulate it. A later refresh
        // is needed to see the stored value.
        FeatureData[FenraraIndoor.Enabled].Rows.Clear();

        QueueAction(() => WriteEnabledToHardware(enabled, node), FenraraIndoor.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Reads the enable/disable staus of this feature from the hardware.
    /// </summary>
    /// <param name="node">Subnetworks node.</param>
    private void ReadEnabledFromHardware(NetworkNode node)
    {
        // A single byte at the status address holds the flag.
        ReadMemoryBank(FenraraIndoor.ActivateStatusBcbBit, FenraraIndoor.ActivateStatusInBcb, 1, new Action<CommunicationMessage>(ParseEnabledReply), node);
    }

    /// <summary>
    /// Writes the enable/disable status of this feature to the memory bank.
    /// </summary>
    /// <param name="enabled">true to enable; otherwise false</param>
    /// <param name="node">Subnetworks node.</param>
    private void WriteEnabledToHardware(bool enabled, NetworkNode node)
    {
        // Only 0x00 and 0x01 are ever written, which matches the parser's test for exactly 1.
        byte[] enableData = new byte[1] { (byte)((enabled == false) ? 0x00 : 0x01) };

        // The write must be bracketed by unlock and lock. Skipping the lock would leave the bank
        // writable.
        UnlockMemoryBank(FenraraIndoor.ActivateStatusBcbBit, node);
        WriteMemoryBank(FenraraIndoor.ActivateStatusBcbBit, FenraraIndoor.ActivateStatusInBcb, enableData, node);
        LockMemoryBank(FenraraIndoor.ActivateStatusBcbBit, node);
    }

    /// <summary>
    /// Parses reply message for the enabled status.
    /// </summary>
    /// <param name="message">Communication message.</param>
    private void ParseEnabledReply(CommunicationMessage message)
    {
        // Any byte other than 1, including nonzero values, is read as disabled.
        bool featureEnabled = (message.Data[0] == 1);
        FeatureData[FenraraIndoor.Enabled].Rows.Add(featureEnabled);
    }
    #endregion
    #endregion
}//end class EnabledFeature
