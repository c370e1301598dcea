/*
 * Reads and writes a network node's emergency settings: the level, a dimming flag and an enable
 * flag. Each refresh reads one address of the emergency memory bank and names a handler for the
 * reply. The handler takes the byte at READ_VALUE_ADDRESS and hands it to a base-class callback,
 * either as a raw level or as a flag set only when it equals READ_BIT_ON. The writes here send
 * command entries to the factory bank under one command index, and they differ only in the buffer
 * contents. Subclasses replace these writes.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;

internal class LightControlBase : BankCommandBase
{
    internal LightControlBase(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// A new one-element list is built on every call, so a caller can change it without affecting
    /// later calls.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() { return new List<ushort>(new ushort[] { Constants.LLD_EMERGENCY_BANK_ID }); }


    protected override void RefreshLevel(NetworkNode node)
    {
        // The value is not returned here; the reply goes to HandleReadBackEmergencyLevel, which
        // forwards the raw byte.
        ReadMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, Constants.EMERGENCY_LEVEL_ADDRESS, Constants.SIZE_NO_DATA, new Action<CommLayerInterface.CommunicationMessage>(HandleReadBackEmergencyLevel), node);
    }


    protected override void RefreshEmergency(NetworkNode node)
    {
        // This reads the dimming bit address and routes the reply to the dimming handler.
        ReadMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, Constants.DIMMING_BIT_ADDRESS, Constants.SIZE_NO_DATA, new Action<CommLayerInterface.CommunicationMessage>(HandleReadBackEmergencyLevelDimming), node);
    }

    protected override void RefreshDimming(NetworkNode node)
    {
        // This reads the enable bit address and routes the reply to the enable handler.
        ReadMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, Constants.ENABLE_BIT_ADDRESS, Constants.SIZE_NO_DATA, new Action<CommLayerInterface.CommunicationMessage>(HandleReadBackEmergencyEnabled), node);
    }

    protected override void WriteLevel(int emergencyLevel, NetworkNode node)
    {
        byte[] dataBuffer = new byte[2];
        // Convert.ToByte throws OverflowException for a level below 0 or above 255 instead of
        // wrapping.
        dataBuffer[0] = Convert.ToByte(emergencyLevel);
        // The second byte carries the level's address, so the command entry holds both the value
        // and its target.
        dataBuffer[1] = Constants.EMERGENCY_LEVEL_ADDRESS;
        WriteCommandEntry(Constants.LLD_FACTORY_BANK_ID, Constants.EMERGENCY_LEVEL_WRITE_COMMAND_INDEX, dataBuffer, node, true);
    }

    protected override void WriteDimming(bool dimmingEnabled, NetworkNode node)
    {
        // Write the dimming enabled bit
        byte[] dataBuffer = new byte[1];
        // The flag is sent as one of two dimming constants, not as a raw bool.
        dataBuffer[0] = (byte)(dimmingEnabled ? Constants.DIMMING_VALUE_ON : Constants.DIMMING_VALUE_OFF);
        WriteCommandEntry(Constants.LLD_FACTORY_BANK_ID, Constants.EMERGENCY_LEVEL_WRITE_COMMAND_INDEX, dataBuffer, node, true);
    }

    protected override void WriteFeature(bool featureEnabled, NetworkNode node)
    {
        // Write the feature enabled bit
        byte[] dataBuffer = new byte[1];
        dataBuffer[0] = (byte)(featureEnabled ? Constants.ENABLE_VALUE_ON : Constants.ENABLE_VALUE_OFF);
        WriteCommandEntry(Constants.LLD_FACTORY_BANK_ID, Constants.EMERGENCY_LEVEL_WRITE_COMMAND_INDEX, dataBuffer, node, true);
    }


    private void HandleReadBackEmergencyLevel(CommunicationMessage message)
    {
        byte data = message.Data[Constants.READ_VALUE_ADDRESS];
        HandleReadbackCallBack(data);
    }

    private void HandleReadBackEmergencyEnabled(CommunicationMessage message)
    {
        byte data = message.Data[Constants.READ_VALUE_ADDRESS];
        // Any byte other than READ_BIT_ON counts as disabled, including unexpected values.
        HandleReadbackEnableCallBack(data == Constants.READ_BIT_ON);
    }

    private void HandleReadBackEmergencyLevelDimming(CommunicationMessage message)
    {
        byte data = message.Data[Constants.READ_VALUE_ADDRESS];
        // Dimming follows the same rule: only READ_BIT_ON reads as true.
        HandleReadbackDimmingCallBack(data == Constants.READ_BIT_ON);
    }
}
