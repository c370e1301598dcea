/*
 * Writes the emergency level, dimming flag and enable flag into the emergency memory bank, each
 * between an unlock and a lock of that bank. Reads are inherited unchanged. Values are converted
 * after unlocking, by a plain cast for the level and Conversion.ToByte for the flags.
 */
using CommLayer;
using NetworkLayout;
using Utility;


internal class LightControlV2 : LightControlBase
{
    internal LightControlV2(ICommunicationManager commManager) : base(commManager) { }

    protected override void WriteLevel(int emergencyLevel, NetworkNode node)
    {
        UnlockMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, node);

        // Write the EmergencyLevel to the Emergency bank
        byte[] dataBuffer = new byte[1];
        // In an unchecked context the cast keeps only the low eight bits, so a level of 300 is
        // written as 44 instead of throwing.
        dataBuffer[0] = (byte)emergencyLevel;
        WriteMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, Constants.EMERGENCY_LEVEL_ADDRESS, dataBuffer, node);
        LockMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, node);
    }

    protected override void WriteDimming(bool dimmingEnabled, NetworkNode node)
    {
        UnlockMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, node);
        // Write the dimming enabled bit to the Emergency bank
        byte[] dataBuffer = new byte[1];
        // The flag byte comes from Conversion.ToByte rather than from the BIT_VALUE constants.
        dataBuffer[0] = Conversion.ToByte(dimmingEnabled);
        WriteMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, Constants.DIMMING_BIT_ADDRESS, dataBuffer, node);
        LockMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, node);
    }

    protected override void WriteFeature(bool featureEnabled, NetworkNode node)
    {
        UnlockMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, node);
        // Write the feature enabled bit to the Emergency bank
        byte[] dataBuffer = new byte[1];
        dataBuffer[0] = Conversion.ToByte(featureEnabled);
        WriteMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, Constants.ENABLE_BIT_ADDRESS, dataBuffer, node);
        // The lock is the last step, so the bank is relocked once the byte has been handed to
        // WriteMemoryBank.
        LockMemoryBank(Constants.LLD_EMERGENCY_BANK_ID, node);
    }
}
