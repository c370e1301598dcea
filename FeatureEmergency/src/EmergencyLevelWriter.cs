/*
 * Overrides the command-entry setters inherited from SettingsSync with direct writes to memory
 * bank 5, and keeps the inherited reads. Each setter wraps one single-byte write in an unlock and
 * a lock of the bank: offset 4 for the level, 6 for dimming and 7 for the feature flag.
 */
using System;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Modules;
using NetworkLayout;

class EmergencyLevelWriter : SettingsSync
{
    
    internal EmergencyLevelWriter(ICommunicationManager commManager)

        : base(commManager)
    {
    }
    
    protected override void SetEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        var oByt = new byte[1];
        
        // Convert.ToByte throws OverflowException for levels below 0 or above 255, before the bank
        // is ever unlocked.
        oByt[ 0] = Convert.ToByte(emergencyLevel);
        UnlockMemoryBank(5, node);
        WriteMemoryBank(5, 4, oByt, node);
        LockMemoryBank(5, node);
        
    }
    
    protected override void SetDimming(bool dimmingEnabled, NetworkNode node)
    {
        var oByt = new byte[1];
        
        oByt[ 0] = Convert.ToByte(dimmingEnabled?1:0);
        UnlockMemoryBank(5, node);
        WriteMemoryBank(5, 6, oByt, node);
        LockMemoryBank(5, node);
        
    }
    
    protected override void SetFeature(bool featureEnabled, NetworkNode node)
    {
        var oByt = new byte[1];
        
        oByt[ 0] = Convert.ToByte(featureEnabled?1:0);
        UnlockMemoryBank(5, node);
        WriteMemoryBank(5, 7, oByt, node);
        LockMemoryBank(5, node);
        
    }
    
}
