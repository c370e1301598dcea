using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

///<inheritdoc/>
/// <summary>
///Invokes and handles responses for commands for emergency features
///</summary>
internal class CommandBankReader : BankAccessBase
{
    /// <summary>
    ///Initialize invoker for emergency commands using command interface
    /// </summary>
    /// <param name="commManager">the comm manager to use to send messages</param>
    internal CommandBankReader(ICommunicationManager commManager) : base(commManager)
    {
    }
    ///<inheritdoc/>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only main memory is listed, because every read and write in this class and in the
        // classes derived from it targets that bank.
        return new List<ushort>
        {
            (ushort)MemoryBank.MainMemory
        };
    }
    /// <summary>
    ///Gets the emergency level from main memory, and sets the parameter on the unit
    /// </summary>
    /// <param name="node">network node to send command to</param>
    protected override void ReadStatusBank(NetworkNode node)
    {
        // One byte is read and its raw value of 0 to 255 becomes the level, so a byte of 3 sets
        // level 3.
        ReadMemoryBank((ushort)MemoryBank.MainMemory, (byte)MMOffsets.CurrentEmergencyLevel, 1, m => HandleEmergencyLevel((int)(m.Data[0])), node);
    }

    /// <summary>
    ///Gets the setting for whether emergency responses are enabled or not from main memory, and sets the parameter on the unit
    /// </summary>
    /// <param name="node">network node to send command to</param>
    protected override void ReadDimmingBank(NetworkNode node)
    {
        // Only a byte of exactly 1 counts as true. A byte of 0, 2 or any other value gives false.
        ReadMemoryBank((ushort)MemoryBank.MainMemory, (byte)MMOffsets.EmergencyResponsesEnabled, 1, m => HandleEmergencyResponses((m.Data[0] == 1)), node);
    }

    /// <summary>
    ///Gets the setting for whether dimming should be used in emergency responses from main memory, and sets the parameter on the unit
    /// </summary>
    /// <param name="node">network node to send command to</param>
    protected override void ReadEmergencyBank(NetworkNode node)
    {
        // As with the other flag, any byte other than 1 is read as false.
        ReadMemoryBank((ushort)MemoryBank.MainMemory, (byte)MMOffsets.EmergencyDimmingEnabled, 1, m => HandleEmergencyDimming((m.Data[0] == 1)), node);
    }

    /// <summary>
    ///Write current emergency level for addressed unit
    /// </summary>
    /// <param name="emergencyLevel">Current emergency level</param>
    /// <param name="node">network node to send command to</param>
    protected override void WriteCurrentEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        // The command entry payload is ordered as [level, offset], so the level goes first and the
        // main memory offset second.
        byte[] data = new byte[2];
        // Convert.ToByte throws OverflowException for levels below 0 or above 255 instead of
        // truncating them.
        data[0] = Convert.ToByte(emergencyLevel);
        data[1] = (byte)MMOffsets.CurrentEmergencyLevel;
        WriteCommandEntry((ushort)CommandType.EmergencyCommand, (byte)MMS.CommandEntries.EmergencyCommand, data, node, true);
    }

    /// <summary>
    ///Write command to see whether dimming should be used in emergency responses.
    /// </summary>
    /// <param name="dimmingEnabled">Flag for whether dimming should be used in emergency responses</param>
    /// <param name="node">network node to send command to</param>
    protected override void WriteDimmingState(bool dimmingEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        // The flag value is sent here rather than a plain 0 or 1. The dimming and feature settings
        // share one emergency command entry, so the flag is what tells them apart.
        data[0] = (byte)(dimmingEnabled ? (int)EmergencySettingFlags.UseDimming : (int)EmergencySettingFlags.NoDimming);
        WriteCommandEntry((ushort)CommandType.EmergencyCommand, (byte)MMS.CommandEntries.EmergencyCommand, data, node, true);
    }

    /// <summary>
    ///Write command to enable or disable whether the emergency responses are enabled
    /// </summary>
    /// <param name="featureEnabled">Flag for whether emergency responses are enabled or not</param>
    /// <param name="node">network node to send command to</param>
    protected override void WriteFeatureState(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        // Like the dimming write, this sends a flag value and not 0 or 1, so it can share the
        // emergency command entry.
        data[0] = (byte)(featureEnabled ? (int)EmergencySettingFlags.EnableEmergency : (int)EmergencySettingFlags.DisableEmergency);
        WriteCommandEntry((ushort)CommandType.EmergencyCommand, (byte)MMS.CommandEntries.EmergencyCommand, data, node, true);
    }

    //Handlers for Emergency commands
    void HandleEmergencyLevel(int emergencyLevel)
    {
        SetEmergencyLevel(emergencyLevel);
    }

    void HandleEmergencyResponses(bool emergencyResponsesEnabled)
    {
        SetEmergencyResponses(emergencyResponsesEnabled);
    }

    void HandleEmergencyDimming(bool emergencyDimmingEnabled)
    {
        SetEmergencyDimming(emergencyDimmingEnabled);
    }
}
