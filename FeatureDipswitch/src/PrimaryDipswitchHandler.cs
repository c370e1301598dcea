using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

/// <summary>
/// The feature class for the Dipswitch feature.
/// </summary>
internal class PrimaryDipswitchHandler : MemoryBankHandler
{
    public PrimaryDipswitchHandler(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Reports the single bank that both the save path and the read path address.
    /// </summary>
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
        // The write runs later as a queued job. The lambda holds the array reference, so whatever
        // settings contains when the job runs is what gets written.
        QueueAction(() => __n5af0acca57065538ce20fc86(settings, node),
            FeatureSet.Dipswitch.Settings, ReadWriteStatus.Write, node);
    }

    public override void __n5af0acca57065538ce20fc86(byte[] settings, NetworkNode node)
    {
        // Unlock and lock bracket the write, so the bank is relocked once the bytes are stored.
        UnlockMemoryBank((UInt16)ValueTable.mi(33), node);
        // Offset 4 must stay equal to the read offset so the values read back line up with those
        // written.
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
        ReadMemoryBank((UInt16)ValueTable.mi(33),
            4,
            (byte)ValueTable.mi(34),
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
        // Each value is big-endian, high byte first: bytes 0x01 then 0x2C give 300. Results always
        // lie in 0 to 65535. Data must hold at least 32 bytes or the indexing throws.
        int pfPropertiesId = (message.Data[0] << 8) + message.Data[1];
        int attachmentPoint1 = (message.Data[2] << 8) + message.Data[3];
        int attachmentPoint2 = (message.Data[4] << 8) + message.Data[5];
        int attachmentPoint3 = (message.Data[6] << 8) + message.Data[7];
        int attachmentPoint4 = (message.Data[8] << 8) + message.Data[9];
        int attachmentPoint5 = (message.Data[10] << 8) + message.Data[11];
        int attachmentPoint6 = (message.Data[12] << 8) + message.Data[13];
        int attachmentPoint7 = (message.Data[14] << 8) + message.Data[15];
        int attachmentPoint8 = (message.Data[16] << 8) + message.Data[17];
        int attachmentPoint9 = (message.Data[18] << 8) + message.Data[19];
        int attachmentPoint10 = (message.Data[20] << 8) + message.Data[21];
        int attachmentPoint11 = (message.Data[22] << 8) + message.Data[23];
        int attachmentPoint12 = (message.Data[24] << 8) + message.Data[25];
        int attachmentPoint13 = (message.Data[26] << 8) + message.Data[27];
        int attachmentPoint14 = (message.Data[28] << 8) + message.Data[29];
        int attachmentPoint15 = (message.Data[30] << 8) + message.Data[31];


        // The array order must match the table's column order, since DataTable fills columns by
        // position.
        FeatureData[FeatureSet.Dipswitch.Settings].Rows.Add(new object[]
                                    { pfPropertiesId,
                                      attachmentPoint1, attachmentPoint2,
                                      attachmentPoint3, attachmentPoint4,
                                      attachmentPoint5, attachmentPoint6,
                                      attachmentPoint7, attachmentPoint8,
                                      attachmentPoint9, attachmentPoint10,
                                      attachmentPoint11, attachmentPoint12,
                                      attachmentPoint13, attachmentPoint14,
                                      attachmentPoint15 });
    }

    #endregion
}
