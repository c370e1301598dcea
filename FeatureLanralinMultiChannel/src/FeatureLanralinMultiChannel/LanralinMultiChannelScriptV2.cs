/*
 * Does the same memory-bank work as the V1 script, but for bank 0xC0C2 and enabled address 0x22,
 * with the channel block at the same offset and in the same layout. Reads request a fixed byte
 * range and hand the reply to a handler that appends parsed values to FeatureData rows. Writes
 * unlock the bank, write, and lock it again. The enabled flag and the channel block are read and
 * written independently.
 */
namespace FeatureLanralinMultiChannel
{
    using System;
    using System.Collections.Generic;
    using CommLayer;
    using CommLayerInterface;
    using NetworkLayout;
    using Utility;

    public class LanralinMultiChannelScriptV2 : LanralinMultiChannelScript
    {
        private const ushort FEATURE_MB = 0xC0C2;

        private const byte ENABLED_ADDR = 0x22;
        private const byte CHANNELS_ADDR_START = 0x05;

        private const byte NUMBER_MIN_CHANNELS = 0x01;
        private const byte NUMBER_MAX_CHANNELS = 0x06;

        // Read length of the channel block: one count byte, then two bytes per channel.
        private const byte MaxChannels = 2 * NUMBER_MAX_CHANNELS + 1;

        private const int FIRST_BYTE_SHIFT = 8;

        public LanralinMultiChannelScriptV2(ICommunicationManager commManager) : base(commManager)
        {

        }

        public override List<UInt16> UsedMemoryBanks()
        {
            return new List<UInt16>()
            {
                FEATURE_MB,
            };
        }

        protected override void ReadEnabledData(NetworkNode node)
        {
            // Reads the single flag byte, and HandleEnabledData receives the reply.
            this.ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 1, this.HandleEnabledData, node);
        }

        protected override void WriteEnabledData(bool enabled, NetworkNode node)
        {
            byte[] features;
            var enabledVal = (byte)(enabled ? 0x01 : 0x00);

            features = new byte[] { enabledVal };

            // Unlocking before the write and locking after it keeps the bank locked outside each
            // write.
            this.UnlockMemoryBank(FEATURE_MB, node);

            this.WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, features, node);

            this.LockMemoryBank(FEATURE_MB, node);
        }

        protected override void ReadValuesData(NetworkNode node)
        {
            byte length = MaxChannels;
            // The length is 13: 1 count byte plus 6 channels × 2 bytes, starting at 0x05.
            this.ReadMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, length, this.HandleValuesData, node);
        }

        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            this.UnlockMemoryBank(FEATURE_MB, node);
            // Values are written from 0x05 exactly as given, so a caller matching the read layout
            // puts the count byte first.
            this.WriteMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, values, node);
            this.LockMemoryBank(FEATURE_MB, node);
        }

        protected override void HandleEnabledData(CommunicationMessage message)
        {
            bool enabled = message.Data[0] == 1;

            this.FeatureData[FeatureSet.LanralinMultiChannel.Enabled].Rows.Add(enabled);
        }

        protected override void HandleValuesData(CommunicationMessage message)
        {
            int channelAddr;
            // The count byte is stored as a row of its own; it does not limit the loop below.
            int numChannels = message.Data[0];

            this.FeatureData[FeatureSet.LanralinMultiChannel.NumberOfActiveChannels].Rows.Add(numChannels);

            channelAddr = 1;

            while(channelAddr < MaxChannels)
            {
                // The high byte comes first, so bytes 0x02, 0x58 give 512 + 88 = 600; indices 1 to
                // 12 are read, which adds six rows in all.
                int channelValue = (message.Data[channelAddr] << FIRST_BYTE_SHIFT) +
                                    message.Data[channelAddr + 1];

                this.FeatureData[FeatureSet.LanralinMultiChannel.Channels].Rows.Add(channelValue);

                channelAddr = channelAddr + 2;

            }
        }
    }
}
