/*
 * Two device variants read and set a backlight's on/off state through the memory-bank base class.
 * The first reads the upstream bank and switches state with a command entry. The second reads the
 * downstream bank and switches state by unlocking, writing and relocking that bank. Both turn a
 * status message's first data byte into a boolean and pass it to the same state handler.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;

class ZeroBankDevice : MemoryBankDeviceBase
{
    public ZeroBankDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Returns an empty list, so this variant declares no memory banks in use.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
        };
    }

    protected override void feature_GetState(NetworkNode node)
    {
        ReadMemoryBank(Parameters.UpstreamBacklightMemoryBank, Parameters.UpstreamBacklightMemoryBankLength, Parameters.UpstreamBacklightMemoryBankOffset, HandleGetUpstreamBacklightStateResponse, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        Byte[] data = null;
        Byte value = enabled ? Parameters.UpstreamBacklightEnabled : Parameters.UpstreamBacklightDisabled;
        // The payload is the state byte followed by a fixed second byte.
        data = new Byte[] { value, 0x02 };

        WriteCommandEntry(Parameters.UpstreamBacklightControlCommand, Parameters.UpstreamBacklightControlCommandLength, data, node, true);
    }

    protected override void ProcessStatusMessage(CommunicationMessage message)
    {
        // Only the low two bits of the first byte count: 0x06 masks to 0x02 and reads as enabled,
        // while 0x04 masks to 0 and reads as disabled.
        byte badgeStateResponse = (byte)(message.Data[0] & 0x0003);
        HandleGetUpstreamBacklightStateResponse(badgeStateResponse > 0x00);
    }
}

class ExtendedBankDevice : ZeroBankDevice
{
    public ExtendedBankDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
            Parameters.DownstreamBacklightMemoryBank,
        };
    }

    protected override void feature_GetState(NetworkNode node)
    {
        // The downstream read result goes to the same handler the upstream variant uses.
        ReadMemoryBank(Parameters.DownstreamBacklightMemoryBank, Parameters.DownstreamBacklightMemoryBankLength, Parameters.DownstreamBacklightMemoryBankOffset, HandleGetUpstreamBacklightStateResponse, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        Byte value = enabled ? Parameters.DownstreamBacklightEnabled : Parameters.DownstreamBacklightDisabled;
        // The write sits between an unlock and a relock of the same bank, so the bank ends up
        // locked after the change.
        UnlockMemoryBank(Parameters.DownstreamBacklightMemoryBank, node);
        WriteMemoryBank(Parameters.DownstreamBacklightMemoryBank, Parameters.DownstreamBacklightMemoryBankLength, new Byte[] { value }, node);
        LockMemoryBank(Parameters.DownstreamBacklightMemoryBank, node);
    }

    protected override void ProcessStatusMessage(CommunicationMessage message)
    {
        // Only an exact match with the enabled value counts as enabled, and any other byte reads
        // as disabled.
        Boolean gstresponse = message.Data[0] == Parameters.DownstreamBacklightEnabled;
        HandleGetUpstreamBacklightStateResponse(gstresponse);
    }
}
