/*
 * Keeps the inherited reads, but writes each setting straight into the emergency memory bank at
 * that setting's own address. Every write follows the same sequence: it unlocks the bank, writes
 * one byte and locks the bank again. Flags are encoded as BIT_VALUE_ONE or BIT_VALUE_ZERO.
 */
using System;
using Utility;
using CommLayer;
using NetworkLayout;


internal class LightControlV1 : LightControlBase
{
    internal LightControlV1(ICommunicationManager commManager) : base(commManager) { }
    


    protected override void WriteLevel(int emergencyLevel, NetworkNode node)
    {
        // Write the EmergencyLevel
        byte[] dataBuffer = new byte[1];
        // The level is converted before unlocking, so an out-of-range value (for example 256)
        // throws OverflowException while the bank is still locked.
        dataBuffer[0] = Convert.ToByte(emergencyLevel);
        // The bank must be unlocked before the write and relocked after it, and each setter
        // repeats the whole sequence on its own.
        UnlockMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, node);
        WriteMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, Constants.EMERGENCY_LEVEL_ADDRESS, dataBuffer, node);
        LockMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, node);
    }

    protected override void WriteDimming(bool dimmingEnabled, NetworkNode node)
    {
        // Write the dimming enabled bit
        byte[] dataBuffer = new byte[1];
        // Dimming and enable share the same one/zero encoding and differ only in address.
        dataBuffer[0] = (byte)(dimmingEnabled ? Constants.BIT_VALUE_ONE : Constants.BIT_VALUE_ZERO);
        UnlockMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, node);
        WriteMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, Constants.DIMMING_BIT_ADDRESS, dataBuffer, node);
        LockMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, node);
    }

    protected override void WriteFeature(bool featureEnabled, NetworkNode node)
    {
        // Write the feature enabled bit
        byte[] dataBuffer = new byte[1];
        dataBuffer[0] = (byte)(featureEnabled ? Constants.BIT_VALUE_ONE : Constants.BIT_VALUE_ZERO);
        UnlockMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, node);
        WriteMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, Constants.ENABLE_BIT_ADDRESS, dataBuffer, node);
        LockMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, node);
    }
}
