using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using static Utility.FeatureSet;

namespace FeatureDali207MC
{
    /// <summary>
    /// Dali207MC version 1 feature script
    /// </summary>
    public class Dali207MCScriptV1 : Dali207MCScript
    {
        #region Constants
        // Feature MemoryBank ID's
        private const ushort FEATURE_MB = 0xc10b;

        // Memory mapping
        // Read addresses
        private const byte FIRST_ADDRESS = 0x04;
        /// <summary>
        /// The first channel takes two bytes starting at FIRST_ADDRESS: its fast fade time, then
        /// its dimming curve.
        /// </summary>
        private const byte FIRST_CHANNEL_NUMBER_OF_BYTES = 0x02;

        /// <summary>
        /// Six bytes cover three channels of two bytes each, so one read spans offsets 0x04 to 0x09
        /// of the bank.
        /// </summary>
        private const byte NUMBER_OF_BYTES = 6;

        /// <summary>
        /// Each channel follows the one before it by two bytes, so the second channel starts at
        /// 0x04 + 2 = 0x06.
        /// </summary>
        private const byte SECOND_CHANNEL_WRITE_ADDRESS = 0x06;
        private const byte SECOND_CHANNEL_NUMBER_OF_BYTES = 0x02;

        /// <summary>
        /// The third channel starts at 0x06 + 2 = 0x08.
        /// </summary>
        private const byte THIRD_CHANNEL_WRITE_ADDRESS = 0x08;
        private const byte THIRD_CHANNEL_NUMBER_OF_BYTES = 0x02;

        /// <summary>
        /// The fourth channel starts at 0x08 + 2 = 0x0A, just past the six bytes covered by the
        /// read.
        /// </summary>
        private const byte FOURTH_CHANNEL_WRITE_ADDRESS = 0x0A;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public Dali207MCScriptV1(ICommunicationManager commManager) : base(commManager)
        {
        }

        /// <summary>
        /// Used memory bank for this feature script version
        /// </summary>
        /// <returns/>
        public override List<ushort> UsedMemoryBanks()
        {
            // This version reads and writes through this one bank only.
            return new List<ushort> { FEATURE_MB };
        }

        #region Asynchronous reads

        /// <summary>
        /// Start asynchronous 
        /// read of the fast fade time and dimming curve bytes.
        /// </summary>
        /// <param name="node">The network node</param>
        protected override void ReadValuesData(NetworkNode node)
        {
            // Read memory bank.
            ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES,
                HandleReadValuesDataResponse,
                node);
        }

        /// <summary>
        /// Start asynchronous 
        /// read of the channel settings bytes.
        /// </summary>
        /// <param name="node">The network node</param>
        protected override void ReadChannelValuesData(NetworkNode node)
        {
            // Read memory bank.
            ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES,
                HandleReadChannelValuesDataResponse,
                node);
        }

        /// <summary>
        /// Handles response from the fast fade time and dimming curve bytes read.
        /// </summary>
        /// <param name="message">The response communication message</param>
        private void HandleReadValuesDataResponse(CommunicationMessage message)
        {
            // Add the bytes to data tables
            FeatureData[Dali207MC.Channel1FastFadeTimeMC].Rows.Add(message.Data[0]);
            // Even offsets hold a channel's fast fade time and odd offsets its dimming curve, so
            // offset 2n belongs to channel n + 1. A response shorter than six bytes throws
            // IndexOutOfRangeException before all the rows are added.
            FeatureData[Dali207MC.Channel1DimmingCurveMC].Rows.Add(message.Data[1]);
            FeatureData[Dali207MC.Channel2FastFadeTimeMC].Rows.Add(message.Data[2]);
            FeatureData[Dali207MC.Channel2DimmingCurveMC].Rows.Add(message.Data[3]);
            FeatureData[Dali207MC.Channel3FastFadeTimeMC].Rows.Add(message.Data[4]);
            FeatureData[Dali207MC.Channel3DimmingCurveMC].Rows.Add(message.Data[5]);
        }

        /// <summary>
        /// Handles response from the channel settings bytes read.
        /// </summary>
        /// <param name="message">The response communication message</param>
        private void HandleReadChannelValuesDataResponse(CommunicationMessage message)
        {
            // Add the three bytes to data tables
            FeatureData[Dali207MC.ChannelOneSettingsMC].Rows.Add(message.Data[0]);
            // Each of the first three response bytes goes to one channel, in channel order. A
            // response shorter than three bytes throws before all three rows are added.
            FeatureData[Dali207MC.ChannelTwoSettingsMC].Rows.Add(message.Data[1]);
            FeatureData[Dali207MC.ChannelThreeSettingsMC].Rows.Add(message.Data[2]);
        }

        #endregion
            
        #region Asynchronous writes

        /// <summary>
        /// Writes the values starting at the first address.
        /// </summary>
        /// <param name="values">The values to write</param>
        /// <param name="node">The network node</param>
        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            // The bank is unlocked only for this one write and relocked right after it. Each write
            // method unlocks and relocks on its own rather than relying on an earlier unlock.
            UnlockMemoryBank(FEATURE_MB, node);
            // The bytes are written from 0x04 onward. Six bytes reach the first three channels,
            // while two bytes change only the first channel.
            WriteMemoryBank(FEATURE_MB, FIRST_ADDRESS, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// Writes the second channel values.
        /// </summary>
        /// <param name="values">The values to write</param>
        /// <param name="node">The network node</param>
        protected override void WriteSecondChannelValuesData(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank(FEATURE_MB, node);
            // Two bytes written here fill only the second channel's fast fade time and dimming
            // curve.
            WriteMemoryBank(FEATURE_MB, SECOND_CHANNEL_WRITE_ADDRESS, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// Writes the third channel values.
        /// </summary>
        /// <param name="values">The values to write</param>
        /// <param name="node">The network node</param>
        protected override void WriteThirdChannelValuesData(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank(FEATURE_MB, node);
            // Two bytes written here fill only the third channel's pair.
            WriteMemoryBank(FEATURE_MB, THIRD_CHANNEL_WRITE_ADDRESS, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// Writes the fourth channel values.
        /// </summary>
        /// <param name="values">The values to write</param>
        /// <param name="node">The network node</param>
        protected override void WriteFourthChannelValuesData(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank(FEATURE_MB, node);
            // The write starts at 0x0A, right after the six bytes the reads cover.
            WriteMemoryBank(FEATURE_MB, FOURTH_CHANNEL_WRITE_ADDRESS, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        #endregion
    }
}
