using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

/// <summary>
/// The feature class for the secondary Dipswitch feature.
/// </summary>
internal class SecondaryDipswitchHandler : MemoryBankHandler
{
    public SecondaryDipswitchHandler(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (UInt16)ValueTable.mi(33) };
    }

    #region API
    /// <summary>
    /// Queues the node write of the different feature parameters.
    /// </summary>
    /// <param name="settings">The settings to write.</param>
    /// <param name="node">The node to apply to.</param>
    public override void SaveSettings(Byte[] settings, NetworkNode node)
    {
        // The write runs later as a queued job that uses the same array reference the caller
        // passed.
        QueueAction(() => __n5af0acca57065538ce20fc86(settings, node),
            FeatureSet.Dipswitch.Settings, ReadWriteStatus.Write, node);
    }

    public override void __n5af0acca57065538ce20fc86(byte[] settings, NetworkNode node)
    {
        // Unlock and lock bracket the write, so the bank ends locked again after the bytes are
        // stored.
        UnlockMemoryBank((UInt16)ValueTable.mi(33), node);
        // Offset 4 must equal the read offset for the read-back values to match the written ones.
        WriteMemoryBank((UInt16)ValueTable.mi(33),
                        4, settings, node);
        LockMemoryBank((UInt16)ValueTable.mi(33), node);
    }

    /// <summary>
    /// Requests the node read of the different feature parameters.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    protected override void RefreshSettings(NetworkNode node)
    {
        ReadSettingsFromBank(node);
    }

    /// <summary>
    /// Request and read the different feature parameters.
    /// </summary>
    /// <param name="node">The node to apply to.</param>
    protected virtual void ReadSettingsFromBank(NetworkNode node)
    {
        // 16 bytes is exactly the eight 16-bit values parsed below. A shorter reply makes the
        // indexing throw.
        ReadMemoryBank((UInt16)ValueTable.mi(33),
            4,
            16,
            (g) => ParseSettingsMessage(g, node),
            node);
    }

    /// <summary>
    /// Splits the read settings into 16 bit values and adds them to the settings table.
    /// </summary>
    /// <param name="message">The message with the read settings.</param>
    /// <param name="node">The node to apply to.</param>
    protected virtual void ParseSettingsMessage(CommunicationMessage message, NetworkNode node)
    {
        // High byte first: bytes 0x00 then 0x0A give 10, so every value lies in 0 to 65535.
        int pfPropertiesId = (message.Data[0x00] << 8) + message.Data[0x01];
        int tilt = (message.Data[0x02] << 8) + message.Data[0x03];
        int periodX = (message.Data[0x04] << 8) + message.Data[0x05];
        int periodY = (message.Data[0x06] << 8) + message.Data[0x07];
        int periodZ = (message.Data[0x08] << 8) + message.Data[0x09];
        int upperDeadZone = (message.Data[0x0a] << 8) + message.Data[0x0b];
        int lowerDeadZone = (message.Data[0x0c] << 8) + message.Data[0x0d];
        int lastSetting = (message.Data[0x0e] << 8) + message.Data[0x0f];


        // The order must match the table's column order, since DataTable fills columns by
        // position.
        FeatureData[FeatureSet.Dipswitch.Settings].Rows.Add(new object[]
                                    { pfPropertiesId,
                                      tilt,
                                      periodX, periodY, periodZ,
                                      upperDeadZone, lowerDeadZone,
                                      lastSetting });
    }
    #endregion
}
