/*
 * Writes a node's emergency level, dimming flag and enable flag directly into the manufacturer
 * data memory bank, while it inherits the reads and the bank list from StatusReadHandler. Each
 * write sits between an UnlockMemoryBank and a LockMemoryBank call on that same bank, and the
 * flags are stored as the byte that Utility.Conversion.ToByte gives.
 */
using NetworkLayout;

namespace FeatureEmergency
{
    class BankLockHandler : StatusReadHandler
    {
        internal BankLockHandler(CommLayer.ICommunicationManager commManager) : base(commManager) { }

        protected override void WriteEmergencyLevelMemoryBank(int emergencyLevel, NetworkNode node)
        {
            // The buffer is MB_LEN_EMERGENCY_LEVEL bytes long, but only its first byte is set, so
            // any further bytes are written as zero.
            byte[] data = new byte[Common.MemoryBanksManufacturerData.MB_LEN_EMERGENCY_LEVEL];

            UnlockMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, node);

            // The cast keeps only the low eight bits, so a level of 300 is stored as 44.
            data[0] = (byte)emergencyLevel;

            WriteMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA,
                            Common.MemoryBanksManufacturerData.MB_ADDRESS_ID_EMERGENCY_LEVEL, data, node);

            LockMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, node);
        }

        protected override void ApplyDimming(bool dimmingEnabled, NetworkNode node)
        {
            byte[] data = new byte[1];

            UnlockMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, node);

            // The same unlock, write and lock sequence is used as for the level, with one byte
            // aimed at the dimming-locked address.
            data[0] = Utility.Conversion.ToByte(dimmingEnabled);
            WriteMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA,
                            Common.MemoryBanksManufacturerData.MB_ADDRESS_ID_EMERGENCY_DIMMING_LOCKED, data, node);

            LockMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, node);
        }

        protected override void ApplyFeatureToggle(bool featureEnabled, NetworkNode node)
        {
            byte[] data = new byte[1];

            UnlockMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, node);

            data[0] = Utility.Conversion.ToByte(featureEnabled);
            WriteMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA,
                            Common.MemoryBanksManufacturerData.MB_ADDRESS_ID_EMERGENCY_ENABLED, data, node);

            LockMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, node);
        }
    }
}
