/*
 * Follows the settings flow of TemperatureProtectionPrimary but on memory bank mm(10), where the
 * four dim values sit at other indices and no filler bytes are set. It also fills
 * ApplyTemperatureValues, which the base class leaves empty, by reading three temperature limits
 * from a separate bank, mm(12), into FeatureData. Writes still unlock, write and lock one bank, in
 * that order.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class TemperatureProtectionSecondary : TemperatureProtectionPrimary
{
    public TemperatureProtectionSecondary(ICommunicationManager manager) : base(manager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConfigValues.mm(10) };
    }

    protected override void ApplyStartDim(NetworkNode node)
    {
        // Same rule as the base class: the flag is enabled only when the byte at mm(0) equals
        // mm(1), which ApplyEnabled writes for true.
        ReadMemoryBank((ushort)ConfigValues.mm(10), (byte)ConfigValues.mm(11), (byte)ConfigValues.mm(1),
                message => { FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(message.Data[ConfigValues.mm(0)] == ConfigValues.mm(1)); },
                node);
    }

    protected override void ApplyEnabled(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[ConfigValues.mm(1)];
        data[ConfigValues.mm(0)] = (byte)(enabled ? ConfigValues.mm(1) : ConfigValues.mm(0));

        // Unlock Memory Bank
        UnlockMemoryBank((ushort)ConfigValues.mm(10), node);
        WriteMemoryBank((ushort)ConfigValues.mm(10), (byte)ConfigValues.mm(11), data, node);
        // Lock Memory Bank
        LockMemoryBank((ushort)ConfigValues.mm(10), node);
    }

    protected override void ApplyValues(NetworkNode node)
    {
        // Reads with the same byte arguments ApplyValueMap writes with, and the indices mm(0),
        // mm(1), mm(3) and mm(8) match the slots filled there, so a value written and then read
        // back lands on the same feature key.
        ReadMemoryBank((ushort)ConfigValues.mm(10), (byte)ConfigValues.mm(5), (byte)ConfigValues.mm(5),
                message =>
                {
                    FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(message.Data[ConfigValues.mm(0)]);
                    FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(message.Data[ConfigValues.mm(1)]);
                    FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(message.Data[ConfigValues.mm(3)]);
                    FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(message.Data[ConfigValues.mm(8)]);
                },
                node);
    }

    protected override void ApplyValueMap(Dictionary<string, byte> values, NetworkNode node)
    {
        // Slots not set here keep the zero default of a new byte array, and every index must stay
        // below the length mm(5). A missing dictionary key throws KeyNotFoundException before the
        // bank is unlocked.
        byte[] dataFeatures_Set_TemperatureChannel = new byte[ConfigValues.mm(5)];
        dataFeatures_Set_TemperatureChannel[ConfigValues.mm(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        dataFeatures_Set_TemperatureChannel[ConfigValues.mm(1)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        dataFeatures_Set_TemperatureChannel[ConfigValues.mm(3)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        dataFeatures_Set_TemperatureChannel[ConfigValues.mm(8)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        // Unlock Memory Bank
        UnlockMemoryBank((ushort)ConfigValues.mm(10), node);
        WriteMemoryBank((ushort)ConfigValues.mm(10), (byte)ConfigValues.mm(5), dataFeatures_Set_TemperatureChannel, node);
        // Lock Memory Bank
        LockMemoryBank((ushort)ConfigValues.mm(10), node);
    }

    protected override void ApplyTemperatureValues(NetworkNode node)
    {
        // Only reads bank mm(12); nothing here writes these limits. Each callback adds one row to
        // each of the three keys.
        ReadMemoryBank((ushort)ConfigValues.mm(12), (byte)ConfigValues.mm(13), (byte)ConfigValues.mm(8),
            message =>
            {
                FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStart].Rows.Add(message.Data[ConfigValues.mm(0)]);
                FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStop].Rows.Add(message.Data[ConfigValues.mm(1)]);
                FeatureData[FeatureSet.DriverTemperatureProtection.TMaxShutdown].Rows.Add(message.Data[ConfigValues.mm(3)]);
            },
            node);
    }
}
