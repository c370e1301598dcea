/*
 * Reads three emergency settings of a node from one memory bank and writes them through command
 * entries. Each Read method calls ReadMemoryBank on bank BankConstants.Get(5), with a per-setting
 * offset, a length of BankConstants.Get(1) and a callback. The callback takes the byte at index
 * BankConstants.Get(0) of the reply and raises it as a number or a flag. The three setters build a
 * small payload and send it with WriteCommandEntry to the same entry pair, so only the payload
 * differs between them.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;

/// <summary>
/// Reads emergency settings from the memory bank and writes them using command entries.
/// </summary>
internal class DeviceSettingsReader : MemoryBankDeviceBase
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="commManager"></param>
    internal DeviceSettingsReader(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Used memory banks set.
    /// </summary>
    /// <returns></returns>
    public override List<UInt16> UsedMemoryBanks()
    {
        // The list holds just bank BankConstants.Get(5), which is the bank that every read in this
        // class addresses.
        List<UInt16> result = new List<UInt16>() { (UInt16)BankConstants.Get(5) };
        return result;
    }

    /// <summary>
    /// Read emergency level
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadEmergencyLevel(NetworkNode node)
    {
        // The settings differ only in offset: the emergency level is at BankConstants.Get(4),
        // dimming at BankConstants.Get(7) and the feature at BankConstants.Get(6).
        ReadMemoryBank((UInt16)BankConstants.Get(5), (byte)BankConstants.Get(4), (byte)BankConstants.Get(1), OnEmergencyLevelRead, node);
    }

    /// <summary>
    /// Read dimming state
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadDimmingState(NetworkNode node)
    {
        ReadMemoryBank((UInt16)BankConstants.Get(5), (byte)BankConstants.Get(7), (byte)BankConstants.Get(1), OnDimmingStateRead, node);
    }

    /// <summary>
    /// Read feature state
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadFeatureState(NetworkNode node)
    {
        ReadMemoryBank((UInt16)BankConstants.Get(5), (byte)BankConstants.Get(6), (byte)BankConstants.Get(1), OnFeatureStateRead, node);
    }

    /// <summary>
    /// Write emergency level
    /// </summary>
    /// <param name="emergencyLevel"></param>
    /// <param name="node"></param>
    protected override void WriteRedStatus(int emergencyLevel, NetworkNode node)
    {
        // The payload is BankConstants.Get(2) bytes long, and slot BankConstants.Get(1) carries
        // BankConstants.Get(4), the same constant used as the level's read offset.
        byte[] data = new byte[BankConstants.Get(2)];
        data[BankConstants.Get(1)] = (byte)BankConstants.Get(4);
        // Convert.ToByte throws OverflowException for a level outside 0 to 255, so nothing is sent
        // in that case.
        data[BankConstants.Get(0)] = Convert.ToByte(emergencyLevel);

        // The last argument is true exactly when BankConstants.Get(1) is non-zero; the dimming and
        // feature setters pass the same flag and entry pair.
        WriteCommandEntry((UInt16)BankConstants.Get(8), (byte)BankConstants.Get(9), data, node, BankConstants.Get(1) != 0);
    }

    protected override void SetDimming(
        bool dimmingEnabled,
        NetworkNode node)
    {
        byte[] data = new byte[BankConstants.Get(1)];
        // True is encoded as BankConstants.Get(2) and false as BankConstants.Get(10).
        data[BankConstants.Get(0)] = (byte)(dimmingEnabled ? BankConstants.Get(2) : BankConstants.Get(10));

        WriteCommandEntry((UInt16)BankConstants.Get(8), (byte)BankConstants.Get(9), data, node, BankConstants.Get(1) != 0);
    }

    protected override void SetFeature(
        bool featureEnabled,
        NetworkNode node)
    {
        byte[] data = new byte[BankConstants.Get(1)];
        // True is encoded as BankConstants.Get(0) and false as BankConstants.Get(1).
        data[BankConstants.Get(0)] = (byte)(featureEnabled ? BankConstants.Get(0) : BankConstants.Get(1));

        WriteCommandEntry((UInt16)BankConstants.Get(8), (byte)BankConstants.Get(9), data, node, BankConstants.Get(1) != 0);
    }

    private void OnEmergencyLevelRead(CommunicationMessage message)
    {
        // Only the single byte at index BankConstants.Get(0) is used, and it is widened to int
        // unchanged.
        byte emergencyLevel = message.Data[BankConstants.Get(0)];
        RaiseValueRead((int)emergencyLevel);
    }

    private void OnFeatureStateRead(CommunicationMessage message)
    {
        byte featureState = message.Data[BankConstants.Get(0)];
        // The feature reads as on only when the byte equals BankConstants.Get(1); any other value
        // reads as off.
        RaiseStateRead(featureState == BankConstants.Get(1));
    }

    private void OnDimmingStateRead(CommunicationMessage message)
    {
        byte dimmingState = message.Data[BankConstants.Get(0)];
        // Dimming uses the same equality test, but the result goes through RaiseValueRead rather
        // than RaiseStateRead.
        RaiseValueRead(dimmingState == BankConstants.Get(1));
    }
}
