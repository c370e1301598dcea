using System;
using System.Collections.Generic;
using CommLayer;
using FeatureLanralin;
using Utility;

class LanralinPwmScript : LanralinFeatureScript
{
    private bool _enabledValue;

    public LanralinPwmScript(ICommunicationManager commManager) : base(commManager) { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (UInt16)ConstantTable.ol(7) };
    }

    protected override void OnResetEnabled(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.ol(7), (byte)ConstantTable.ol(8), 
                            (byte)ConstantTable.ol(0), OnCommandMessage, node);
        ReadMemoryBank((UInt16)ConstantTable.ol(7), (byte)ConstantTable.ol(9), 
                            (byte)ConstantTable.ol(3), OnCommandMessage, node);
    }

    protected override void OnResetValue(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.ol(7), (byte)ConstantTable.ol(9),
            (byte)ConstantTable.ol(3), OnStatusMessage, node);
    }

    protected override void OnSetEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte value = (enabled == false) ? (byte)ConstantTable.ol(1) : (byte)ConstantTable.ol(3);
        byte[] values = new byte[ConstantTable.ol(0)];
        values[ConstantTable.ol(1)] = value;

        UnlockMemoryBank((UInt16)ConstantTable.ol(7), node);
        WriteMemoryBank((UInt16)ConstantTable.ol(7), (byte)ConstantTable.ol(8), values, node);
        LockMemoryBank((UInt16)ConstantTable.ol(7), node);
    }

    protected override void OnSetValue(Int32 value, NetworkLayout.NetworkNode node)
    {
        byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
            Array.Reverse(valueBytes);

        UnlockMemoryBank((UInt16)ConstantTable.ol(7), node);
        WriteMemoryBank((UInt16)ConstantTable.ol(7), (byte)ConstantTable.ol(9), valueBytes, node);
        LockMemoryBank((UInt16)ConstantTable.ol(7), node);
    }

    protected override void OnCommandMessage(CommLayerInterface.CommunicationMessage message)
    {
        if (message.DC == ConstantTable.ol(7) && message.Addr == ConstantTable.ol(8))
        {
            _enabledValue = message.Data[ConstantTable.ol(1)] == ConstantTable.ol(3);
            return;
        }

        if (message.DC == ConstantTable.ol(7) && message.Addr == ConstantTable.ol(9))
        {
            Int32 result = (message.Data[ConstantTable.ol(1)] << 8) | message.Data[ConstantTable.ol(0)];
            bool enabled = _enabledValue ? ConstantTable.ol(0) != 0 : result == ConstantTable.ol(2);
            AddEnabledRow(enabled);
        }
    }

    protected override void OnStatusMessage(CommLayerInterface.CommunicationMessage message)
    {
        byte[] data = message.Data;
        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        Int32 result = BitConverter.ToUInt16(data, ConstantTable.ol(1));
        AddValueRow(result);
    }
}
