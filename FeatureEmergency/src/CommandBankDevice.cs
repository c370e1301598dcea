using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// This is the implementation of the emergency feature for network nodes
/// that are configured through command entries.
/// </summary>
internal class CommandBankDevice : BankDeviceBase
{
    /// <summary>
    /// The constructor for the adapter. Passes the communication manager to the base class.
    /// </summary>
    /// <param name="commManager">The communcation manager used by the feature.</param>
    internal CommandBankDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {

    }

    /// <summary>
    /// The list of memory banks the feature needs to poll so that the feature stays up to date.
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only this bank is polled. Every read in this class targets it, so a read from another
        // bank must also be listed here or it will not stay up to date.
        return new List<ushort>() { (ushort)ValueTable.mb(5) };
    }

    /// <summary>
    /// Polls the network node for the current minimum emergency level.
    /// </summary>
    /// <param name="node">The network node to poll.</param>
    protected override void ReadLevelStatus(NetworkNode node)
    {
        // Each read asks for a fixed length at one index and passes the reply to its parser as a
        // callback, so the parse happens later, not before this call returns.
        ReadMemoryBank((ushort)ValueTable.mb(5), (byte)ValueTable.mb(4), (byte)ValueTable.mb(1), ParseLevelResponse, node);
    }

    /// <summary>
    /// Polls the network node for the current emergency dimming enabled status.
    /// </summary>
    /// <param name="node">The network node to poll.</param>
    protected override void ReadDimmingStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueTable.mb(5), (byte)ValueTable.mb(7), (byte)ValueTable.mb(1), ParseDimmingResponse, node);
    }

    /// <summary>
    /// Polls the network node for the current emergency feature enabled status.
    /// </summary>
    /// <param name="node">The network node to poll.</param>
    protected override void ReadEmergencyStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueTable.mb(5), (byte)ValueTable.mb(6), (byte)ValueTable.mb(1), ParseEmergencyResponse, node);
    }

    /// <summary>
    /// Configures the network node to have the specified emergency level.
    /// </summary>
    /// <param name="emergencyLevel">The level to set on the network node.</param>
    /// <param name="node">The network node to configure.</param>
    protected override void WriteLevelCommand(int emergencyLevel, NetworkNode node)
    {
        // The level entry carries two bytes: one slot holds a selector, which is the same table
        // value other adapters use as the level index, and the other holds the level itself.
        byte[] data = new byte[ValueTable.mb(2)];
        data[ValueTable.mb(1)] = (byte)ValueTable.mb(4);
        // Convert.ToByte throws OverflowException for a level below 0 or above 255 instead of
        // wrapping, so nothing is sent for such a value.
        data[ValueTable.mb(0)] = Convert.ToByte(emergencyLevel);
        // All three writes use the same entry and sub-index; only the payload tells the node which
        // setting is meant.
        WriteCommandEntry((ushort)ValueTable.mb(8), (byte)ValueTable.mb(9), data, node, ValueTable.mb(1) != 0);
    }

    /// <summary>
    /// Configures the network node to have dimming in an emergency.
    /// </summary>
    /// <param name="dimmingEnabled">The dimming enabled value to set on the network node.</param>
    /// <param name="node">The network node to configure.</param>
    protected override void WriteDimmingCommand(bool dimmingEnabled, NetworkNode node)
    {
        byte[] data = new byte[ValueTable.mb(1)];
        // The dimming and feature flags use different byte encodings, so they cannot share a
        // helper without changing what the node receives.
        data[ValueTable.mb(0)] = (byte)(dimmingEnabled ? ValueTable.mb(2) : ValueTable.mb(10));
        WriteCommandEntry((ushort)ValueTable.mb(8), (byte)ValueTable.mb(9), data, node, ValueTable.mb(1) != 0);
    }

    /// <summary>
    /// Configures the network node to have the emergency feature enabled or disabled.
    /// </summary>
    /// <param name="featureEnabled">The feature enabled value to set on the network node.</param>
    /// <param name="node">The network node to configure.</param>
    protected override void WriteFeatureCommand(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[ValueTable.mb(1)];
        data[ValueTable.mb(0)] = (byte)(featureEnabled ? ValueTable.mb(0) : ValueTable.mb(1));
        WriteCommandEntry((ushort)ValueTable.mb(8), (byte)ValueTable.mb(9), data, node, ValueTable.mb(1) != 0);
    }

    /// <summary>
    /// Parses the get min emergency level response.
    /// </summary>
    /// <param name="message"></param>
    private void ParseLevelResponse(CommunicationMessage message)
    {
        // Only the first data byte is used; an empty Data array throws here.
        byte dataByte = message.Data[ValueTable.mb(0)];
        dd((int)dataByte);
    }

    /// <summary>
    /// Parses the get emergency feature enabled response.
    /// </summary>
    /// <param name="message"></param>
    private void ParseEmergencyResponse(CommunicationMessage message)
    {
        byte dataByte = message.Data[ValueTable.mb(0)];
        // Any byte other than the one tested reads as disabled, including unexpected values.
        de(dataByte == ValueTable.mb(1));
    }

    /// <summary>
    /// Parses the get emergency dimming enabled response.
    /// </summary>
    /// <param name="message"></param>
    private void ParseDimmingResponse(CommunicationMessage message)
    {
        byte dataByte = message.Data[ValueTable.mb(0)];
        dd(dataByte == ValueTable.mb(1));
    }
}
