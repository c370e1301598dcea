/*
 * Reads and writes a node's emergency settings, with memory bank 5 as the only bank it reports as
 * used. Reads fetch one byte at offset 4, 6 or 7 and pass it to a callback that raises the
 * matching event. Writes go through command entries 8 and 9 with an encoded byte, and subclasses
 * replace them with direct bank writes.
 */
using System;

using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Modules;
using NetworkLayout;

class SettingsSync : MemoryBankDevice
{
    
    internal SettingsSync(ICommunicationManager commManager)

        : base(commManager)
    {
    }
    
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
               {
                   5 
               };
    }
    protected override void ReadFeatureLevel(NetworkNode node)
    {
        // Offset 4 holds the emergency level, which the callback raises as an int from 0 to 255.
        ReadMemoryBank(5, 4, 1, message => OnEmergencyLevelRead(message), node);
        
    }
    
    protected override void ReadDimming(NetworkNode node)
    {
        ReadMemoryBank(5, 7, 1, message => OnFeatureStateRead(message), node);
        
    }
    
    protected override void ReadEmergencyLevel(NetworkNode node)
    {
        ReadMemoryBank(5, 6, 1, message => OnDimmingStateRead(message), node);
        
    }
    
    protected override void SetEmergencyLevel(int emergencyLevel, NetworkNode node)
    {
        // The level byte is followed by a fixed 4, so the entry carries two bytes, while the other
        // setters send one.
        var oByt = new byte[2];
        
        oByt[0] = Convert.ToByte(emergencyLevel);
        oByt[1] = 4;
        WriteCommandEntry(8, 9, oByt, node, true);
        
    }
    
    protected override void SetDimming(bool dimmingEnabled, NetworkNode node)
    {
        var oByt = new byte[1];

        // Dimming is encoded as 2 when enabled and 10 when disabled, not as 1 or 0.
        oByt[0] = Convert.ToByte(dimmingEnabled?2:10);
        WriteCommandEntry(8, 9, oByt, node, true);
        
    }
    
    protected override void SetFeature(bool featureEnabled, NetworkNode node)
    {
        var oByt = new byte[1];

        // The encoding is inverted: enabled sends 0 and disabled sends 1.
        oByt[0] = Convert.ToByte(featureEnabled?0:1);
        WriteCommandEntry(8, 9, oByt, node, true);
        
    }
    
    
    private void OnEmergencyLevelRead(CommunicationMessage message)
    {
        var data = message.Data[0];
        EmergencyEvent((int)data);
    }
    private void OnFeatureStateRead(CommunicationMessage message)
    {
        var data = message.Data[0];
        // Only a byte equal to 1 counts as enabled, so 0, 2 or any other value reports disabled.
        FeatureEnabledStateChangeEvent((data == 1));
    }
    private void OnDimmingStateRead(CommunicationMessage message)
    {
        var data = message.Data[0];
        EmergencyDimmingStateChangeEvent((data == 1));
    }
    
}
