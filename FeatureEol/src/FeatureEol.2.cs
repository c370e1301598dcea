using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class PrimaryBankDevice : MemoryBankDeviceBase
{
    public PrimaryBankDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort>() { (UInt16)OpaqueConstants.Get(6), (UInt16)OpaqueConstants.Get(7) };
    }

    protected override void ReadStatusBank(NetworkNode node)
    {
        byte memoryAddressLow = (byte)OpaqueConstants.Get(8);
        byte memoryAddressHigh = (byte)OpaqueConstants.Get(0);

        this.ReadMemoryBank((UInt16)OpaqueConstants.Get(6), memoryAddressLow, memoryAddressHigh, NotifyListeners, node);
    }

    protected override void ReadValueBank(NetworkNode node)
    {
        byte memoryAddressLow = (byte)OpaqueConstants.Get(9);
        byte memoryAddressHigh = (byte)OpaqueConstants.Get(0);

        this.ReadMemoryBank((UInt16)OpaqueConstants.Get(7), memoryAddressLow, memoryAddressHigh, ParseScaledMessage, node);
    }

    protected override void WriteSwitchState(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? OpaqueConstants.Get(0) : OpaqueConstants.Get(1));

        byte[] data = new byte[OpaqueConstants.Get(0)];
        data[OpaqueConstants.Get(1)] = value;

        this.UnlockMemoryBank((UInt16)OpaqueConstants.Get(6), node);
        this.WriteMemoryBank((UInt16)OpaqueConstants.Get(6), (byte)OpaqueConstants.Get(8), data, node);
        this.LockMemoryBank((UInt16)OpaqueConstants.Get(6), node);
    }

    protected override void WriteScaledValue(int value, NetworkNode node)
    {
        byte[] data = new byte[OpaqueConstants.Get(0)];
        data[OpaqueConstants.Get(1)] = (byte)(value / AnalogValueStep);

        this.UnlockMemoryBank((UInt16)OpaqueConstants.Get(7), node);
        this.WriteMemoryBank((UInt16)OpaqueConstants.Get(7), (byte)OpaqueConstants.Get(9), data, node);
        this.LockMemoryBank((UInt16)OpaqueConstants.Get(7), node);
    }

    protected override void ParseFlagMessage(CommunicationMessage message)
    {
        bool state = (message.Data[OpaqueConstants.Get(1)] == OpaqueConstants.Get(0));

        this.NotifyListeners(state);
    }

    protected override void ParseScaledMessage(CommunicationMessage message)
    {
        int value = message.Data[OpaqueConstants.Get(1)] * AnalogValueStep;

        this.NotifyListeners(value);
    }
}

class CommandBankDevice : MemoryBankDeviceBase
{
    public CommandBankDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort>() { (UInt16)OpaqueConstants.Get(10) };
    }

    protected override void ReadStatusBank(NetworkNode node)
    {
        this.ReadMemoryBank((UInt16)OpaqueConstants.Get(11), (byte)OpaqueConstants.Get(12), (byte)OpaqueConstants.Get(0), NotifyListeners, node);
    }

    protected override void ReadValueBank(NetworkNode node)
    {
        this.ReadMemoryBank((UInt16)OpaqueConstants.Get(10), (byte)OpaqueConstants.Get(4), (byte)OpaqueConstants.Get(0), ParseScaledMessage, node);
    }

    protected override void WriteSwitchState(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? OpaqueConstants.Get(0) : OpaqueConstants.Get(1));

        byte[] data = new byte[OpaqueConstants.Get(2)];
        data[OpaqueConstants.Get(1)] = value;
        data[OpaqueConstants.Get(0)] = (byte)OpaqueConstants.Get(13);

        this.WriteCommandEntry((UInt16)OpaqueConstants.Get(14), (byte)OpaqueConstants.Get(0), data, node, OpaqueConstants.Get(0) != 0);
    }

    protected override void WriteScaledValue(int value, NetworkNode node)
    {
        byte[] data = new byte[OpaqueConstants.Get(2)];
        data[OpaqueConstants.Get(1)] = (byte)(value / AnalogValueStep);

        // Immediately write the command without locking the memory bank
        this.WriteCommandEntry((UInt16)OpaqueConstants.Get(14), (byte)OpaqueConstants.Get(15), data, node, OpaqueConstants.Get(0) != 0);
    }

    protected override void ParseFlagMessage(CommunicationMessage message)
    {
        bool state = ((message.Data[OpaqueConstants.Get(1)] & OpaqueConstants.Get(0)) == OpaqueConstants.Get(0));

        this.NotifyListeners(state);
    }

    protected override void ParseScaledMessage(CommunicationMessage message)
    {
        int value = message.Data[OpaqueConstants.Get(1)] * AnalogValueStep;

        this.NotifyListeners(value);
    }
}

class ModeBankDevice : CommandBankDevice
{
    public ModeBankDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void ReadStatusBank(NetworkNode node)
    {
        this.ReadMemoryBank((UInt16)OpaqueConstants.Get(10), (byte)OpaqueConstants.Get(16), (byte)OpaqueConstants.Get(0), NotifyListeners, node);
    }

    protected override void WriteSwitchState(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[OpaqueConstants.Get(0)];
        data[OpaqueConstants.Get(1)] = (byte)(enabled ? OpaqueConstants.Get(0) : OpaqueConstants.Get(1));

        this.UnlockMemoryBank((UInt16)OpaqueConstants.Get(10), node);
        this.WriteMemoryBank((UInt16)OpaqueConstants.Get(10), (byte)OpaqueConstants.Get(16), data, node);
        this.LockMemoryBank((UInt16)OpaqueConstants.Get(10), node);
    }

    protected override void WriteScaledValue(int value, NetworkNode node)
    {
        byte[] data = new byte[OpaqueConstants.Get(0)];
        data[OpaqueConstants.Get(1)] = (byte)(value / AnalogValueStep);

        this.UnlockMemoryBank((UInt16)OpaqueConstants.Get(10), node);
        this.WriteMemoryBank((UInt16)OpaqueConstants.Get(10), (byte)OpaqueConstants.Get(4), data, node);
        this.LockMemoryBank((UInt16)OpaqueConstants.Get(10), node);
    }
}
