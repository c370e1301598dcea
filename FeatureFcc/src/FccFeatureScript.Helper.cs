/*
 * Validates and queues read and write requests for FCC test settings on a network node: enabled
 * flag, test id, Zigbee channel, transmit power, light level and CRC. Each Send, Request or Apply
 * method clears the matching FeatureData table, then passes QueueAction a closure over the
 * abstract Read or Write method, along with the table key, a read or write status and the node.
 * Derived classes supply the actual exchange with the node through the abstract Read, Write and
 * Process methods. Integer inputs are narrowed to a byte first, and channel and light level are
 * also range-checked before anything else happens. A rejected value therefore throws before the
 * table is cleared or anything is queued.
 */
using System;
using FeatureGenerics;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using Utility;
using NetworkLayout;

internal abstract partial class FccTestScript : FeatureScript
{
    private enum FccTestType : byte
    {
        ModulatedTest = 0x01,
        UnmodulatedTest = 0x02,
        ReceiveOnlyTest = 0x03,
        LightOutputTest = 0x04
    }

    /// <summary>
    /// Inclusive bounds 0x0B..0x1A, that is 11 to 26, used by SendZigbeeChannel.
    /// </summary>
    private enum ZigbeeChannelRange : byte
    {
        LowestZigbeeChannel = 0x0B,
        HighestZigbeeChannel = 0x1A
    }

    /// <summary>
    /// Inclusive bounds 0x00..0xFE used by SendLightLevel; the input is already a byte by the time
    /// it is checked, so 0xFF is the only value this range rejects.
    /// </summary>
    private enum LightLevelRange : byte
    {
        LowestLightLevel = 0x00,
        HighestLightLevel = 0xFE
    }

    protected abstract void ReadFccEnabled(NetworkNode node);
    protected abstract void ProcessEnabledFccMessage(CommunicationMessage message);

    internal void SendFccEnabled(bool enabledFcc, NetworkNode node)
    {
        // Clearing before queuing removes any row left from an earlier read or write of this
        // setting.
        FeatureData[FeatureSet.Fcc.Enabled].Clear();
        QueueAction(() => this.WriteFccEnabled(enabledFcc, node), FeatureSet.Fcc.Enabled,
            ReadWriteStatus.Write, node);
    }

    protected abstract void WriteFccEnabled(bool enabledFcc, NetworkNode node);

    /// <summary>
    /// Registers one single-column table per FCC setting in FeatureData; the Send and Request
    /// methods index FeatureData by these same keys, so each key they use has to be registered
    /// here.
    /// </summary>
    protected FccTestScript(ICommunicationManager commManager)
        : base(commManager)
    {
        InitializeFeatureData(FeatureSet.Fcc.Enabled, typeof(bool));
        InitializeFeatureData(FeatureSet.Fcc.ZigBeeChannel, typeof(Int32));
        InitializeFeatureData(FeatureSet.Fcc.Crc, typeof(int));
        InitializeFeatureData(FeatureSet.Fcc.LightLevel, typeof(Int32));
        InitializeFeatureData(FeatureSet.Fcc.TxPower, typeof(Int32));
        InitializeFeatureData(FeatureSet.Fcc.TestId, typeof(Int32));
    }

    internal void RequestFccEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.Fcc.Enabled].Clear();
        QueueAction(() => this.ReadFccEnabled(node), FeatureSet.Fcc.Enabled,
            ReadWriteStatus.Read, node);
    }

    protected abstract void ReadFccTestId(NetworkNode node);
    protected abstract void ProcessFccTestIdMessage(CommunicationMessage message);

    internal void SendFccTestId(byte fccTestId, NetworkNode node)
    {
        FeatureData[FeatureSet.Fcc.TestId].Clear();
        QueueAction(() => this.WriteFccTestId(fccTestId, node),
            FeatureSet.Fcc.TestId, ReadWriteStatus.Write, node);
    }

    protected abstract void WriteFccTestId(byte fccTestId, NetworkNode node);

    internal void RequestFccTestId(NetworkNode node)
    {
        FeatureData[FeatureSet.Fcc.TestId].Clear();
        QueueAction(() => this.ReadFccTestId(node), FeatureSet.Fcc.TestId, 
            ReadWriteStatus.Read, node);
    }

    protected abstract void ReadZigbeeChannel(NetworkNode node);
    protected abstract void ProcessZigbeeChannelMessage(CommunicationMessage message);

    internal void SendZigbeeChannel(int zigbeeChannel, NetworkNode node)
    {
        // This two-element array serves both as the bounds pair for the check and, through
        // BitConverter.ToString, as the range text in the error message.
        byte[] acceptableZigbeeChannels = {
						(byte) ZigbeeChannelRange.LowestZigbeeChannel, 
						(byte) ZigbeeChannelRange.HighestZigbeeChannel };
        // The byte conversion runs before the range check: 300 throws from MakeByte, while 27
        // becomes byte 27 and then fails the check below.
        byte zigbeeChannelByte = MakeByte(zigbeeChannel, "zigbeeChannel");

        // With three byte arguments the non-generic IsIn overload is chosen over the params
        // set-membership one, so this is an inclusive range test and any channel from 11 to 26,
        // such as 15, passes.
        if (IsIn(zigbeeChannelByte, acceptableZigbeeChannels[0],
                acceptableZigbeeChannels[1]) == false)
            throw new ArgumentException(string.Format
                (FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    "zigbeeChannel: " + zigbeeChannel.ToString(".") + "",
                    "acceptable orders: " + BitConverter.ToString(acceptableZigbeeChannels)));

        FeatureData[FeatureSet.Fcc.ZigBeeChannel].Clear();
        QueueAction(() => this.WriteZigbeeChannel(zigbeeChannelByte, node), FeatureSet.Fcc.ZigBeeChannel,
            ReadWriteStatus.Write, node);
    }

    protected abstract void WriteZigbeeChannel(byte zigbeeChannel, NetworkNode node);

    internal void RequestZigbeeChannel(NetworkNode node)
    {
        FeatureData[FeatureSet.Fcc.ZigBeeChannel].Clear();
        QueueAction(() => this.ReadZigbeeChannel(node), FeatureSet.Fcc.ZigBeeChannel,
            ReadWriteStatus.Read, node);
    }

    protected abstract void ReadTxPower(NetworkNode node);
    protected abstract void ProcessTxPowerMessage(CommunicationMessage message);

    protected abstract void WriteTxPower(byte txPower, NetworkNode node);

    internal void RequestTxPower(NetworkNode node)
    {
        FeatureData[FeatureSet.Fcc.TxPower].Clear();
        QueueAction(() => this.ReadTxPower(node), FeatureSet.Fcc.TxPower,
            ReadWriteStatus.Read, node);
    }

    internal void SendTxPower(int txPower, NetworkNode node)
    {
        // The byte conversion is the only check on txPower, so any value from 0 to 255 is queued
        // as given.
        var txPowerByte = MakeByte(txPower, "txPower");
        FeatureData[FeatureSet.Fcc.TxPower].Clear();
        QueueAction(() => this.WriteTxPower(txPowerByte, node),
            FeatureSet.Fcc.TxPower, ReadWriteStatus.Write, node);
    }

    protected abstract void ReadLightLevel(NetworkNode node);
    protected abstract void ProcessLightLevelMessage(CommunicationMessage message);
    protected abstract void WriteLightLevel(byte lightLevel, NetworkNode node);

    internal void RequestLightLevel(NetworkNode node)
    {
        FeatureData[FeatureSet.Fcc.LightLevel].Clear();
        QueueAction(() => this.ReadLightLevel(node), FeatureSet.Fcc.LightLevel,
            ReadWriteStatus.Read, node);
    }

    internal void SendLightLevel(int lightLevel, NetworkNode node)
    {
        byte[] acceptableLightLevels = {
						(byte) LightLevelRange.LowestLightLevel, 
						(byte) LightLevelRange.HighestLightLevel };
        byte lightLevelByte = MakeByte(lightLevel, "lightLevel");

        // Same inclusive range test as the channel: 254 passes, while 255 converts to a byte but
        // fails here.
        if (IsIn(lightLevelByte, acceptableLightLevels[0],
                acceptableLightLevels[1]) == false)
            throw new ArgumentException(string.Format
                (FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    "lightLevel: " + lightLevel.ToString(".") + "",
                    BitConverter.ToString(acceptableLightLevels)));

        FeatureData[FeatureSet.Fcc.LightLevel].Clear();
        QueueAction(() => this.WriteLightLevel(lightLevelByte, node), FeatureSet.Fcc.LightLevel,
            ReadWriteStatus.Write, node);
    }

    protected abstract void ReadCrc(NetworkNode node);
    protected abstract void ProcessCrcMessage(CommunicationMessage message);
    protected abstract void WriteCrc(NetworkNode node);

    internal void RequestCrc(NetworkNode node)
    {
        FeatureData[FeatureSet.Fcc.Crc].Clear();
        QueueAction(() => this.ReadCrc(node), FeatureSet.Fcc.Crc,
            ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// WriteCrc takes no value, so only the node is captured and the write is queued under the Crc
    /// key.
    /// </summary>
    internal void ApplyCrc(NetworkNode node)
    {
        FeatureData[FeatureSet.Fcc.Crc].Clear();
        QueueAction(() => this.WriteCrc(node), FeatureSet.Fcc.Crc,
            ReadWriteStatus.Write, node);
    }
}
