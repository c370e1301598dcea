/*
 * Reads and writes a node's dual-channel feature settings in memory bank 0xC103: a one-byte enable
 * flag at offset 0x04, and from offset 0x05 a channel-count byte followed by two 16-bit channel
 * values. The Read methods request bytes and hand each reply to a Handle method. The Handle
 * methods decode the reply and add rows to the shared FeatureData tables. Every write unlocks the
 * bank, writes, then locks it again.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using Utility;
using CommLayerInterface;
using CommLayer;

namespace FeatureLanralinDualChannel
{
    public class LanralinDualChannelScriptV1 : LanralinDualChannelScript
    {
		private const UInt16 FEATURE_MB = 0xC103;

        private const byte	ENABLED_ADDR				= 0x04;
		private const byte  CHANNELS_ADDR_START			= 0x05;
		private const byte	NUMBER_MAX_CHANNELS			= 0x02;

		private const int	FIRST_BYTE_SHIFT			= 8;
		

		public LanralinDualChannelScriptV1(ICommunicationManager commManager)
            : base(commManager){}

        public override List<UInt16> UsedMemoryBanks()
		{
			return new List<UInt16> { FEATURE_MB };
        }

        protected override void ReadEnabledData(NetworkNode node)
		{
			// Requests a single byte (8 - 7); the reply is handled by HandleEnabledData.
			ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, FIRST_BYTE_SHIFT - 7, HandleEnabledData, node);
        }

        protected override void WriteEnabledData(Boolean enabled, NetworkNode node)
		{
			Byte[] data;
			Byte activated = (Byte)(enabled ? 1 : 0);

			if (activated == 1)
			{
				// 8 - 7 yields 1, the value HandleEnabledData reads as enabled.
				data = new byte[] { FIRST_BYTE_SHIFT - 7 };
			}
			else
			{
				data = new byte[] { 0 };
			}

			UnlockMemoryBank(FEATURE_MB, node);
			WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, data, node);
			LockMemoryBank(FEATURE_MB, node);
        }

		protected override void ReadValuesData(NetworkNode node)
		{
			// One count byte plus two bytes per channel: 2 * 2 + 1 = 5 bytes.
			byte dataLength = 2 * NUMBER_MAX_CHANNELS + 1;
			ReadMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, dataLength, HandleValuesData, node);
		}

        protected override void WriteValuesData(Byte[] values, NetworkNode node)
		{
			UnlockMemoryBank(FEATURE_MB, node);
			// The values are written unchanged, so the caller must supply the count byte and the
			// high-byte-first channel pairs that HandleValuesData decodes.
			WriteMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, values, node);
			LockMemoryBank(FEATURE_MB, node);
        }

        protected override void HandleEnabledData(CommunicationMessage message)
		{
			// Only a byte of exactly 1 counts as enabled; 0, 2 or 0xFF all read as false.
			Boolean data = message.Data[0] == 1;

			FeatureData[FeatureSet.LanralinDualChannel.Enabled].Rows.Add(new object[] { data });
        }

        protected override void HandleValuesData(CommunicationMessage message)
		{
			int channelsValuePosition = 1;
			int numberOfActiveChannels = message.Data[0];

			while (channelsValuePosition < 2 * NUMBER_MAX_CHANNELS)
			{
				// Takes the high byte first: the bytes 0x01 and 0x2C give (1 << 8) + 44 = 300. The
				// loop visits positions 1 and 3, so it adds two values.
				int currentChannelsValue = (message.Data[channelsValuePosition] << FIRST_BYTE_SHIFT) + message.Data[channelsValuePosition + 1];

				FeatureData[FeatureSet.LanralinDualChannel.Channels].Rows.Add(new object[] { currentChannelsValue });
				channelsValuePosition += 2;
			}

			FeatureData[FeatureSet.LanralinDualChannel.NumberOfActiveChannels].Rows.Add(new object[] { numberOfActiveChannels });
        }
    }
}
