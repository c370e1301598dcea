/*
 * Reads and writes one node feature kept in a single memory bank: an enabled flag byte, and a
 * channel block made of a count byte followed by big-endian 16-bit channel values. Each read
 * requests a fixed byte range and passes a handler that turns the reply bytes into rows of the
 * matching FeatureData table. Each write unlocks the bank, writes the bytes, then locks it again.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using Utility;
using CommLayerInterface;

namespace FeatureLanralinMultiChannel
{
    public class LanralinMultiChannelScriptV1 : LanralinMultiChannelScript
    {
        private const ushort FEATURE_MB = 0xC0C3;

        private const byte ENABLED_ADDR = 0x04;
        private const byte CHANNELS_ADDR_START = 0x05;

        private const byte NUMBER_MAX_CHANNELS = 0x06;

        // Read length of the channel block: one count byte, then two bytes per channel.
        private const byte MaxChannels = 2 * NUMBER_MAX_CHANNELS + 1;

        private const int FIRST_BYTE_SHIFT = 8;

        public LanralinMultiChannelScriptV1(ICommunicationManager commManager) : base(commManager)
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
            // One byte is read at the enabled address, and HandleEnabledData is passed as the
            // handler for the reply.
            this.ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 1, this.HandleEnabledData, node);
        }

        protected override void WriteEnabledData(bool enabled, NetworkNode node)
        {
            byte[] features;
            var enabledVal = (byte)(enabled ? 0x01 : 0x00);

            features = new byte[] { enabledVal };

            // Unlock and lock bracket the write, so the bank ends each write in the locked state.
            this.UnlockMemoryBank(FEATURE_MB, node);
            this.WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, features, node);
            this.LockMemoryBank(FEATURE_MB, node);
        }

        protected override void ReadValuesData(NetworkNode node)
        {
            byte length = MaxChannels;
            // This requests 13 bytes starting at 0x05: the count byte plus 2 × 6 channel bytes.
            this.ReadMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, length, this.HandleValuesData, node);
        }

        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            this.UnlockMemoryBank(FEATURE_MB, node);
            this.WriteMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, values, node);
            this.LockMemoryBank(FEATURE_MB, node);
        }

        protected override void HandleEnabledData(CommunicationMessage message)
        {
            // Only a byte of exactly 1 reads as enabled; 0 or any other value, such as 2, gives
            // false.
            bool enabled = message.Data[0] == 1;

            this.FeatureData[FeatureSet.LanralinMultiChannel.Enabled].Rows.Add(enabled);
        }

        protected override void HandleValuesData(CommunicationMessage message)
        {
            int channelAddr;
            int numChannels = message.Data[0];

            this.FeatureData[FeatureSet.LanralinMultiChannel.NumberOfActiveChannels].Rows.Add(numChannels);

            channelAddr = 1;

            // The loop steps through indices 1, 3, …, 11, so six channel values are added whatever
            // the count byte holds; for example, bytes 0x01, 0x2C give (1 << 8) + 44 = 300.
            while(channelAddr < MaxChannels)
            {
                int channelValue = (message.Data[channelAddr] << FIRST_BYTE_SHIFT) +
                                    message.Data[channelAddr + 1];

                this.FeatureData[FeatureSet.LanralinMultiChannel.Channels].Rows.Add(channelValue);

                channelAddr = channelAddr + 2;

            }
        }
    }
}
