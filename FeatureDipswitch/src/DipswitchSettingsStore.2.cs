/*
 * Keeps a node's dipswitch settings in one device memory bank. Saving queues a write, and the
 * write unlocks, writes and relocks that bank. Loading reads the bank, and each reply message
 * becomes one row of eight integers added to the Settings feature table.
 */
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DipswitchSettingsStore : MemoryBankDeviceBase
{
    public DipswitchSettingsStore(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }
    /// <summary>
    /// Lists the one bank this store uses; the write and read methods below use the same bank
    /// index.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() => new List<ushort>() {
        (ushort)ConstantValues.lt(20),
    };
    /// <summary>
    /// Nothing is written here: the write is wrapped in a closure and queued by the base class with
    /// the feature key, a status value and the node.
    /// </summary>
    public override void SaveSettings(byte[] settings, NetworkNode node) => base.QueueAction(() => this.WriteSettings(settings, node), FeatureSet.Dipswitch.Settings, (ReadWriteStatus)ConstantValues.lt(5), node);
    public override void WriteSettings(byte[] settings, NetworkNode node)
    {
        // Unlocking before the write and locking right after means the bank stays unlocked only
        // for this one write.
        base.UnlockMemoryBank((ushort)ConstantValues.lt(20), node);
        base.WriteMemoryBank((ushort)ConstantValues.lt(20), (byte)ConstantValues.lt(5), settings, node);
        base.LockMemoryBank((ushort)ConstantValues.lt(20), node);
    }
    /// <summary>
    /// No value is returned; rows come in later through the read callback.
    /// </summary>
    protected override void LoadSettings(NetworkNode node) => this.ReadSettingsFromMemory(node);
    protected virtual void StoreSettingsRow(CommunicationMessage message, NetworkNode node)
    {
        // Each value joins two message bytes, shifting the first and adding the second.
        int diameter = (message.Data[ConstantValues.lt(1)] << ConstantValues.lt(0)) + message.Data[ConstantValues.lt(2)];
        int tablePrime = (message.Data[ConstantValues.lt(3)] << ConstantValues.lt(0)) + message.Data[ConstantValues.lt(4)];
        int scale = (message.Data[ConstantValues.lt(5)] << ConstantValues.lt(0)) + message.Data[ConstantValues.lt(6)];
        int scaleGlyph = (message.Data[ConstantValues.lt(7)] << ConstantValues.lt(0)) + message.Data[ConstantValues.lt(8)];
        int nominalPeakY = (message.Data[ConstantValues.lt(0)] << ConstantValues.lt(0)) + message.Data[ConstantValues.lt(10)];
        int distanceEcho = (message.Data[ConstantValues.lt(11)] << ConstantValues.lt(0)) + message.Data[ConstantValues.lt(12)];
        int calibPeakY = (message.Data[ConstantValues.lt(13)] << ConstantValues.lt(0)) + message.Data[ConstantValues.lt(14)];
        int lookSky = (message.Data[ConstantValues.lt(15)] << ConstantValues.lt(0)) + message.Data[ConstantValues.lt(16)];
        // The eight values go into the row in this order, so the table's columns are matched by
        // position.
        base.FeatureData[FeatureSet.Dipswitch.Settings].Rows.Add(new object[] {
            diameter, tablePrime, scale, scaleGlyph, nominalPeakY, distanceEcho, calibPeakY, lookSky
        });
    }
    protected virtual void ReadSettingsFromMemory(NetworkNode node)
    {
        // Reads from the same bank and offset that WriteSettings writes to; the lambda captures
        // the node for each message.
        base.ReadMemoryBank((ushort)ConstantValues.lt(20), (byte)ConstantValues.lt(5), (byte)ConstantValues.lt(21), (CommunicationMessage message) => this.StoreSettingsRow(message, node), node);
    }
}
