using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

namespace FeatureDali207MC
{
    /// <summary>
    /// Class that contains the device script for Feature.
    /// </summary>
    public class Dali207MCScriptV2 : Dali207MCScriptV1
    {
        #region Constants and Data Members
        /// <summary>
        /// All reads and writes in this script go through this one memory bank, and it is the only
        /// bank reported as used.
        /// </summary>
        private const UInt16 FEATURE_MB = 0xC10B;

        //RGB Channel Write and Read Addresses
        private const Byte FIRST_ADDRESS = 4;
        /// <summary>
        /// Each channel occupies two consecutive bytes starting at FIRST_ADDRESS, so channel n
        /// begins at 4 + 2*(n-1): 4, 6, 8, 10.
        /// </summary>
        private const Byte FIRST_CHANNEL_NUMBER_OF_BYTES = 2;

        //Channel Write Addresses
        private const Byte SECOND_CHANNEL_NUMBER_OF_BYTES = 2;
        private const Byte THIRD_CHANNEL_NUMBER_OF_BYTES = 2;
        private const Byte Fourth_CHANNEL_NUMBER_OF_BYTES = 2;

        //Number of Bytes per Channel Write
        private const Byte NUMBER_OF_BYTES = FIRST_CHANNEL_NUMBER_OF_BYTES +
                                             SECOND_CHANNEL_NUMBER_OF_BYTES +
                                             THIRD_CHANNEL_NUMBER_OF_BYTES +
                                             Fourth_CHANNEL_NUMBER_OF_BYTES;

        /// <summary>
        /// Derived from the previous channel's start plus its size, so changing a channel's byte
        /// count shifts every later channel.
        /// </summary>
        private const Byte SECOND_CHANNEL_WRITE_ADDRESS = FIRST_ADDRESS + FIRST_CHANNEL_NUMBER_OF_BYTES; // 6
        private const Byte THIRD_CHANNEL_WRITE_ADDRESS = SECOND_CHANNEL_WRITE_ADDRESS + SECOND_CHANNEL_NUMBER_OF_BYTES; // 8
        private const Byte Fourth_CHANNEL_WRITE_ADDRESS = THIRD_CHANNEL_WRITE_ADDRESS + THIRD_CHANNEL_NUMBER_OF_BYTES; // 10

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Constructor for the device script for Feature.
        /// </summary>
        /// <param name="commManager">The communication manager.</param>
        public Dali207MCScriptV2(ICommunicationManager commManager) : base(commManager)
        {
        }
        #endregion

        #region Methods

        public override List<UInt16> UsedMemoryBanks()
        {
            return new List<UInt16>() { FEATURE_MB };
        }


        /// <summary>
        /// Reads the memory bank of the device for this feature and adds the
        /// extracted data to the correct data table.
        /// </summary>
        /// <param name="node">Network node of the device</param>
        protected override void ReadValuesData(NetworkNode node)
        {
            // Reads eight bytes from address 4, so message.Data[0] maps to address 4 and Data[7]
            // to address 11; the extract method depends on exactly this length and order.
            ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS,
                        NUMBER_OF_BYTES, ret => DALI_227WF_Extract(ret), node);
        }

        /// <summary>
        /// Reads the memory bank of the device for this feature and adds the
        /// extracted channel data to the correct data table.
        /// </summary>
        /// <param name="node">Network node of the device</param>
        protected override void ReadChannelValuesData(NetworkNode node)
        {
            // Reads the same eight bytes as ReadValuesData but interprets only the first four as
            // one level per channel.
            ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS,
                        NUMBER_OF_BYTES, ret => DALI_227WF_Channel_Write(ret), node);
        }

        /// <summary>
        /// From the given collection of objects containing values, write the values to device.
        /// Updatable via Action Widget
        /// </summary>
        /// <param name="values">Device Memory Structure</param>
        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            // The write is bracketed by unlock and lock; without the unlock the device may reject
            // the write, and skipping the lock leaves the bank writable afterwards.
            UnlockMemoryBank(FEATURE_MB, node);
            // Writes from the first channel's address, so a full eight-byte array covers all four
            // channels, while a shorter array updates only the leading channels.
            WriteMemoryBank(FEATURE_MB, FIRST_ADDRESS, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// From the given collection of objects containing values, write the values to device.
        /// Updatable via Action Widget
        /// </summary>
        /// <param name="values">Device Memory Structure</param>
        protected override void WriteSecondChannelValuesData(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank(FEATURE_MB, node);
            // Starts at address 6; a two-byte array replaces only channel two's bytes, and a
            // longer one runs into channels three and four.
            WriteMemoryBank(FEATURE_MB, SECOND_CHANNEL_WRITE_ADDRESS, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// From the given collection of objects containing values, write the values to device.
        /// Updatable via Action Widget
        /// </summary>
        /// <param name="values">Device Memory Structure</param>
        protected override void WriteThirdChannelValuesData(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank(FEATURE_MB, node);
            WriteMemoryBank(FEATURE_MB, THIRD_CHANNEL_WRITE_ADDRESS, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// From the given collection of objects containing values, write the values to device.
        /// Updatable via Action Widget
        /// </summary>
        /// <param name="values">Device Memory Structure</param>
        protected override void WriteFourthChannelValuesData(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank(FEATURE_MB, node);
            // Starts at address 10, the last two bytes of the eight-byte range read back by this
            // script.
            WriteMemoryBank(FEATURE_MB, Fourth_CHANNEL_WRITE_ADDRESS, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }
        #endregion

        #region Feature-Specific Helper Methods

        /// <summary>
        /// Extracts the bytes written to the DALI_227WF_MC device for
        /// Settings
        /// </summary>
        /// <param name="message">DALI_227WF_MC Device Communication Obbject</param>
        private void DALI_227WF_Extract(CommunicationMessage message)
        {
            // Bytes alternate by channel: even offsets hold fast fade time, odd offsets hold the
            // dimming curve, so channel n uses Data[2n-2] and Data[2n-1].
            FeatureData[Utility.FeatureSet.Dali207MC.Channel1FastFadeTimeMC].Rows.Add(new object[]
            {
                message.Data[0] // Channel One Fast Fade Time
            });
            FeatureData[Utility.FeatureSet.Dali207MC.Channel1DimmingCurveMC].Rows.Add(new object[]
            {
                message.Data[1] // Channel One Dimming Curve
            });
            FeatureData[Utility.FeatureSet.Dali207MC.Channel2FastFadeTimeMC].Rows.Add(new object[]
            {
                message.Data[2] // Channel Two Fast Fade Time
            });
            FeatureData[Utility.FeatureSet.Dali207MC.Channel2DimmingCurveMC].Rows.Add(new object[]
            {
                message.Data[3] // Channel Two Dimming Curve
            });
            FeatureData[Utility.FeatureSet.Dali207MC.Channel3FastFadeTimeMC].Rows.Add(new object[]
            {
                message.Data[4] // Channel Three Fast Fade Time
            });
            FeatureData[Utility.FeatureSet.Dali207MC.Channel3DimmingCurveMC].Rows.Add(new object[]
            {
                message.Data[5] // Channel Three Dimming Curve
            });
            FeatureData[Utility.FeatureSet.Dali207MC.Channel4FastFadeTimeMC].Rows.Add(new object[]
            {
                message.Data[6] // Channel Four Fast Fade Time
            });
            FeatureData[Utility.FeatureSet.Dali207MC.Channel4DimmingCurveMC].Rows.Add(new object[]
            {
                message.Data[7] // Channel Four Dimming Curve
            });
        }

        /// <summary>
        /// Extracts the bytes written to the DALI_227WF_MC device for
        /// Channel Settings
        /// </summary>
        /// <param name="message">DALI_227WF_MC Device Communication Obbject</param>
        private void DALI_227WF_Channel_Write(CommunicationMessage message)
        {
            // Unlike the extract above, each channel's value here is taken from consecutive
            // offsets 0 to 3, not from its two-byte slot.
            FeatureData[Utility.FeatureSet.Dali207MC.ChannelOneSettingsMC].Rows.Add(new object[]
            {
                message.Data[0] // Channel One Dimming Level
            });
            FeatureData[Utility.FeatureSet.Dali207MC.ChannelTwoSettingsMC].Rows.Add(new object[]
            {
                message.Data[1] // Channel Two Dimming Level
            });
            FeatureData[Utility.FeatureSet.Dali207MC.ChannelThreeSettingsMC].Rows.Add(new object[]
            {
                message.Data[2] // Channel Three Dimming Level
            });
            FeatureData[Utility.FeatureSet.Dali207MC.ChannelFourSettingsMC].Rows.Add(new object[]
            {
                message.Data[3] // Channel Four Dimming Level
            });
        }
        #endregion
    }
}
