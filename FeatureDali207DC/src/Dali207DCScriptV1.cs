using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;
using static Utility.FeatureSet;

namespace FeatureDali207DC
{
    /// <summary>
    /// Read and write MB of Dali 207 DC display.
    /// </summary>
    public class Dali207DCScriptV1 : Dali207DCScript
    {
        /// <summary>
        /// DALI 207 DC MB feature.
        /// </summary>
        private const ushort FEATURE_MB = 0xC109;

        /// <summary>
        /// First address for 4 bytes.
        /// </summary>
        private const byte FIRST_ADDRESS = 0x04;

        /// <summary>
        /// First channel of 2 bytes.
        /// </summary>
        private const byte FIRST_CHANNEL_NUMBER_OF_BYTES = 2;

        /// <summary>
        /// All of bytes.
        /// </summary>
        private const byte NUMBER_OF_BYTES = 0x04;

        /// <summary>
        /// Second channel data.
        /// </summary>
        private const byte SECOND_CHANNEL_WRITE_ADDRESS = 6;

        /// <summary>
        /// Second channel number of bytes.
        /// </summary>
        private const byte SECOND_CHANNEL_NUMBER_OF_BYTES = 2;

        #region DataRead values

        /// <summary>
        /// The Dali 207 DC channel MB feature id
        /// </summary>
        private const ushort CHANNEL_FEATURE_MB = 0xC102;

        /// <summary>
        /// First address of the channel values
        /// </summary>
        private const byte CHANNEL_FIRST_ADDRESS = 0x04;

        /// <summary>
        /// Bytes after address
        /// </summary>
        private const byte CHANNEL_NUMBER_OF_BYTES = 0x02;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Dali207DCScriptV1"/> class.
        /// </summary>
        /// <param name="commManager">The communication manager.</param>
        public Dali207DCScriptV1(ICommunicationManager commManager)
            : base(commManager)
        {
        }

        /// <summary>
        /// List of used memory banks.
        /// </summary>
        /// <returns>List of used memory banks.</returns>
        public override List<ushort> UsedMemoryBanks()
        {
            // Only the settings bank is reported, even though the channel assignment is read from
            // CHANNEL_FEATURE_MB.
            return new List<ushort> { FEATURE_MB };
        }
        /// <summary>
        /// Reads the DALI 207 DC values
        /// </summary>
        /// <param name="node">The node to read values data from</param>
        protected override void ReadValuesData(NetworkNode node)
        {
            // Reads four bytes starting at 0x04: fast fade 1, curve 1, fast fade 2, curve 2.
            // ProcessDaliValues relies on this order.
            base.ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES, ProcessDaliValues, node);
        }

        /// <summary>
        /// Reads the DALI 207 DC channel values
        /// </summary>
        /// <param name="node">The node to read values data from</param>
        protected override void ReadChannelValuesData(NetworkNode node)
        {
            // The channel assignment is in a separate bank, with two bytes at 0x04, one for each
            // channel.
            base.ReadMemoryBank(CHANNEL_FEATURE_MB, CHANNEL_FIRST_ADDRESS, CHANNEL_NUMBER_OF_BYTES, ProcessDaliDALIValues, node);
        }

        /// <summary>
        /// Writes the DALI 207 DC values
        /// </summary>
        /// <param name="values">The value</param>
        /// <param name="node">Node where the mb will be written</param>
        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            // The bank is unlocked before writing and locked again afterwards. If the write
            // throws, the lock call is skipped.
            base.UnlockMemoryBank(FEATURE_MB, node);
            // Writing starts at 0x04, so values[0..1] hold channel 1's fast fade and curve, and
            // any further bytes continue into channel 2's area.
            base.WriteMemoryBank(FEATURE_MB, FIRST_ADDRESS, values, node);
            base.LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// Writes the DALI 207 DC second values
        /// </summary>
        /// <param name="values">The value</param>
        /// <param name="node">Node where the mb will be written</param>
        protected override void WriteSecondChannelValuesData(byte[] values, NetworkNode node)
        {
            base.UnlockMemoryBank(FEATURE_MB, node);
            // Writing starts at 6, which is FIRST_ADDRESS plus two bytes, so values[0..1] land on
            // channel 2's fast fade and curve.
            base.WriteMemoryBank(FEATURE_MB, SECOND_CHANNEL_WRITE_ADDRESS, values, node);
            base.LockMemoryBank(FEATURE_MB, node);
        }

        /// <summary>
        /// Process the valuesdata
        /// </summary>
        /// <param name="message">Message which contains informations</param>
        private void ProcessDaliValues(CommunicationMessage message)
        {
            // The byte positions follow the read layout, from 0x04 to 0x07. A reply shorter than
            // four bytes throws IndexOutOfRangeException.
            FeatureData[Dali207DC.Channel1FastFadeTime].Rows.Add(message.Data[0]);
            FeatureData[Dali207DC.Channel1DimmingCurve].Rows.Add(message.Data[1]);
            FeatureData[Dali207DC.Channel2FastFadeTime].Rows.Add(message.Data[2]);
            FeatureData[Dali207DC.Channel2DimmingCurve].Rows.Add(message.Data[3]);
        }

        /// <summary>
        /// Process the channel valuesdata
        /// </summary>
        /// <param name="message">Message which contains informations</param>
        private void ProcessDaliDALIValues(CommunicationMessage message)
        {
            // Data[0] is channel 1's assignment and Data[1] is channel 2's, read from
            // CHANNEL_FEATURE_MB at 0x04 and 0x05.
            FeatureData[Dali207DC.Channel1Dali207DC].Rows.Add(message.Data[0]);
            FeatureData[Dali207DC.Channel2Dali207DC].Rows.Add(message.Data[1]);
        }
    }
}
