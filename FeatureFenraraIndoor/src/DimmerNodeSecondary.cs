/*
 * Reads and writes a node's dimming settings through the Dimming memory bank, storing each 16-bit
 * time high byte first, which is the reverse of the Dali bank node. Time reads go out in the order
 * start, stop, switch-off. Their replies fill the inherited _dimStart, _dimStop and _switchOff
 * fields, and the combined event is raised only on the switch-off reply. Each write method unlocks
 * the bank, writes, then locks it, and the level uses the single-byte Switch address for both
 * reading and writing.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Utility;
using NetworkLayout;

class DimmerNodeSecondary : MemoryBankNodeBase
{
    internal DimmerNodeSecondary(ICommunicationManager commManager)
        : base(commManager) { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
            (UInt16)DeviceMemoryBank.Dimming
        };
    }

    /// <summary>
    /// Each read requests two bytes for one stored time and passes the reply to
    /// HandleDimmingMessage.
    /// </summary>
    protected override void ReadDimmingParameters(NetworkNode node)
    {
        // read dim start
        ReadMemoryBank((UInt16)DeviceMemoryBank.Dimming, (Byte)DimmingAddress.DimStartTime, 2, HandleDimmingMessage, node);

        // read dim stop
        ReadMemoryBank((UInt16)DeviceMemoryBank.Dimming, (Byte)DimmingAddress.DimEndTime, 2, HandleDimmingMessage, node);

        // read switch off
        ReadMemoryBank((UInt16)DeviceMemoryBank.Dimming, (Byte)DimmingAddress.SwitchOffTime, 2, HandleDimmingMessage, node);
    }

    protected override void ReadCurrentLevel(NetworkNode node)
    {
        // read switch
        ReadMemoryBank((UInt16)DeviceMemoryBank.Dimming, (Byte)DimmingAddress.Switch, 1, OnLevelReceived, node);
    }

    /// <summary>
    /// Convert.ToUInt16 throws OverflowException outside 0 to 65535, and this occurs before the
    /// bank is unlocked.
    /// </summary>
    protected override void WriteTimes(Int32 dimStart, Int32 dimStop, Int32 switchOff, NetworkNode node)
    {
        var start = BitConverter.GetBytes(Convert.ToUInt16(dimStart));

        var stop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

        var off = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

        // Reversing on little-endian hosts puts the high byte first on any host: for example, 300
        // (0x012C) becomes {0x01, 0x2C}.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(start);
            Array.Reverse(stop);
            Array.Reverse(off);
        }

        // unlock bank
        UnlockMemoryBank((UInt16)DeviceMemoryBank.Dimming, node);

        // write dim start
        WriteMemoryBank((UInt16)DeviceMemoryBank.Dimming, (Byte)DimmingAddress.DimStartTime, start, node);

        // write dim stop
        WriteMemoryBank((UInt16)DeviceMemoryBank.Dimming, (Byte)DimmingAddress.DimEndTime, stop, node);

        // write switch off
        WriteMemoryBank((UInt16)DeviceMemoryBank.Dimming, (Byte)DimmingAddress.SwitchOffTime, off, node);

        // lock bank
        LockMemoryBank((UInt16)DeviceMemoryBank.Dimming, node);
    }

    /// <summary>
    /// Same sequence as the three-value overload, but the stored switch-off time is left as it is.
    /// </summary>
    protected override void WriteTimes(Int32 dimStart, Int32 dimStop, NetworkNode node)
    {
        var start = BitConverter.GetBytes(Convert.ToUInt16(dimStart));

        var stop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

        if (BitConverter.IsLittleEndian) { Array.Reverse(start); Array.Reverse(stop); }

        // unlock bank
        UnlockMemoryBank((UInt16)DeviceMemoryBank.Dimming, node);

        // write dim start
        WriteMemoryBank((UInt16)DeviceMemoryBank.Dimming, (Byte)DimmingAddress.DimStartTime, start, node);

        // write dim stop
        WriteMemoryBank((UInt16)DeviceMemoryBank.Dimming, (Byte)DimmingAddress.DimEndTime, stop, node);

        // lock bank
        LockMemoryBank((UInt16)DeviceMemoryBank.Dimming, node);
    }

    protected override void WriteDimLevel(Int32 dimLevel, NetworkNode node)
    {
        // Values outside 0 to 255 throw OverflowException before any bank access.
        var level = Convert.ToByte(dimLevel);

        // unlock bank
        UnlockMemoryBank((UInt16)DeviceMemoryBank.Dimming, node);

        // write dim level
        WriteMemoryBank((UInt16)DeviceMemoryBank.Dimming, (Byte)DimmingAddress.Switch, new[] { level }, node);

        // lock bank
        LockMemoryBank((UInt16)DeviceMemoryBank.Dimming, node);
    }

    /// <summary>
    /// Decodes high byte first to match WriteTimes, so Data {0x01, 0x2C} gives 0x01 &lt;&lt; 8 |
    /// 0x2C = 300. Start and stop are only stored, and the event uses whatever values they hold
    /// when the switch-off reply is parsed.
    /// </summary>
    protected override void ParseDimmingMessage(CommunicationMessage message)
    {
        if (message.Addr == (Byte)DimmingAddress.DimStartTime)
            _dimStart = message.Data[0] << 8 | message.Data[1];
        else if (message.Addr == (Byte)DimmingAddress.DimEndTime)
            _dimStop = message.Data[0] << 8 | message.Data[1];
        else if (message.Addr == (Byte)DimmingAddress.SwitchOffTime)
        {
            _switchOff = message.Data[0] << 8 | message.Data[1];

            InvokeDimStartStop(_dimStart, _dimStop, _switchOff);
        }
    }

    /// <summary>
    /// The level read from the Switch address is the first data byte, ranging from 0 to 255.
    /// </summary>
    protected override void OnLevelReceived(CommunicationMessage message)
    {
        InvokeSwitchLevel(message.Data[0]);
    }
}
