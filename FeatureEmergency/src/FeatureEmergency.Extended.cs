/*
 * ControlProtocol reads the emergency level, dimming state and feature state from memory bank
 * mb(5), and writes them through command entries at mb(8)/mb(9). Each read method only asks for
 * mb(1) bytes at a given offset and names a callback. That callback takes the byte at index mb(0)
 * of the reply and passes it on through dd or de. The setters are virtual overrides that
 * subclasses replace with direct bank writes, while the reads and UsedMemoryBanks are shared by
 * those subclasses.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using Utility;
using CommLayer;
using CommLayerInterface;

/// <summary>
/// Reads the emergency settings from the station's memory bank and writes them through command entries.
/// </summary>
internal class ControlProtocol : ControlDeviceBase
{
    /// <summary>
    /// Creates a new feature.
    /// </summary>
    /// <param name="commManager">An <see cref="ICommunicationManager"/> implementation to interact with end stations.</param>
    internal ControlProtocol(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <inheritdoc/>
    public override List<UInt16> UsedMemoryBanks()
    {
        // Reports mb(5) as the only bank, the one that every read here and every direct write in
        // the subclasses uses.
        return new List<ushort>() { (ushort)MemoryBankMap.mb(5) };
    }

    /// <inheritdoc/>
    protected override void ReadEmergencyLevel(NetworkNode node)
    {
        // The reply is handled by OnEmergencyLevelRead and not returned from here.
        ReadMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(4), (byte)MemoryBankMap.mb(1), OnEmergencyLevelRead, node);
    }

    /// <inheritdoc/>
    protected override void ReadDimmingState(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(7), (byte)MemoryBankMap.mb(1), OnDimmingStateRead, node);
    }

    /// <inheritdoc/>
    protected override void ReadFeatureState(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBankMap.mb(5), (byte)MemoryBankMap.mb(6), (byte)MemoryBankMap.mb(1), OnFeatureStateRead, node);
    }

    /// <inheritdoc/>
    protected override void SetEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        // The buffer has mb(2) slots: the level at mb(0), and at mb(1) the offset mb(4) where the
        // level lives in the bank.
        byte[] bytes = new byte[MemoryBankMap.mb(2)];
        // Levels outside 0–255 make Convert.ToByte throw before any entry is written.
        bytes[MemoryBankMap.mb(0)] = System.Convert.ToByte(emergencyLevel);
        bytes[MemoryBankMap.mb(1)] = (byte)MemoryBankMap.mb(4);
        // All three setters use the same entry address and the same final flag; only the payload
        // differs.
        WriteCommandEntry((ushort)MemoryBankMap.mb(8), (byte)MemoryBankMap.mb(9), bytes, node, MemoryBankMap.mb(1) != 0);
    }

    /// <inheritdoc/>
    protected override void SetDimming(bool dimmingEnabled, NetworkNode node)
    {
        byte[] bytes = new byte[MemoryBankMap.mb(1)];
        // The dimming flag is encoded as mb(2) when true and mb(10) when false.
        bytes[MemoryBankMap.mb(0)] = (byte)(dimmingEnabled ? MemoryBankMap.mb(2) : MemoryBankMap.mb(10));
        WriteCommandEntry((ushort)MemoryBankMap.mb(8), (byte)MemoryBankMap.mb(9), bytes, node, MemoryBankMap.mb(1) != 0);
    }

    /// <inheritdoc/>
    protected override void SetFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        byte[] bytes = new byte[MemoryBankMap.mb(1)];
        // Here enabled maps to mb(0) and disabled to mb(1).
        bytes[MemoryBankMap.mb(0)] = (byte)(featureEnabled ? MemoryBankMap.mb(0) : MemoryBankMap.mb(1));
        WriteCommandEntry((ushort)MemoryBankMap.mb(8), (byte)MemoryBankMap.mb(9), bytes, node, MemoryBankMap.mb(1) != 0);
    }

    /// <summary>
    /// The byte is widened to int, so the level passed to dd lies in 0–255.
    /// </summary>
    private void OnEmergencyLevelRead(CommunicationMessage message)
    {
        // decode
        byte value = message.Data[MemoryBankMap.mb(0)];

        // send event
        dd((int)value);
    }

    /// <summary>
    /// Only a byte equal to mb(1) gives true; any other value gives false.
    /// </summary>
    private void OnFeatureStateRead(CommunicationMessage message)
    {
        // decode
        byte value = message.Data[MemoryBankMap.mb(0)];

        // send event
        de(value == MemoryBankMap.mb(1));
    }

    /// <summary>
    /// This uses the bool overload of dd, unlike the int overload in OnEmergencyLevelRead.
    /// </summary>
    private void OnDimmingStateRead(CommunicationMessage message)
    {
        // decode
        byte value = message.Data[MemoryBankMap.mb(0)];

        // send event
        dd(value == MemoryBankMap.mb(1));
    }
}
