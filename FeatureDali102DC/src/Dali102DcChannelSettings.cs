/*
 * Reads and writes per-channel settings stored in memory bank UIFeature32, with channel one
 * starting at offset 0x04 and channel two at 0x21. Reads are asynchronous. ReadMemoryBank is
 * handed a callback, Read_ChannelOne or Read_ChannelTwo, which copies the returned bytes into the
 * matching FeatureData table as one row per byte. Writes wrap a single WriteMemoryBank call in an
 * unlock and a lock of the same bank. The two channels share one bank and differ only in their
 * starting offset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using NetworkLayout;
using Utility;
using CommLayerInterface;

/// <summary>
/// This class implements the access behavior of the specific settings of the feature.
/// 
/// Use this class to do the following:
///  - Implement any value conversions that need to be performed (i.e. 1/2 deg. C resolution temperature conversion)
///  - Implement any additional operations that are necessary for changing a setting (unlock/write/read/lock memory banks or other)
/// 
/// </summary>
internal class Dali102DcChannelSettings : DaliChannelFeatureBase
{
    private const UInt16 FEATURE_MB = 0xC108;
    private const byte FIRST_ADDRESS = 0x04;
    private const byte NUMBER_OF_BYTES = 0x38;

    public Dali102DcChannelSettings(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Both channels live in UIFeature32, so this single entry covers reads and writes for either
    /// channel.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (UInt16) MemoryBank.UIFeature32 };
    }

    /// <summary>
    /// Requests 27 from offset 0x04. The result arrives later through Read_ChannelOne rather than
    /// as a return value.
    /// </summary>
    protected override void ReadChannelOne(NetworkNode node)
    {
        // UInt16 memoryBank, Byte offset, Byte wordCount, Action<CommunicationMessage> callback, NetworkNode NetworkNode
        ReadMemoryBank((UInt16) MemoryBank.UIFeature32, 0x04, 27, Read_ChannelOne, node);
    }

    protected override void ReadChannelTwo(NetworkNode node)
    {
        // Channel two starts at 0x21, which is 29 past channel one's 0x04. It reads the same count
        // of 27 into Read_ChannelTwo.
        ReadMemoryBank((UInt16) MemoryBank.UIFeature32, 0x21, 27, Read_ChannelTwo, node);
    }

    protected override void WriteChannelOne(byte[] values, NetworkNode node)
    {
        // The bank is unlocked before the write and locked again after it, so it ends locked. The
        // whole values array goes out in one write starting at 0x04.
        UnlockMemoryBank((UInt16) MemoryBank.UIFeature32, node);

        //write complete settings
        WriteMemoryBank((UInt16) MemoryBank.UIFeature32, 0x04, values, node);

        //lock memory bank
        LockMemoryBank((UInt16) MemoryBank.UIFeature32, node);
    }

    protected override void WriteChannelTwo(byte[] values, NetworkNode node)
    {
        // Uses the same unlock, write and lock sequence as channel one, but the write starts at
        // 0x21.
        UnlockMemoryBank((UInt16) MemoryBank.UIFeature32, node);

        //write complete settings
        WriteMemoryBank((UInt16) MemoryBank.UIFeature32, 0x21, values, node);

        //lock memory bank
        LockMemoryBank((UInt16) MemoryBank.UIFeature32, node);
    }

    protected void Read_ChannelOne(CommunicationMessage message)
    {
        // Each Rows.Add call with one byte creates a new row holding that byte. Rows are appended
        // after any already in the table rather than replacing them.
        DataRowCollection rows = FeatureData[FeatureSet.Dali102DC.ChannelOneSettings].Rows;
        rows.Add(message.Data[0]);
        rows.Add(message.Data[1]);
        rows.Add(message.Data[2]);
        rows.Add(message.Data[3]);
        rows.Add(message.Data[4]);
        rows.Add(message.Data[5]);
        rows.Add(message.Data[6]);
        rows.Add(message.Data[7]);
        rows.Add(message.Data[8]);
        rows.Add(message.Data[9]);
        rows.Add(message.Data[10]);
        rows.Add(message.Data[11]);
        rows.Add(message.Data[12]);
        rows.Add(message.Data[13]);
        rows.Add(message.Data[14]);
        rows.Add(message.Data[15]);
        rows.Add(message.Data[16]);
        rows.Add(message.Data[17]);
        rows.Add(message.Data[18]);
        rows.Add(message.Data[19]);
        rows.Add(message.Data[20]);
        rows.Add(message.Data[21]);
        rows.Add(message.Data[22]);
        rows.Add(message.Data[23]);
        rows.Add(message.Data[24]);
        rows.Add(message.Data[25]);
        rows.Add(message.Data[26]);
        rows.Add(message.Data[28]);
    }

    protected void Read_ChannelTwo(CommunicationMessage message)
    {
        // Fills the channel-two table from the channel-two read in the same byte order as
        // Read_ChannelOne.
        DataRowCollection rows = FeatureData[FeatureSet.Dali102DC.ChannelTwoSettings].Rows;
        rows.Add(message.Data[0]);
        rows.Add(message.Data[1]);
        rows.Add(message.Data[2]);
        rows.Add(message.Data[3]);
        rows.Add(message.Data[4]);
        rows.Add(message.Data[5]);
        rows.Add(message.Data[6]);
        rows.Add(message.Data[7]);
        rows.Add(message.Data[8]);
        rows.Add(message.Data[9]);
        rows.Add(message.Data[10]);
        rows.Add(message.Data[11]);
        rows.Add(message.Data[12]);
        rows.Add(message.Data[13]);
        rows.Add(message.Data[14]);
        rows.Add(message.Data[15]);
        rows.Add(message.Data[16]);
        rows.Add(message.Data[17]);
        rows.Add(message.Data[18]);
        rows.Add(message.Data[19]);
        rows.Add(message.Data[20]);
        rows.Add(message.Data[21]);
        rows.Add(message.Data[22]);
        rows.Add(message.Data[23]);
        rows.Add(message.Data[24]);
        rows.Add(message.Data[25]);
        rows.Add(message.Data[26]);
        rows.Add(message.Data[28]);
    }
}
