using System;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using DeviceLayerInterface;
using DeviceCategoryInterface;
using FeatureLightingInterface;
using FeatureGenerics;

/// <summary>
/// The class implements the Memory Bank Implementation of the feature.
/// </summary>
internal class DimmerDevice : LightingDeviceBase
{
    /// <summary>
    /// This class writes the settings straight into the configuration bank. It does not use command
    /// entries. Reads are still inherited from the base class.
    /// </summary>
    internal DimmerDevice(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Sets the emergency level
    /// </summary>
    /// <param name="emergencyLevel">the emergency level to be set at the device</param>
    /// <param name="node">the node to write</param>
    protected override void SetEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        ushort memBank = CommLayerConstants.FEATURE_DEVICE_CONFIGURATION_MEM_BANK;
        byte memOffset = FeatureEmergencyConstants.MEM_OFFSET_INFORMATION_BLOCK_EMERGENCY_LEVEL;
        // The level is written as a single byte. Convert.ToByte throws for values outside 0 to
        // 255, and that happens before the bank is unlocked.
        byte[] data = new byte[] { Convert.ToByte(emergencyLevel) };
        // The bank must be unlocked before the write and locked again afterwards. Each setter
        // keeps this unlock, write, lock order for its one write.
        UnlockMemoryBank(memBank, node);
        // Write emergency level
        WriteMemoryBank(memBank, memOffset, data, node);
        LockMemoryBank(memBank, node);
    }

    /// <summary>
    /// Sets Dimming feature in the device
    /// </summary>
    /// <param name="dimmingEnabled">boolean param telling enabled or disabled</param>
    /// <param name="node">the node to be used for modifying the dimming</param>
    protected override void ApplyDimming(bool dimmingEnabled, NetworkNode node)
    {
        // Convert.ToByte on a bool gives 1 for true and 0 for false, so exactly one byte is
        // written at the dimming offset.
        byte[] data = new byte[] { Convert.ToByte(dimmingEnabled) };
        ushort memBank = CommLayerConstants.FEATURE_DEVICE_CONFIGURATION_MEM_BANK;
        byte memOffset = FeatureLightingConstants.INFORMATION_DIMMING_ENABLED_MEM_OFFSET;
        UnlockMemoryBank(memBank, node);
        WriteMemoryBank(memBank, memOffset, data, node);
        LockMemoryBank(memBank, node);
    }

    /// <summary>
    /// Sets the status of maintenance level - value false-disabled and true-enabled.
    /// </summary>
    /// <param name="featureEnabled">bool variable specifying status of enable/disable</param>
    /// <param name="node">Represents the node to be set</param>
    protected override void ApplyFeatureState(bool featureEnabled, NetworkNode node)
    {
        // As with dimming, true is stored as 1 and false as 0 at the maintenance-enabled offset.
        byte[] data = new byte[] { Convert.ToByte(featureEnabled) };
        ushort memBank = CommLayerConstants.FEATURE_DEVICE_CONFIGURATION_MEM_BANK;
        byte memOffset = FeatureEmergencyConstants.MEM_OFFSET_INFORMATION_BLOCK_MAINTENANCE_ENABLED;

        // This uses the same unlock, write, lock sequence as the other setters, so the bank is
        // left locked after a normal return.
        UnlockMemoryBank(memBank, node);
        WriteMemoryBank(memBank, memOffset, data, node);
        LockMemoryBank(memBank, node);
    }
}
