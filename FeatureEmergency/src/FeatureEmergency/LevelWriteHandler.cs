/*
 * Writes a node's emergency level, dimming flag and enable flag into the manufacturer data memory
 * bank, one byte each, and inherits the reads from StatusReadHandler. Each write unlocks the bank,
 * writes and locks it again. Unlike BankLockHandler, it stores the flags as Functions.StateUnlock
 * values, and it converts the level in a way that throws on overflow instead of truncating.
 */
using NetworkLayout;
using System;

namespace FeatureEmergency
{
    class LevelWriteHandler : StatusReadHandler
    {
        internal LevelWriteHandler(CommLayer.ICommunicationManager commManager) : base(commManager) { }

        protected override void WriteEmergencyLevelMemoryBank(int emergencyLevel, NetworkNode node)
        {
            byte[] data = new byte[1];

            // Convert.ToByte throws OverflowException for levels below 0 or above 255. Because
            // this runs before the unlock, a bad level leaves the bank untouched.
            data[0] = Convert.ToByte(emergencyLevel);

            UnlockMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, node);

            WriteMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, Common.MemoryBanksManufacturerData.MB_ADDRESS_ID_EMERGENCY_LEVEL, data, node);

            LockMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, node);
        }

        protected override void ApplyDimming(bool dimmingEnabled, NetworkNode node)
        {
            byte[] data = new byte[1];

            UnlockMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, node);

            // True is stored as UNLOCKED and false as LOCKED, not as a raw boolean byte.
            data[0] = (dimmingEnabled) ? (byte)Functions.StateUnlock.UNLOCKED : (byte)Functions.StateUnlock.LOCKED;
            WriteMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, Common.MemoryBanksManufacturerData.MB_ADDRESS_ID_EMERGENCY_DIMMING_LOCKED, data, node);

            LockMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, node);
        }

        protected override void ApplyFeatureToggle(bool featureEnabled, NetworkNode node)
        {
            byte[] data = new byte[1];

            UnlockMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, node);

            // This uses the same UNLOCKED and LOCKED mapping as dimming, written to the
            // emergency-enabled address.
            data[0] = (featureEnabled) ? (byte)Functions.StateUnlock.UNLOCKED : (byte)Functions.StateUnlock.LOCKED;
            WriteMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, Common.MemoryBanksManufacturerData.MB_ADDRESS_ID_EMERGENCY_ENABLED, data, node);

            LockMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, node);
        }
    }
}
