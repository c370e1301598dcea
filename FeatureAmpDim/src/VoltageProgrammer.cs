using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class VoltageProgrammer : MemoryBankBase
{
    internal VoltageProgrammer(ICommunicationManager commManager) : base(commManager) { }

    protected override void ProgramVoltageRange(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        int convMax = stopLevel * (int)Values.MaxLightLevel;
        int convStrtLevel = startlevel * (int)Values.MaxLightLevel;

        #region UnlockNodeMemBank

        base.UnlockMemoryBank((UInt16)MemoryBanks.Node, node);
        #endregion

        #region SetStartVoltageCommand

        base.WriteMemoryBank((UInt16)MemoryBanks.Node, (byte)Values.NodeMem_StrtFrqStrtLnth, Utility.Conversion.ToBigEndianByteArray((UInt16)startVoltage), node);
        #endregion

        #region SetStopVoltage

        base.WriteMemoryBank((UInt16)MemoryBanks.Node, (byte)Values.NodeMem_ConTim220, Utility.Conversion.ToBigEndianByteArray((UInt16)stopVoltage), node);
        #endregion

        #region SetStartLevel
        base.WriteMemoryBank((UInt16)MemoryBanks.Node, (byte)Values.NodeMem_ConTion1_Days, Utility.Conversion.ToBigEndianByteArray((UInt16)convStrtLevel), node);
        #endregion

        #region SetConvMax
        base.WriteMemoryBank((UInt16)MemoryBanks.Node, (byte)Values.NodeMem_ConVia220, Utility.Conversion.ToBigEndianByteArray((UInt16)convMax), node);
        #endregion

        #region LockNodeMemBank

        base.LockMemoryBank((UInt16)MemoryBanks.Node, node);
        #endregion
    }

    protected override void ProgramEnabledFlag(bool enabled, NetworkNode node)
    {
        base.UnlockMemoryBank((UInt16)MemoryBanks.Node, node);


        #region SetLockCommand

        UInt16 MemoryBank = (UInt16)MemoryBanks.Node;
        byte ByteAddress = (byte)Values.NodeMem_ConMinTim220;
        byte[] data = new byte[(byte)Values.LengthValue];
        data[(byte)Values.Index] = Utility.Conversion.ToByte(enabled);
        base.WriteMemoryBank(MemoryBank, ByteAddress, data, node);

        #endregion

        base.LockMemoryBank((UInt16)MemoryBanks.Node, node);
    }

    protected override void ReadStatusBank(NetworkNode node)
    {
        base.ReadMemoryBank((UInt16)MemoryBanks.Node, (byte)Values.NodeMem_ConMinTim220, (byte)Values.LengthValue, HandleReadResponse, node);
    }

    protected override void HandleReadResponse(CommunicationMessage message)
    {
        Enabled = Convert.ToBoolean(message.Data[(byte)Values.Index]);
    }        

}
