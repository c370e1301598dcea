/*
 * Writes emergency settings as single bytes straight into memory bank 5 of a node, replacing
 * SettingsSync's command-entry setters while inheriting its reads. Each setter unlocks the bank,
 * fills the byte, writes it at offset 4, 6 or 7 and then locks the bank again.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Modules;
using NetworkLayout;

class SettingsWriter : SettingsSync
{
    
    internal SettingsWriter(ICommunicationManager commManager)

        : base(commManager)
    {
    }
    
    protected override void SetEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        var oByt = new byte[1];
        
        UnlockMemoryBank(5, node);
        // The cast does no range check: in an unchecked context only the low 8 bits remain, so a
        // level of 300 is written as 44.
        oByt[0] = (byte)emergencyLevel;
        WriteMemoryBank(5, 4, oByt, node);
        LockMemoryBank(5, node);
        
    }
    
    protected override void SetDimming(bool dimmingEnabled, NetworkNode node)
    {
        var oByt = new byte[1];
        
        UnlockMemoryBank(5, node);
        oByt[0] = Utility.Conversion.ToByte(dimmingEnabled);
        WriteMemoryBank(5, 6, oByt, node);
        LockMemoryBank(5, node);
        
    }
    
    protected override void SetFeature(bool featureEnabled, NetworkNode node)
    {
        var oByt = new byte[1];
        
        UnlockMemoryBank(5, node);
        oByt[0] = Utility.Conversion.ToByte(featureEnabled);
        WriteMemoryBank(5, 7, oByt, node);
        LockMemoryBank(5, node);
        
    }
    
}
