using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
/// This is the Dipswitch feature class
/// </summary>
internal class DipswitchSettings : DeviceBase
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager">Communication manager used for communication</param>
    public DipswitchSettings(ICommunicationManager commManager) : base(commManager)
    {
    }

    #region Reads and writes
    /// <summary>
    /// Reads the settings
    /// </summary>
    /// <param name="node">The node to read the settings from</param>
    protected override void ReadSettings(NetworkNode node)
    {
        RequestSettings(node);
    }

    /// <summary>
    /// Requests the dipswitch settings from the device
    /// </summary>
    /// <param name="node">The node to read the settings from</param>
    protected virtual void RequestSettings(NetworkNode node)
    {
        // Reads from the same bank and offset 0x04 that Write uses, so a read after a write sees
        // the written bytes.
        ReadMemoryBank((ushort)ConstantTable.lt(20), 0x04, (byte)ConstantTable.lt(21), m => HandleSettingsMessage(m, node), node);
    }

    /// <summary>
    /// Gets the dipswitch settings
    /// </summary>
    /// <param name="message">Message from the device</param>
    /// <param name="node">The node the settings were read from</param>
    protected virtual void HandleSettingsMessage(CommunicationMessage message, NetworkNode node)
    {
        // Each setting is two bytes, high byte first: bytes 0x01, 0x2C give (1 << 8) + 44 = 300.
        // Sixteen bytes make eight values, and a shorter message fails on indexing before any row
        // is added.
        int midOffMax = (message.Data[0] << 8) + message.Data[1];
        int I = (message.Data[2] << 8) + message.Data[3];
        int midOffRed = (message.Data[4] << 8) + message.Data[5];
        int activeHybrid = (message.Data[6] << 8) + message.Data[7];
        int offsetDrift = (message.Data[8] << 8) + message.Data[9];
        int trigger3Level = (message.Data[10] << 8) + message.Data[11];
        int recentMaxPower = (message.Data[12] << 8) + message.Data[13];
        int unknown17 = (message.Data[14] << 8) + message.Data[15];

        // The argument order must match the column order of the Settings table, since Rows.Add
        // fills columns by position. Every reply adds a new row and never replaces an earlier one.
        FeatureData[FeatureSet.Dipswitch.Settings].Rows.Add(midOffMax, I, midOffRed, activeHybrid, offsetDrift, trigger3Level, recentMaxPower, unknown17);
    }

    /// <summary>
    /// Writes the settings
    /// </summary>
    /// <param name="settings">Settings to write</param>
    /// <param name="node">The node to write the settings to</param>
    public override void WriteSettings(byte[] settings, NetworkNode node)
    {
        // The write is queued rather than run here, and the queued action is tagged with the
        // Settings table and a Succeeded status.
        QueueAction(() => Write(settings, node), FeatureSet.Dipswitch.Settings, ReadWriteStatus.Succeeded, node);
    }

    /// <summary>
    /// Writes the settings into the memory bank
    /// </summary>
    /// <param name="settings">Settings to write</param>
    /// <param name="node">The node to write the settings to</param>
    public override void Write(byte[] settings, NetworkNode node)
    {
        // The write sits between unlock and lock on the same bank, so the bank is left locked
        // again after the bytes are written.
        UnlockMemoryBank((ushort)ConstantTable.lt(20), node);
        WriteMemoryBank((ushort)ConstantTable.lt(20), 0x04, settings, node);
        LockMemoryBank((ushort)ConstantTable.lt(20), node);
    }
    #endregion

    /// <summary>
    /// The memory banks used
    /// </summary>
    /// <returns>List of memory banks used</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> banks = new List<ushort>();
        // This must be the same bank that is read and written above.
        banks.Add((ushort)ConstantTable.lt(20));
        return banks;
    }
}
