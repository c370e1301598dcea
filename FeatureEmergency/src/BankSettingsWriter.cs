/*
 * Writes the emergency level, dimming-required flag and enable flag as single bytes straight into
 * a node's emergency memory bank, where the base class sends command entries instead; reads are
 * inherited. Each write unlocks the bank, writes, then locks it again.
 */
using Utility;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;
using FeatureGenerics.Interface;

internal class BankSettingsWriter : StatusCommandChannel
{
    internal BankSettingsWriter(ICommunicationManager commManager) : base(commManager) { }

    protected override void _SetEmergency(int emergencyLevel, NetworkNode node)
    {
        byte[] data = new byte[1];
        
        UnlockMemoryBank(EMERGENCY_MEMORY_BANK, node);
        // A plain cast keeps only the low 8 bits in an unchecked context, so a level of 300 is
        // stored as 44.
        data[0] = (byte)emergencyLevel;
        WriteMemoryBank(EMERGENCY_MEMORY_BANK, EMERGENCY_LEVEL_ADDRESS, data, node);
        LockMemoryBank(EMERGENCY_MEMORY_BANK, node);
    }

    protected override void WriteDimmingCommand(bool dimmingEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];

        UnlockMemoryBank(EMERGENCY_MEMORY_BANK, node);
        // This is the same Conversion.ToByte(true) encoding the inherited read callbacks compare
        // against, so a written flag reads back as set.
        data[0] = Utility.Conversion.ToByte( dimmingEnabled );
        WriteMemoryBank(EMERGENCY_MEMORY_BANK, DIMMING_REQUIRED_ADDRESS, data, node );
        LockMemoryBank(EMERGENCY_MEMORY_BANK, node);
    }

    protected override void WriteFeatureCommand(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];

        UnlockMemoryBank(EMERGENCY_MEMORY_BANK, node);
        data[0] = Utility.Conversion.ToByte(featureEnabled);
        WriteMemoryBank(EMERGENCY_MEMORY_BANK, EMERGENCY_ENABLE_ADDRESS, data, node );
        LockMemoryBank(EMERGENCY_MEMORY_BANK, node);
    }
}
