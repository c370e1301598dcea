using System;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using Utility;

internal class VoltageLevelWriter : MemoryBankAccessor
{
    //##############################
    //##### CONSTRUCTOR ############
    //##############################
    internal VoltageLevelWriter(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    //##############################
    //##### REMOTE METHODS #########
    //##############################
    #region Remote methods

    protected override void WriteVoltageLevels(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        int startLevel = startlevel * ConstantTable.mr(6);
        int scaledStopLevel = stopLevel * ConstantTable.mr(6);

        UnlockMemoryBank((UInt16)ConstantTable.mr(15), node);
        WriteMemoryBank((UInt16)ConstantTable.mr(15), (Byte)ConstantTable.mr(2), Conversion.ToBigEndianByteArray((UInt16)startVoltage), node);
        WriteMemoryBank((UInt16)ConstantTable.mr(15), (Byte)ConstantTable.mr(12), Conversion.ToBigEndianByteArray((UInt16)stopVoltage), node);
        WriteMemoryBank((UInt16)ConstantTable.mr(15), (Byte)ConstantTable.mr(14), Conversion.ToBigEndianByteArray((UInt16)startLevel), node); //start level
        WriteMemoryBank((UInt16)ConstantTable.mr(15), (Byte)ConstantTable.mr(25), Conversion.ToBigEndianByteArray((UInt16)scaledStopLevel), node); //stop level
        LockMemoryBank((UInt16)ConstantTable.mr(15), node);
    }

    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((UInt16)ConstantTable.mr(15), node);

        Byte[] data = new Byte[ConstantTable.mr(0)];
        data[ConstantTable.mr(1)] = Conversion.ToByte(enabled);
        WriteMemoryBank((UInt16)ConstantTable.mr(15), (Byte)ConstantTable.mr(26), data, node);
        LockMemoryBank((UInt16)ConstantTable.mr(15), node);
    }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.mr(15), (Byte)ConstantTable.mr(26), (Byte)ConstantTable.mr(0), new Action<CommLayerInterface.CommunicationMessage>(OnEnabledFlagRead), node);
    }

    #endregion

    //##############################
    //##### GET FROM BUS ###########
    //##############################

    #region Status

    protected override void OnEnabledFlagRead(CommLayerInterface.CommunicationMessage message)
    {
        dt(Convert.ToBoolean(message.Data[ConstantTable.mr(1)]));
    }

    #endregion
}
