/*
 * Two device classes adapt a base device's memory-bank access: a dimmer that sends settings
 * through WriteCommandEntry, and a switch derived from it that writes bank bytes directly. Reads
 * go through ReadMemoryBank with a callback that decodes the reply message. Level values are
 * multiplied by one provider constant on write and divided by it when parsed. The switch inherits
 * UsedMemoryBanks, ReadPowerBank and ParseLevelReply from the dimmer and replaces the rest.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

class DaliDimmerDevice : DaliDeviceBase
{
    public DaliDimmerDevice(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// The switch inherits this one-bank list, so both device kinds declare the same bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() {
            (ushort)ValueProvider.cg(5)
        };
    }

    protected override void ReadLevelBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueProvider.cg(6), (byte)ValueProvider.cg(7), (byte)ValueProvider.cg(0), m => bf(m), node);
    }

    protected override void ReadPowerBank(NetworkNode node)
    {
        // The power reply is decoded by ParseLevelReply, so it goes through the same division as a
        // level reply.
        ReadMemoryBank((ushort)ValueProvider.cg(5), (byte)ValueProvider.cg(3), (byte)ValueProvider.cg(0), m => ParseLevelReply(m), node);
    }

    protected override void SetAutomaticStartup(bool enabled, NetworkNode node)
    {
        byte onOff = (byte)(enabled ? ValueProvider.cg(0) : ValueProvider.cg(1));
        byte[] payload = new byte[ValueProvider.cg(2)];
        payload[ValueProvider.cg(1)] = onOff;
        payload[ValueProvider.cg(0)] = (byte)ValueProvider.cg(8);
        WriteCommandEntry((ushort)ValueProvider.cg(9), (byte)ValueProvider.cg(0), payload, node, ValueProvider.cg(0) != 0);
    }

    protected override void WriteLevelCommand(int value, NetworkNode node)
    {
        byte[] data = new byte[ValueProvider.cg(2)];
        // This multiplies by the same constant that ParseLevelReply divides by, so a written value
        // reads back unchanged while the product fits a byte; a larger product is truncated by the
        // unchecked byte cast.
        data[ValueProvider.cg(1)] = (byte)(value * ValueProvider.cg(2));
        byte[] dataArray = data;
        WriteCommandEntry((ushort)ValueProvider.cg(9), (byte)ValueProvider.cg(10), dataArray, node, ValueProvider.cg(0) != 0);
    }

    protected override void ParseBooleanReply(CommunicationMessage message)
    {
        // This masks and shifts the data byte, then compares the result with the same provider
        // value that SetAutomaticStartup writes for enabled.
        bool automaticStartup = ((message.Data[ValueProvider.cg(1)] & ValueProvider.cg(3)) >> ValueProvider.cg(2)) == ValueProvider.cg(0);
        bf(automaticStartup);
    }

    protected override void ParseLevelReply(CommunicationMessage message)
    {
        bf(message.Data[ValueProvider.cg(1)] / ValueProvider.cg(2));
    }

    protected override void GetMaximumLightLevel(CommunicationMessage message, NetworkNode node)
    {
        int level = message.Data[ValueProvider.cg(1)];
        // The raw arc-power byte is converted to a light level before it is passed on.
        level = Utility.Dali.ArcPowerToLightLevel(level);
        bg(level);
    }

    protected override void ReadStatusBank(NetworkNode node)
    {
        // The callback captures node so that GetMaximumLightLevel receives it along with the
        // reply.
        ReadMemoryBank((ushort)ValueProvider.cg(11), (byte)ValueProvider.cg(12), (byte)ValueProvider.cg(0), m =>
            {
                GetMaximumLightLevel(m, node);
            }, node);
    }
}

class DaliSwitchDevice : DaliDimmerDevice
{
    public DaliSwitchDevice(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    protected override void ReadLevelBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueProvider.cg(5), (byte)ValueProvider.cg(13), (byte)ValueProvider.cg(0), m => bf(m), node);
    }

    protected override void SetAutomaticStartup(bool enabled, NetworkNode node)
    {
        // The write sits between an unlock and a lock of the same bank; keep that order when
        // changing it.
        UnlockMemoryBank((ushort)ValueProvider.cg(5), node);
        byte[] payload = new byte[ValueProvider.cg(0)];
        payload[ValueProvider.cg(1)] = Convert.ToByte(enabled);
        WriteMemoryBank((ushort)ValueProvider.cg(5), (byte)ValueProvider.cg(13), payload, node);
        LockMemoryBank((ushort)ValueProvider.cg(5), node);
    }

    protected override void ParseBooleanReply(CommunicationMessage message)
    {
        // Unlike the dimmer, this compares the whole data byte with no masking or shifting.
        bf(message.Data[ValueProvider.cg(1)] == ValueProvider.cg(0));
    }

    protected override void WriteLevelCommand(int value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ValueProvider.cg(5), node);
        byte[] payload = new byte[ValueProvider.cg(0)];
        // The same scaling as the dimmer applies, so ParseLevelReply's division still recovers the
        // value.
        payload[ValueProvider.cg(1)] = (byte)(value * ValueProvider.cg(2));
        WriteMemoryBank((ushort)ValueProvider.cg(5), (byte)ValueProvider.cg(3), payload, node);
        LockMemoryBank((ushort)ValueProvider.cg(5), node);
    }

    protected override void ReadStatusBank(NetworkNode node)
    {
        // Status is read from a different bank than the dimmer uses, but the reply is decoded the
        // same way.
        ReadMemoryBank((ushort)ValueProvider.cg(14), (byte)ValueProvider.cg(3), (byte)ValueProvider.cg(0), m =>
        {
            GetMaximumLightLevel(m, node);
        }, node);
    }

    /// <summary>
    /// The body matches the dimmer's implementation exactly, even though the method is overridden
    /// here.
    /// </summary>
    protected override void GetMaximumLightLevel(CommunicationMessage m, NetworkNode node)
    {
        int maximum = m.Data[ValueProvider.cg(1)];
        maximum = Utility.Dali.ArcPowerToLightLevel(maximum);
        bg(maximum);
    }
}
