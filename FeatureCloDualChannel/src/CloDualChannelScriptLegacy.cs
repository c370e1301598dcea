/*
 * Reads and writes the dual-channel feature's settings through a single memory bank selected by
 * ConstantLookup.ld(5), replacing every V1 operation with its own bank, offsets and lengths. Each
 * read method requests a byte range and passes the reply to the matching Handle method, which
 * appends rows to the FeatureData tables. Each write method builds a byte buffer and places
 * WriteMemoryBank between UnlockMemoryBank and LockMemoryBank on the same bank. Unlike V1, the
 * length of the values block depends on the channel count passed in.
 */
using System.Collections.Generic;
using NetworkLayout;
using System;
using CommLayerInterface;
using CommLayer;
using Utility;
using FeatureCloDualChannel;

internal class CloDualChannelScriptLegacy : CloDualChannelScriptV1
{
    private const UInt16 FEATURE_MB = 0xC102;
    private const byte ENABLED_ADDR = 0x22;
    private const byte CHANNELS_ADDR_START = 0x05;
    private const byte NUMBER_MIN_CHANNELS = 0x01;
    private const byte NUMBER_MAX_CHANNELS = 0x06;
    private const int FIRST_BYTE_SHIFT = 0x08;

    public CloDualChannelScriptLegacy(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Returns the same bank that every read, write, unlock and lock call in this class uses.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ConstantLookup.ld(5)
        };
    }

    /// <summary>
    /// Reads ld(0) bytes at offset ld(6) and hands the reply to HandleEnabledData.
    /// </summary>
    protected override void ReadEnabledData(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantLookup.ld(5), (byte)ConstantLookup.ld(6), (byte)ConstantLookup.ld(0), HandleEnabledData, node);
    }

    protected override void WriteEnabledData(bool enabled, NetworkNode node)
    {
        // True is stored as ld(0) and false as ld(2); HandleEnabledData treats only ld(0) as
        // enabled, so any other stored byte reads back as false.
        byte value = (byte)(enabled ? ConstantLookup.ld(0) : ConstantLookup.ld(2));

        Byte[] data = new Byte[ConstantLookup.ld(0)];
        data[ConstantLookup.ld(2)] = value;

        // The unlock, write and lock calls all name the same bank, so the bank is locked again
        // after every write.
        UnlockMemoryBank((UInt16)ConstantLookup.ld(5), node);

        WriteMemoryBank((UInt16)ConstantLookup.ld(5), (byte)ConstantLookup.ld(6), data, node);

        LockMemoryBank((UInt16)ConstantLookup.ld(5), node);
    }

    protected override void ReadValuesData(NetworkNode node, int numberOfChannels)
    {
        // The length is the channel count times ld(4) times ld(1), plus ld(0); the byte cast keeps
        // only the low eight bits, so a large count wraps instead of failing.
        byte channelsLength = (byte)(numberOfChannels * ConstantLookup.ld(4) * ConstantLookup.ld(1) + ConstantLookup.ld(0));
        ReadMemoryBank((UInt16)ConstantLookup.ld(5), (byte)ConstantLookup.ld(7), channelsLength, HandleValuesData, node);
    }

    protected override void WriteValuesData(int numberOfActiveChannels,
                                            List<List<FeatureClo.CloScene>> channels,
                                            int numberOfChannels,
                                            NetworkNode node)
    {
        byte channelsLength = (byte)(numberOfChannels * ConstantLookup.ld(4) * ConstantLookup.ld(1) + ConstantLookup.ld(0));

        Byte[] messageData = new Byte[channelsLength];

        // Scene pairs are placed from index ld(0) onward, while index ld(2) holds the
        // active-channel count.
        int startIndex = ConstantLookup.ld(0);

        messageData[ConstantLookup.ld(2)] = (byte)numberOfActiveChannels;

        // Channels from ld(2) up to, but not including, ld(1) are packed back to back whatever
        // numberOfChannels is; startIndex advances ld(1) per scene, with Time first and DimLevel
        // next.
        for (int channelIndex = ConstantLookup.ld(2); channelIndex < ConstantLookup.ld(1); channelIndex += ConstantLookup.ld(0))
        {
            foreach (FeatureClo.CloScene scene in channels[channelIndex])
            {
                // Convert.ToByte throws if Time or DimLevel is outside the byte range, and a scene
                // that falls past the end of messageData throws IndexOutOfRangeException, so the
                // scene lists must fit within channelsLength.
                messageData[startIndex] = Convert.ToByte(scene.Time);
                messageData[startIndex + ConstantLookup.ld(0)] = Convert.ToByte(scene.DimLevel);
                startIndex = startIndex + ConstantLookup.ld(1);
            }
        }

        UnlockMemoryBank((UInt16)ConstantLookup.ld(5), node);

        WriteMemoryBank((UInt16)ConstantLookup.ld(5), (byte)ConstantLookup.ld(7), messageData, node);

        LockMemoryBank((UInt16)ConstantLookup.ld(5), node);
    }

    #region HANDLE_MESSAGE
    protected override void HandleEnabledData(CommunicationMessage message)
    {
        bool enabled = message.Data[ConstantLookup.ld(2)] == ConstantLookup.ld(0);
        // Each read appends one row; this method does not clear earlier rows.
        FeatureData[FeatureSet.CloDualChannel.Enabled].Rows.Add(enabled);
    }

    protected override void HandleValuesData(CommunicationMessage message)
    {
        int channelsNumber = message.Data[ConstantLookup.ld(2)];

        // Maps byte offsets to tables: pairs from ld(0) go to channel one until offset ld(8), and
        // every pair from there on goes to channel two.
        Dictionary<int, string> data = new Dictionary<int, string>()
        {
            { ConstantLookup.ld(0), FeatureSet.CloDualChannel.ChannelOneSettings },
            { ConstantLookup.ld(8), FeatureSet.CloDualChannel.ChannelTwoSettings }
        };

        string dataName = FeatureSet.CloDualChannel.ChannelOneSettings;

        // Steps through the reply by ld(1) and adds each (Data[i], Data[i + ld(0)]) pair as a row,
        // the same Time then DimLevel layout that WriteValuesData produces.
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
