/*
 * Reads and writes a node's emergency settings. Each read asks ReadMemoryBank for one field of the
 * manufacturer data bank and passes a callback, so the reply comes back through a private Response
 * method. That method takes the first data byte and hands it to the matching completion method of
 * the base class. Writes do not touch manufacturer data; they send a command entry to the PC
 * command message address. BankLockHandler and LevelWriteHandler keep these reads and this bank
 * list but replace all three writes.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

namespace FeatureEmergency
{
    class StatusReadHandler : EmergencyControllerV1
    {
        internal StatusReadHandler(CommLayer.ICommunicationManager commManager) : base(commManager) { }

        /// <summary>
        /// The manufacturer data bank is the only bank this handler declares.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>()
            {
                Common.MemoryBanks.MANUFACTURER_DATA
            };
        }

        protected override void ReadLevelBank(NetworkNode node)
        {
            ReadMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, Common.MemoryBanksManufacturerData.MB_ADDRESS_ID_EMERGENCY_LEVEL, Common.MemoryBanksManufacturerData.MB_LEN_EMERGENCY_LEVEL, (message) => ReadEmergencyLevelMemoryBankResponse(message), node);
        }

        /// <summary>
        /// This reads the dimming-locked address and routes the reply to the dimming response
        /// method.
        /// </summary>
        protected override void ReadEmergencyState(NetworkNode node)
        {
            ReadMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, Common.MemoryBanksManufacturerData.MB_ADDRESS_ID_EMERGENCY_DIMMING_LOCKED, Common.MemoryBanksManufacturerData.MB_LEN_EMERGENCY_DIMMING_LOCKED, (message) => ReadEmergencyDimmingEnabledMemoryBankResponse(message), node);
        }

        /// <summary>
        /// This reads the emergency-enabled address and routes the reply to the enabled-state
        /// response method.
        /// </summary>
        protected override void ReadDimmingState(NetworkNode node)
        {
            ReadMemoryBank(Common.MemoryBanks.MANUFACTURER_DATA, Common.MemoryBanksManufacturerData.MB_ADDRESS_ID_EMERGENCY_ENABLED, Common.MemoryBanksManufacturerData.MB_LEN_EMERGENCY_ENABLED, (message) => ReadEmergencyEnabledMemoryBankResponse(message), node);
        }

        protected override void WriteEmergencyLevelMemoryBank(int emergencyLevel, NetworkNode node)
        {
            // The level goes in byte 0 and the level field's address in byte 1. For example, level
            // 80 gives {80, address}. Convert.ToByte throws for levels outside 0 to 255.
            byte[] data = new byte[2];

            data[1] = (byte)Common.MemoryBanksManufacturerData.MB_ADDRESS_ID_EMERGENCY_LEVEL;
            data[0] = Convert.ToByte(emergencyLevel);

            WriteCommandEntry(Common.PCCommandMemoryBank.MB_ADDRESS_COMMAND_MESSAGE, Common.PCCommandMemoryBank.MB_LEN_COMMAND, data, node, true); // Mandatory, when writing a command data increase the entry ID.
        }

        protected override void ApplyDimming(bool dimmingEnabled, NetworkNode node)
        {
            byte[] data = new byte[1];

            // The one-byte payload carries only the dimming value, with no field address, unlike
            // the level command.
            data[0] = (byte)((dimmingEnabled) ? Functions.EmergencyDimming.DIMMING_ENABLED : Functions.EmergencyDimming.DIMMING_DISABLED);
            
            WriteCommandEntry(Common.PCCommandMemoryBank.MB_ADDRESS_COMMAND_MESSAGE, Common.PCCommandMemoryBank.MB_LEN_COMMAND, data, node, true); // Mandatory, when writing a command data increase the entry ID.
        }

        protected override void ApplyFeatureToggle(bool featureEnabled, NetworkNode node)
        {
            byte[] data = new byte[1];

            // This uses the same single-byte command form as dimming, carrying a
            // Functions.EmergencyState value.
            data[0] = (byte)((featureEnabled) ? Functions.EmergencyState.STATE_ENABLED : Functions.EmergencyState.STATE_DISABLED);

            WriteCommandEntry(Common.PCCommandMemoryBank.MB_ADDRESS_COMMAND_MESSAGE, Common.PCCommandMemoryBank.MB_LEN_COMMAND, data, node, true); // Mandatory, when writing a command data increase the entry ID.
        }

        private void ReadEmergencyLevelMemoryBankResponse(CommunicationMessage message)
        {
            // Only the first data byte of the reply is used.
            byte emergencyLevel = message.Data[0];

            ReadEmergencyLevelMemoryBankComplete(emergencyLevel);
        }

        private void ReadEmergencyDimmingEnabledMemoryBankResponse(CommunicationMessage message)
        {
            byte emergencyDimmingLocked = message.Data[0];

            // Any byte other than Utility.Conversion.Yes.YES, including zero, is reported as
            // false.
            ReadEmergencyDimmingStateComplete((emergencyDimmingLocked == (byte)Utility.Conversion.Yes.YES) ? true : false);
        }

        private void ReadEmergencyEnabledMemoryBankResponse(CommunicationMessage message)
        {
            byte emergencyLevel = message.Data[0];

            // This uses the same YES comparison as the dimming reply, and the result is passed to
            // the enabled-state completion method.
            ReadEmergencyEnabledStateComplete((emergencyLevel == (byte)Utility.Conversion.Yes.YES) ? true : false);
        }
    }
}
