/*
 * Reads emergency settings as single bytes from memory bank 5 and writes them back as command
 * entries. Each Read*Bank override requests one byte at a fixed offset and passes the reply to a
 * private callback. The callback turns the first data byte into a level or a flag and raises the
 * matching base-class change notification. The write overrides build a short payload and send it
 * with WriteCommandEntry(8, 9, payload, node, true).
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;

internal class PanelBase : EmergencySensorFeatureBase
{
    internal PanelBase(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Bank 5 is the only bank that any read in this class touches.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
                   {
                       5
                   };
    }

    protected override void ReadLevelBank(NetworkNode node)
    {
        ReadMemoryBank(5, 4, 1, OnReceivedSetEmergencyPriority, node);
    }

    protected override void ReadDimmingBank(NetworkNode node)
    {
        ReadMemoryBank(5, 7, 1, OnReceivedEmergencyEnabled, node);
    }

    protected override void ReadAlarmBank(NetworkNode node)
    {
        ReadMemoryBank(5, 6, 1, OnReceivedDimmingEnabled, node);
    }

    protected override void WriteSetEmergencyPriority(int emergencyLevel, NetworkNode node)
    {
        var emergencyLevels = new byte[2];
        // Convert.ToByte throws OverflowException for levels outside 0–255, so nothing is sent for
        // them.
        emergencyLevels[0] = Convert.ToByte(emergencyLevel);
        // The payload has two bytes: the level, then a constant 4.
        emergencyLevels[1] = 4;
        WriteCommandEntry(8, 9, emergencyLevels, node, true);
    }

    protected override void ApplyDimming(bool dimmingEnabled, NetworkNode node)
    {
        var enabled = new byte[1];
        enabled[0] = (byte)(dimmingEnabled ? 2 : 10);
        WriteCommandEntry(8, 9, enabled, node, true);
    }

    protected override void ApplyFeatureToggle(bool featureEnabled, NetworkNode node)
    {
        var enabled = new byte[1];
        enabled[0] = (byte)(featureEnabled ? 0 : 1);
        WriteCommandEntry(8, 9, enabled, node, true);
    }

    private void OnReceivedSetEmergencyPriority(CommunicationMessage message)
    {
        var priority = message.Data[0];
        OnEmergencyLevelChanged((int)priority);
    }

    private void OnReceivedDimmingEnabled(CommunicationMessage message)
    {
        var enabled = message.Data[0];
        // Only a byte of exactly 1 counts as enabled; 0 or any other value reports false.
        OnEmergencyDimmingEnabledChanged(enabled == (byte)1);
    }

    private void OnReceivedEmergencyEnabled(CommunicationMessage message)
    {
        var enabled = message.Data[0];
        OnEmergencyEnabledChanged(enabled == (byte)1);
    }
}
