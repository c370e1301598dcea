using System;
using System.Collections.Generic;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using DeviceLayerInterface;
using DeviceCategoryInterface;
using FeatureLightingInterface;
using FeatureGenerics;

/// <summary>
/// The class implements the Command Entries Implementation of the feature.
/// </summary>
internal class LightingDeviceBase : MemoryBankDeviceBase
{
    internal LightingDeviceBase(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Returns the list of used Memory Banks.
    /// </summary>
    /// <returns>List of used Mem Bank</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only the command-entry bank is listed. All three reads below go to this bank, including
        // in subclasses that write to the configuration bank.
        return new List<ushort>
        {
            CommLayerConstants.COMMAND_ENTRY_MEM_BANK
        };
    }

    /// <summary>
    /// Reads Emergency Level
    /// </summary>
    /// <param name="node">the node to read</param>
    protected override void RequestEmergencyLevel(NetworkNode node)
    {
        // Every read asks for NON_SECURED_READ_LENGTH bytes. The response handler takes the single
        // value byte at TWO_BYTE_LENGTH_MODE_READ_DATA_OFFSET, so the two constants must stay in
        // step.
        ushort memBank = CommLayerConstants.COMMAND_ENTRY_MEM_BANK;
        byte memOffset = FeatureEmergencyConstants.MEM_OFFSET_INFORMATION_BLOCK_EMERGENCY_LEVEL;
        byte length = CommLayerConstants.NON_SECURED_READ_LENGTH;
        // ProcessEmergencyLevelResponse passes the raw byte on as an int, so the reported level is
        // always in the range 0 to 255.
        ReadMemoryBank(memBank, memOffset, length, ProcessEmergencyLevelResponse, node);
    }

    /// <summary>
    /// Reads maintenance Enabled
    /// </summary>
    /// <param name="node">the node to read</param>
    protected override void RequestDimmingState(NetworkNode node)
    {
        // This method reads the maintenance-enabled offset. Its reply goes to
        // MaintenanceDimmingStatusRead, which reports true only when the byte equals ENABLED; any
        // other value reads as false.
        ushort memBank = CommLayerConstants.COMMAND_ENTRY_MEM_BANK;
        byte memOffset = FeatureEmergencyConstants.MEM_OFFSET_INFORMATION_BLOCK_MAINTENANCE_ENABLED;
        byte length = CommLayerConstants.NON_SECURED_READ_LENGTH;
        ReadMemoryBank(memBank, memOffset, length, ProcessMaintenanceEnabledResponse, node);
    }
    
    /// <summary>
    /// Reads Dimming Enabled
    /// </summary>
    /// <param name="node">the node to read</param>
    protected override void RequestFeatureState(NetworkNode node)
    {
        // This method reads the dimming-enabled offset from the lighting constants. Its reply goes
        // to DimmingEnabledRead, again true only for ENABLED.
        ushort memBank = CommLayerConstants.COMMAND_ENTRY_MEM_BANK;
        byte memOffset = FeatureLightingConstants.INFORMATION_DIMMING_ENABLED_MEM_OFFSET;
        byte length = CommLayerConstants.NON_SECURED_READ_LENGTH;
        ReadMemoryBank(memBank, memOffset, length, ProcessDimmingEnabledResponse, node);
    }
    
    /// <summary>
    /// Process the response received of emergency level 
    /// and invokes the EmergencyLevelRead event
    /// </summary>
    /// <param name="message">the received communication message</param>
    private void ProcessEmergencyLevelResponse(CommunicationMessage message)
    {
        // Extract the Emergency Level
        byte emergencyLevel = message.Data[CommLayerConstants.TWO_BYTE_LENGTH_MODE_READ_DATA_OFFSET];
        // Invoke the event
        EmergencyLevelRead((int)emergencyLevel);
    }

    /// <summary>
    /// Process the response received of Maintenance Enabled 
    /// and invokes the MaintenanceDimmingStatusRead event
    /// </summary>
    /// <param name="message">the received communication message</param>
    private void ProcessMaintenanceEnabledResponse(CommunicationMessage message)
    {
        // Extract the Maintenance Enabled
        byte maintenanceEnabled = message.Data[CommLayerConstants.TWO_BYTE_LENGTH_MODE_READ_DATA_OFFSET];
        // Invoke the event
        MaintenanceDimmingStatusRead(maintenanceEnabled == CommLayerConstants.ENABLED);
    }
    
    /// <summary>
    /// Process the response received of Dimming Enabled 
    /// and invokes the DimmingEnabledRead event
    /// </summary>
    /// <param name="message">the received communication message</param>
    private void ProcessDimmingEnabledResponse(CommunicationMessage message)
    {
        // Extract the Dimming
        byte dimmingEnabled = message.Data[CommLayerConstants.TWO_BYTE_LENGTH_MODE_READ_DATA_OFFSET];
        // Invoke the event
        DimmingEnabledRead(dimmingEnabled == CommLayerConstants.ENABLED);
    }
    /// <summary>
    /// Set the Emergency level in the device
    /// </summary>
    /// <param name="emergencyLevel">the emergency level to be set at the device</param>
    /// <param name="node">the node to write</param>
    protected override void SetEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        // Storage for message 
        byte[] data = new byte[2];

        // Assign values to data
        data[1] = FeatureEmergencyConstants.MEM_OFFSET_INFORMATION_BLOCK_EMERGENCY_LEVEL;
        // Convert.ToByte throws OverflowException for levels below 0 or above 255 instead of
        // truncating them, so nothing is sent for an out-of-range level.
        data[CommLayerConstants.NON_SECURED_READ_DATA_BYTE_OFFSET] = Convert.ToByte(emergencyLevel);

        // Send the write message to the node.
        WriteCommandEntry(CommLayerConstants.COMMAND_ENTRY_REF_BITS, FeatureEmergencyConstants.EMERGENCY_LEVEL_MODIFY_CMD, data, node, true);
    }

    /// <summary>
    /// Set Dimming feature in the device
    /// </summary>
    /// <param name="dimmingEnabled">boolean param telling enabled or disabled</param>
    /// <param name="node">the node to write</param>
    protected override void ApplyDimming(bool dimmingEnabled, NetworkNode node)
    {
        // Storage for message 
        byte[] data = new byte[CommLayerConstants.NON_SECURED_READ_LENGTH];

        // Assign values to data
        data[CommLayerConstants.NON_SECURED_READ_DATA_BYTE_OFFSET] =
            (dimmingEnabled ? FeatureEmergencyConstants.DIMMING_ENABLED_VALUE : FeatureEmergencyConstants.DIMMING_DISABLED_VALUE);
        // Send the write message to the node.
        WriteCommandEntry(CommLayerConstants.COMMAND_ENTRY_REF_BITS,
            FeatureEmergencyConstants.MANTENANCE_DIMMING_MODIFY_CMD, data, node, true);
    }

    /// <summary>
    /// Sets the status of maintenance level - value false-disabled and true-enabled.
    /// </summary>
    /// <param name="featureEnabled">bool variable specifying status of enable/disable</param>
    /// <param name="node">Represents the node to be set</param>
    protected override void ApplyFeatureState(bool featureEnabled, NetworkNode node)
    {
        // Storage for message 
        byte[] data = new byte[CommLayerConstants.NON_SECURED_READ_LENGTH];
        // Prepare the data_
        data[CommLayerConstants.NON_SECURED_READ_DATA_BYTE_OFFSET] =
            (featureEnabled ? CommLayerConstants.ENABLED : CommLayerConstants.DISABLED);
        // Send the write message to the node.
        WriteCommandEntry(CommLayerConstants.COMMAND_ENTRY_REF_BITS,
            FeatureEmergencyConstants.MANTENANCE_DIMMING_MODIFY_CMD, data, node, true);
    }
}
