/*
 * Reads and writes the dual-channel feature's enabled flag and scene values in the memory bank
 * selected by ConstantLookup.ld(9). Each read method requests a byte range and gives the reply to
 * a Handle method, which appends rows to the FeatureData tables. Each write method builds a buffer
 * and wraps WriteMemoryBank between UnlockMemoryBank and LockMemoryBank on that bank. The values
 * block has the fixed length ld(10), whatever channel count the caller passes.
 */
using System.Collections.Generic;
using NetworkLayout;
using System;
using CommLayerInterface;
using CommLayer;
using Utility;

namespace FeatureCloDualChannel
{
    public class CloDualChannelScriptV1 : CloDualChannelScript
    {
        private const ushort FEATURE_MB = 0xC104;
        private const byte ENABLED_ADDR = 0x04;
        private const byte START_ADDRESS = 0x05;
        private const byte NUMBER_MAX_CHANNELS = 0x02;

        public CloDualChannelScriptV1(ICommunicationManager commManager) : base(commManager) { }

        /// <summary>
        /// Returns the one bank that all reads, writes, unlocks and locks in this class use.
        /// </summary>
        public override List<UInt16> UsedMemoryBanks()
        {
            return new List<ushort>()
            {
                (ushort)ConstantLookup.ld(9)
            };
        }

        protected override void ReadEnabledData(NetworkNode node)
        {
            // Reads ld(0) bytes at offset ld(3); the reply goes to HandleEnabledData.
            ReadMemoryBank((UInt16)ConstantLookup.ld(9), (byte)ConstantLookup.ld(3), (byte)ConstantLookup.ld(0), HandleEnabledData, node);
        }

        protected override void WriteEnabledData(bool enabled, NetworkNode node)
        {
            Byte[] data = new Byte[ConstantLookup.ld(0)];
            // Enabled is written as ld(0) and disabled as ld(2); on read, any byte other than
            // ld(0) counts as disabled.
            data[ConstantLookup.ld(2)] = (byte)(enabled ? ConstantLookup.ld(0) : ConstantLookup.ld(2));

            // The bank is unlocked just for this write and locked again straight after it.
            UnlockMemoryBank((UInt16)ConstantLookup.ld(9), node);

            WriteMemoryBank((UInt16)ConstantLookup.ld(9), (byte)ConstantLookup.ld(3), data, node);

            LockMemoryBank((UInt16)ConstantLookup.ld(9), node);
        }

        protected override void ReadValuesData(NetworkNode node, int numberOfChannels)
        {
            // The numberOfChannels argument is ignored here, so reads always cover ld(10) bytes.
            byte channelsLength = (byte)ConstantLookup.ld(10);
            ReadMemoryBank((UInt16)ConstantLookup.ld(9), (byte)ConstantLookup.ld(7), channelsLength, HandleValuesData, node);
        }

        protected override void WriteValuesData(int numberOfActiveChannels, 
                                                List<List<FeatureClo.CloScene>> channels, 
                                                int numberOfChannels, NetworkNode node)
        {
            byte channelsLength = (byte)ConstantLookup.ld(10);

            Byte[] messageData = new Byte[ channelsLength ];

            // Scene pairs start at index ld(0), and index ld(2) holds numberOfActiveChannels.
            int startIndex = ConstantLookup.ld(0);

            messageData[ConstantLookup.ld(2)] = (byte)numberOfActiveChannels;

            // Channels ld(2) up to, but not including, ld(1) are written one after another; each
            // scene adds Time, then DimLevel, and moves startIndex by ld(1).
            for (int channelIndex = ConstantLookup.ld(2); channelIndex < ConstantLookup.ld(1); channelIndex += ConstantLookup.ld(0))
            {
                foreach (FeatureClo.CloScene scene in channels[channelIndex])
                {
                    // Convert.ToByte throws for values outside the byte range, and scenes beyond
                    // the ld(10)-byte buffer throw IndexOutOfRangeException before anything is
                    // written to the node.
                    messageData[startIndex] = Convert.ToByte(scene.Time);
                    messageData[startIndex + ConstantLookup.ld(0)] = Convert.ToByte(scene.DimLevel);
                    startIndex = startIndex + ConstantLookup.ld(1);
                }
            }

            UnlockMemoryBank((UInt16)ConstantLookup.ld(9), node);

            WriteMemoryBank((UInt16)ConstantLookup.ld(9), (byte)ConstantLookup.ld(7), messageData, node);

            LockMemoryBank((UInt16)ConstantLookup.ld(9), node);
        }

        #region HANDLE_MESSAGE
        protected override void HandleEnabledData(CommunicationMessage message)
        {
            bool enabled = message.Data[ConstantLookup.ld(2)] == ConstantLookup.ld(0);
            // Appends one row per reply without clearing earlier rows.
            FeatureData[FeatureSet.CloDualChannel.Enabled].Rows.Add(enabled);
        }

        protected override void HandleValuesData(CommunicationMessage message)
        {
            int channelsNumber = message.Data[ConstantLookup.ld(2)];

            // Offsets at which the destination table switches: pairs are stored under channel one
            // from ld(0), and under channel two from ld(8) to the end.
            Dictionary<int, string> data = new Dictionary<int, string>()
            {
                { ConstantLookup.ld(0), FeatureSet.CloDualChannel.ChannelOneSettings },
                { ConstantLookup.ld(8), FeatureSet.CloDualChannel.ChannelTwoSettings }
            };

            string dataName = FeatureSet.CloDualChannel.ChannelOneSettings;

            // Walks the reply in steps of ld(1) and stores each (Data[i], Data[i + ld(0)]) pair as
            // a row, matching the Time then DimLevel layout that WriteValuesData writes.
            for (int i = ConstantLookup.ld(0); i < message.Data.Length; i += ConstantLookup.ld(1))
            {
                if (data.ContainsKey(i))
                {
                    dataName = data[i];
                }

                FeatureData[dataName].Rows.Add(message.Data[i], message.Data[i + ConstantLookup.ld(0)]);
            }
        }
        #endregion
    }
}
