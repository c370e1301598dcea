using System;
using System.Collections.Generic;
using CommLayer;
using FeatureLanralin;
using Utility;

class LanralinCalibrationScript : LanralinFeatureScript
{
    public LanralinCalibrationScript(ICommunicationManager commManager) : base(commManager) { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (UInt16)ConstantTable.ol(18) };
    }

    protected override void OnResetEnabled(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.ol(18), (byte)ConstantTable.ol(19),
            (byte)ConstantTable.ol(0), OnCommandMessage, node);
    }

    protected override void OnResetValue(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.ol(18), (byte)ConstantTable.ol(8),
            (byte)ConstantTable.ol(3), OnStatusMessage, node);
    }

    protected override void OnSetEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte value = (enabled == false) ? (byte)ConstantTable.ol(1) : (byte)ConstantTable.ol(0);
        byte[] values = new byte[ConstantTable.ol(0)];
        values[ConstantTable.ol(1)] = value;

        UnlockMemoryBank((UInt16)ConstantTable.ol(18), node);
        WriteMemoryBank((UInt16)ConstantTable.ol(18), (byte)ConstantTable.ol(19), values, node);
        LockMemoryBank((UInt16)ConstantTable.ol(18), node);
    }

    protected override void OnSetValue(Int32 value, NetworkLayout.NetworkNode node)
    {
        byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
            Array.Reverse(valueBytes);

        UnlockMemoryBank((UInt16)ConstantTable.ol(18), node);
        WriteMemoryBank((UInt16)ConstantTable.ol(18), (byte)ConstantTable.ol(8), valueBytes, node);
        LockMemoryBank((UInt16)ConstantTable.ol(18), node);
    }

    protected override void OnCommandMessage(CommLayerInterface.CommunicationMessage message)
    {
        AddEnabledRow(message.Data[ConstantTable.ol(1)] == ConstantTable.ol(0));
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
