using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Feature specific driver for temperature protection.
/// </summary>
internal class DriverTemperatureProtection2 : MemoryBankFeature
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DriverTemperatureProtection2"/> class.
    /// </summary>
    /// <param name="manager">The communication manager.</param>
    internal DriverTemperatureProtection2(CommLayer.ICommunicationManager manager)
        : base(manager)
    {
    }

    /// <summary>
    /// Gets list of used memory banks.
    /// </summary>
    /// <returns>List of used memory banks</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only this one bank is reported, and every read and write in this class addresses the
        // same bank id.
        return new List<ushort>() { (ushort)ConstantTable.mh(6) };
    }

    /// <summary>
    /// Read status request.
    /// </summary>
    /// <param name="node">Node to request from.</param>
    protected override void ReadEnabled(NetworkNode node)
    {
        this.ReadMemoryBank(
            (ushort)ConstantTable.mh(6),
            (byte)ConstantTable.mh(7),
            (byte)ConstantTable.mh(1),
            this.ReadEnabledResponse,
            node);
    }

    /// <summary>
    /// Request the protection to be either enabled or disabled.
    /// </summary>
    /// <param name="enabled">if set to <c>true</c> the feature is enabled, otherwise it will be disabled.</param>
    /// <param name="node">Node to make request for.</param>
    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        byte parameter = (byte)(enabled ? ConstantTable.mh(1) : ConstantTable.mh(0));
        // Unlock, write and lock are issued in this order for every write; a write sent while the
        // bank is locked is not expected to be applied, and skipping the lock would leave the bank
        // open.
        this.UnlockMemoryBank((ushort)ConstantTable.mh(6), node);
        this.WriteMemoryBank(
            (ushort)ConstantTable.mh(6),
            (byte)ConstantTable.mh(7),
            new byte[] { parameter },
            node);
        this.LockMemoryBank((ushort)ConstantTable.mh(6), node);
    }

    /// <summary>
    /// Read the protection parameters.
    /// </summary>
    /// <param name="node">Node to request from.</param>
    protected override void ReadSettings(NetworkNode node)
    {
        this.ReadMemoryBank(
            (ushort)ConstantTable.mh(6),
            (byte)ConstantTable.mh(4),
            (byte)ConstantTable.mh(2),
            this.ReadSettingsResponse,
            node);
    }

    /// <summary>
    /// Set the protection parameters.
    /// </summary>
    /// <param name="values">Values to be set.</param>
    /// <param name="node">Node to make request for.</param>
    protected override void WriteSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // The buffer covers the whole settings block, so unused slots are written as well as the
        // four values.
        byte[] bytes = new byte[ConstantTable.mh(2)];

        // Each value goes to a fixed offset that ReadSettingsResponse reads back from; change both
        // together or read values will come from the wrong slots.
        bytes[ConstantTable.mh(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        // The slots between the values are set explicitly so the write never leaves them at an
        // unplanned value.
        bytes[ConstantTable.mh(1)] = (byte)ConstantTable.mh(0);
        bytes[ConstantTable.mh(3)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        bytes[ConstantTable.mh(8)] = (byte)ConstantTable.mh(0);
        bytes[ConstantTable.mh(5)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        bytes[ConstantTable.mh(4)] = (byte)ConstantTable.mh(0);
        bytes[ConstantTable.mh(9)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        // Same unlock, write, lock sequence as WriteEnabled, using the same bank id.
        this.UnlockMemoryBank((ushort)ConstantTable.mh(6), node);
        this.WriteMemoryBank(
            (ushort)ConstantTable.mh(6),
            (byte)ConstantTable.mh(4),
            bytes,
            node);
        this.LockMemoryBank((ushort)ConstantTable.mh(6), node);
    }

    /// <summary>
    /// Handle read status enable response.
    /// </summary>
    /// <param name="message">Message reply from the node.</param>
    private void ReadEnabledResponse(CommunicationMessage message)
    {
        DataRowCollection linkDataRow = this.FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows;
        // Only a byte equal to the "enabled" constant counts as true; any other value reads as
        // disabled.
        linkDataRow.Add(new object[] { message.Data[ConstantTable.mh(0)] == ConstantTable.mh(1) });
    }

    /// <summary>
    /// Handle read parameters response.
    /// </summary>
    /// <param name="message">Message reply from the node.</param>
    private void ReadSettingsResponse(CommunicationMessage message)
    {
        // Offsets here must match WriteSettings, and the reply must hold at least as many bytes as
        // the highest offset used.
        this.FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(new object[] { message.Data[ConstantTable.mh(0)] });
        this.FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(new object[] { message.Data[ConstantTable.mh(3)] });
        this.FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(new object[] { message.Data[ConstantTable.mh(5)] });
        this.FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(new object[] { message.Data[ConstantTable.mh(9)] });
    }
}
