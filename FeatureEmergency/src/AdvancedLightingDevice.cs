using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using DeviceCategoryInterface;
using NetworkLayout;
using Utility;
using FeatureGenerics;
using FeatureLightingInterface;

/// <summary>
/// The class implements the Combined Implementation of the feature.
/// </summary>
internal class AdvancedLightingDevice : LightingDeviceBase
{
    /// <summary>
    /// Like DimmerDevice, this class writes into the configuration bank. Here, though, each value
    /// sits inside a NON_SECURED_READ_LENGTH buffer at NON_SECURED_READ_DATA_BYTE_OFFSET rather
    /// than in a one-byte array.
    /// </summary>
    internal AdvancedLightingDevice(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Sets the emergency level
    /// </summary>
    /// <param name="emergencyLevel">the emergency level to be set at the device</param>
    /// <param name="node">the node to write</param>
    protected override void SetEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        // The level goes through an unchecked (byte) cast, so out-of-range values wrap instead of
        // throwing. For example, 300 is written as 44, and -1 is written as 255.
        ushort memBank = CommLayerConstants.FEATURE_DEVICE_CONFIGURATION_MEM_BANK;
        byte memOffset = FeatureEmergencyConstants.MEM_OFFSET_INFORMATION_BLOCK_EMERGENCY_LEVEL;
        // Unlocking happens before the buffer is built. The cast cannot throw, so nothing between
        // the unlock and the lock can stop the lock from being reached.
        UnlockMemoryBank(memBank, node);
        // Storage for message 
        byte[] data = new byte[CommLayerConstants.NON_SECURED_READ_LENGTH];
        // Prepare the data_
        data[CommLayerConstants.NON_SECURED_READ_DATA_BYTE_OFFSET] = (byte)emergencyLevel;
        
        // Write emergency level
        WriteMemoryBank(memBank, memOffset, data, node);
        // Locking again after the write leaves the bank in the state it had before the call.
        LockMemoryBank(memBank, node);
    }

    /// <summary>
    /// Sets the status of maintenance level - value false-disabled and true-enabled.
    /// </summary>
    /// <param name="featureEnabled">bool variable specifying status of enable/disable</param>
    /// <param name="node">Represents the node to be set</param>
    protected override void ApplyFeatureState(bool featureEnabled, NetworkNode node)
    {
        // The whole buffer is written starting at the maintenance offset. Bytes other than the
        // value byte are zero and land in the neighbouring addresses.
        ushort memBank = CommLayerConstants.FEATURE_DEVICE_CONFIGURATION_MEM_BANK;
        byte memOffset = FeatureEmergencyConstants.MEM_OFFSET_INFORMATION_BLOCK_MAINTENANCE_ENABLED;
        UnlockMemoryBank(memBank, node);
        // Storage for message 
        byte[] data = new byte[CommLayerConstants.NON_SECURED_READ_LENGTH];
        // Prepare the data_
        data[CommLayerConstants.NON_SECURED_READ_DATA_BYTE_OFFSET] = Conversion.ToByte(featureEnabled);
        // Write Maintenance dimming
        WriteMemoryBank(memBank, memOffset, data, node);
        LockMemoryBank(memBank, node);
    }
    
    /// <summary>
    /// Sets Dimming feature in the device
    /// </summary>
    /// <param name="dimmingEnabled">boolean param telling enabled or disabled</param>
    /// <param name="node">the node to write</param>
    protected override void ApplyDimming(bool dimmingEnabled, NetworkNode node)
    {
        // This uses the same buffer layout as ApplyFeatureState, but at the dimming-enabled offset
        // from the lighting constants.
        ushort memBank = CommLayerConstants.FEATURE_DEVICE_CONFIGURATION_MEM_BANK;
        byte memOffset = FeatureLightingConstants.INFORMATION_DIMMING_ENABLED_MEM_OFFSET;
        UnlockMemoryBank(memBank, node);
        // Storage for message 
        byte[] data = new byte[CommLayerConstants.NON_SECURED_READ_LENGTH];
        // Assign values to data
        data[CommLayerConstants.NON_SECURED_READ_DATA_BYTE_OFFSET] = Conversion.ToByte(dimmingEnabled);
        // Send the write message to the node.
        WriteMemoryBank(memBank, memOffset, data, node);
        // Locking after the write keeps the unlock, write, lock order shared by every setter that
        // writes the configuration bank.
        LockMemoryBank(memBank, node);
    }
}
