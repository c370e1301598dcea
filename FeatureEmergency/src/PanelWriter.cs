/*
 * Stores each setting as one byte in bank 5 at offsets 4, 6 and 7, between unlock and lock calls,
 * and inherits the reads.
 */
using System;
using CommLayer;
using NetworkLayout;

internal class PanelWriter : PanelBase
{
    internal PanelWriter(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    protected override void WriteSetEmergencyPriority(int emergencyLevel, NetworkNode node)
    {
        var payload = new byte[1];
        // Out-of-range levels throw here, before the bank is unlocked, so the bank is never left
        // open.
        payload[0] = Convert.ToByte(emergencyLevel);

        UnlockMemoryBank(5, node);
        WriteMemoryBank(5, 4, payload, node);
        LockMemoryBank(5, node);
    }

    protected override void ApplyDimming(bool dimmingEnabled, NetworkNode node)
    {
        var payload = new byte[1];
        // A 1 or 0 matches the inherited callbacks, which read back true only for 1.
        payload[0] = (byte)(dimmingEnabled ? 1 : 0);
        UnlockMemoryBank(5, node);
        WriteMemoryBank(5, 6, payload, node);
        LockMemoryBank(5, node);
    }

    protected override void ApplyFeatureToggle(bool featureEnabled, NetworkNode node)
    {
        var payload = new byte[1];
        payload[0] = (byte)(featureEnabled ? 1 : 0);
        UnlockMemoryBank(5, node);
        WriteMemoryBank(5, 7, payload, node);
        LockMemoryBank(5, node);
    }

}
