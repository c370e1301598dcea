using System;
using System.Collections.Generic;
using CommLayer;
using FeatureLanralin;
using Utility;

class LanralinConfigScript : LanralinFeatureScript
{
    public LanralinConfigScript(ICommunicationManager commManager) : base(commManager) { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (UInt16)ConstantTable.ol(7) };
    }

    protected override void OnResetEnabled(NetworkLayout.NetworkNode node)
    {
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
        byte[] values = new byte[ConstantTable.ol(3)];
        if (enabled == false)
        {
            values[ConstantTable.ol(1)] = (byte)ConstantTable.ol(17);
            values[ConstantTable.ol(0)] = (byte)ConstantTable.ol(17);
        }

        UnlockMemoryBank((UInt16)ConstantTable.ol(7), node);
        WriteMemoryBank((UInt16)ConstantTable.ol(7), (byte)ConstantTable.ol(9), values, node);
        LockMemoryBank((UInt16)ConstantTable.ol(7), node);
    }

    protected override void OnSetValue(Int32 value, NetworkLayout.NetworkNode node)
    {
        byte[] valueBytes = Conversion.ToLittleEndianByteArray((UInt16)value);

        UnlockMemoryBank((UInt16)ConstantTable.ol(7), node);
        WriteMemoryBank((UInt16)ConstantTable.ol(7), (byte)ConstantTable.ol(9), valueBytes, node);
        LockMemoryBank((UInt16)ConstantTable.ol(7), node);
    }

    protected override void OnCommandMessage(CommLayerInterface.CommunicationMessage message)
    {
        bool matches = BitConverter.ToUInt16(message.Data, ConstantTable.ol(1)) == ConstantTable.ol(2);
        AddEnabledRow((matches ? 1 : 0) == ConstantTable.ol(1));
    }

    protected override void OnStatusMessage(CommLayerInterface.CommunicationMessage message)
    {
        Int32 result = BitConverter.ToUInt16(message.Data, ConstantTable.ol(1));
        AddValueRow(result);
    }
}
