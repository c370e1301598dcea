using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Feature specific driver for temperature protection.
/// </summary>
internal class DriverTemperatureProtectionV2 : DriverTemperatureProtection2
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DriverTemperatureProtectionV2"/> class.
    /// </summary>
    /// <param name="manager">The communication manager.</param>
    public DriverTemperatureProtectionV2(CommLayer.ICommunicationManager manager)
        : base(manager)
    {
    }

    /// <summary>
    /// Gets list of used memory banks.
    /// </summary>
    /// <returns>List of used memory banks</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // This layout uses a different bank id; every override below must use this same id.
        return new List<ushort>() { (ushort)ConstantTable.mh(10) };
    }

    /// <summary>
    /// Read status request.
    /// </summary>
    /// <param name="node">Node to request from.</param>
    protected override void ReadEnabled(NetworkNode node)
    {
        // Enabled is read at its own offset here, so the base offsets do not apply.
        this.ReadMemoryBank(
            (ushort)ConstantTable.mh(10),
            (byte)ConstantTable.mh(11),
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
        // Overridden because the base class addresses a different bank and offset.
        byte parameter = (byte)(enabled ? ConstantTable.mh(1) : ConstantTable.mh(0));
        // The unlock, write, lock order matches the base class.
        this.UnlockMemoryBank((ushort)ConstantTable.mh(10), node);
        this.WriteMemoryBank(
            (ushort)ConstantTable.mh(10),
            (byte)ConstantTable.mh(11),
            new byte[] { parameter },
            node);
        this.LockMemoryBank((ushort)ConstantTable.mh(10), node);
    }

    /// <summary>
    /// Read the protection parameters.
    /// </summary>
    /// <param name="node">Node to request from.</param>
    protected override void ReadSettings(NetworkNode node)
    {
        // In this layout the settings block starts at a different offset and has a different
        // length.
        this.ReadMemoryBank(
            (ushort)ConstantTable.mh(10),
            (byte)ConstantTable.mh(5),
            (byte)ConstantTable.mh(5),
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
        // In this layout the four values are stored with no spacer bytes between them.
        byte[] bytes = new byte[ConstantTable.mh(5)];

        // These offsets must stay in step with ReadSettingsResponse below.
        bytes[ConstantTable.mh(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        bytes[ConstantTable.mh(1)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        bytes[ConstantTable.mh(3)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        bytes[ConstantTable.mh(8)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        this.UnlockMemoryBank((ushort)ConstantTable.mh(10), node);
        this.WriteMemoryBank(
            (ushort)ConstantTable.mh(10),
            (byte)ConstantTable.mh(5),
            bytes,
            node);
        this.LockMemoryBank((ushort)ConstantTable.mh(10), node);
    }

    /// <summary>
    /// Handle read status enable response.
    /// </summary>
    /// <param name="message">Message reply from the node.</param>
    private void ReadEnabledResponse(CommunicationMessage message)
    {
        // A private handler is needed because the base one is not visible from here, even though
        // its logic is the same.
        DataRowCollection linkDataRow = this.FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows;
        linkDataRow.Add(new object[] { message.Data[ConstantTable.mh(0)] == ConstantTable.mh(1) });
    }

    /// <summary>
    /// Handle read parameters response.
    /// </summary>
    /// <param name="message">Message reply from the node.</param>
    private void ReadSettingsResponse(CommunicationMessage message)
    {
        // The offsets read here match the write order in WriteSettings.
        this.FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(new object[] { message.Data[ConstantTable.mh(0)] });
        this.FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(new object[] { message.Data[ConstantTable.mh(1)] });
        this.FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(new object[] { message.Data[ConstantTable.mh(3)] });
        this.FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(new object[] { message.Data[ConstantTable.mh(8)] });
    }
}
