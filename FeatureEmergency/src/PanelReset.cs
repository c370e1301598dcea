/*
 * Writes each setting as one byte directly into memory bank 5 instead of sending a command entry,
 * and inherits the reads unchanged. Priority goes to offset 4, dimming to 6 and the feature toggle
 * to 7. Every write is wrapped in an unlock, write, lock sequence.
 */
using CommLayer;
using NetworkLayout;
using Utility;

internal class PanelReset : PanelBase
{
    internal PanelReset(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    protected override void ApplyDimming(bool dimmingEnabled, NetworkNode node)
    {
        byte[] payload = new byte[1];
        payload[0] = Conversion.ToByte(dimmingEnabled);
        UnlockMemoryBank(5, node);
        WriteMemoryBank(5, 6, payload, node);
        LockMemoryBank(5, node);
    }

    protected override void ApplyFeatureToggle(bool featureEnabled,NetworkNode node)
    {
        UnlockMemoryBank(5, node);
        byte[] payload = new byte[1];
        payload[0] = Conversion.ToByte(featureEnabled);
        WriteMemoryBank(5, 7, payload, node);
        LockMemoryBank(5, node);
    }

    protected override void WriteSetEmergencyPriority(int emergencyLevel, NetworkNode node)
    {
        UnlockMemoryBank(5, node);
        byte[] memory = new byte[1];
        // The cast keeps only the low 8 bits, so a level of 256 is stored as 0 rather than
        // throwing.
        memory[0] = (byte)emergencyLevel;
        WriteMemoryBank(5, 4, memory, node);
        LockMemoryBank(5, node);
    }
}
