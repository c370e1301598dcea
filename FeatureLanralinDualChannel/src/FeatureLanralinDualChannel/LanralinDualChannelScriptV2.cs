/*
 * Handles the same dual-channel settings in memory bank 0xC103 as LanralinDualChannelScriptV1, but
 * keeps the enable flag at offset 0x22 instead of 0x04. Reads pass the node's reply to the Handle
 * methods, which decode it into rows of the shared FeatureData tables. Writes are wrapped in an
 * unlock and a lock of the bank.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using Utility;
using CommLayerInterface;
using CommLayer;

namespace FeatureLanralinDualChannel
{
    public class LanralinDualChannelScriptV2 : LanralinDualChannelScript
    {
		private const UInt16 FEATURE_MB = 0xC103;

        private const byte	ENABLED_ADDR				= 0x22;
		private const byte  CHANNELS_ADDR_START			= 0x05;
		private const byte	NUMBER_MIN_CHANNELS			= 0x01;
		private const byte	NUMBER_MAX_CHANNELS			= 0x02;

		private const int	FIRST_BYTE_SHIFT			= 8;
		

		public LanralinDualChannelScriptV2(ICommunicationManager commManager)
            : base(commManager){}

        public override List<UInt16> UsedMemoryBanks()
		{
			return new List<UInt16> { FEATURE_MB };
        }

        protected override void ReadEnabledData(NetworkNode node)
		{
			// FIRST_BYTE_SHIFT - 7 sets the read length to one byte.
			ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, FIRST_BYTE_SHIFT - 7, HandleEnabledData, node);
        }

        protected override void WriteEnabledData(Boolean enabled, NetworkNode node)
		{
			Byte[] data;
			Byte activated = (Byte)(enabled ? 1 : 0);

			if (activated == 1)
			{
				data = new byte[] { 1 };
			}
			else
			{
				data = new byte[] { 0 };
			}

			// Unlocking first and locking afterwards leaves the bank locked once the write
			// finishes.
			UnlockMemoryBank(FEATURE_MB, node);
			WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, data, node);
			LockMemoryBank(FEATURE_MB, node);
        }

		protected override void ReadValuesData(NetworkNode node)
		{
			// Five bytes: the active-channel count, then two 16-bit channel values.
			byte dataLength = 2 * NUMBER_MAX_CHANNELS + 1;
			ReadMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, dataLength, HandleValuesData, node);
		}

        protected override void WriteValuesData(Byte[] values, NetworkNode node)
		{
			UnlockMemoryBank(FEATURE_MB, node);
			WriteMemoryBank(FEATURE_MB, CHANNELS_ADDR_START, values, node);
			LockMemoryBank(FEATURE_MB, node);
        }

        protected override void HandleEnabledData(CommunicationMessage message)
		{
			// Any byte other than 1 is reported as disabled.
			Boolean data = message.Data[0] == 1;

			FeatureData[FeatureSet.LanralinDualChannel.Enabled].Rows.Add(new object[] { data });
        }

        protected override void HandleValuesData(CommunicationMessage message)
		{
			int channelsValuePosition = 1;
			// Byte 0 holds the active-channel count; its row is added only after both channel
			// rows.
			int numberOfActiveChannels = message.Data[0];

			while (channelsValuePosition < 2 * NUMBER_MAX_CHANNELS)
			{
				// Takes the high byte first. For Data = {2, 0x00, 0x64, 0x01, 0x2C}, positions 1
				// and 3 give 100 and 300, and then the count 2 is recorded.
				int currentChannelsValue = (message.Data[channelsValuePosition] << FIRST_BYTE_SHIFT) + message.Data[channelsValuePosition + 1];

				FeatureData[FeatureSet.LanralinDualChannel.Channels].Rows.Add(new object[] { currentChannelsValue });
				channelsValuePosition += 2;
			}

			FeatureData[FeatureSet.LanralinDualChannel.NumberOfActiveChannels].Rows.Add(new object[] { numberOfActiveChannels });
        }
    }
}
