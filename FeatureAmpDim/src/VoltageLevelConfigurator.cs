using NetworkLayout;
using System;
using CommLayerInterface;
using CommLayer;

internal class VoltageLevelConfigurator : MemoryBankDevice
{
    internal VoltageLevelConfigurator(CommLayer.ICommunicationManager commManager): base(commManager)
    {

    }
    #region Amplifier 

    protected override void SetVoltageAndLevels(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkLayout.NetworkNode node)
    {
        int levelStopValue = 0;
        int levelStartValue = startlevel * (int)MemoryValues.ampLevelInterval;
        
        base.UnlockMemoryBank((UInt16)MemoryValues.MemoryBank3, node);
        base.WriteMemoryBank((UInt16)MemoryValues.MemoryBank3, (byte)MemoryValues.WriteAmpStartVoltageMemoryAddress, Utility.Conversion.ToBigEndianByteArray((UInt16)startVoltage), node);
        base.WriteMemoryBank((UInt16)MemoryValues.MemoryBank3, (byte)MemoryValues.WriteAmpStopVoltageMemoryAddress, Utility.Conversion.ToBigEndianByteArray((UInt16)stopVoltage), node);
        base.WriteMemoryBank((UInt16)MemoryValues.MemoryBank3, (byte)MemoryValues.WriteAmpLevelMemoryAddress, Utility.Conversion.ToBigEndianByteArray((UInt16)levelStartValue), node);

        levelStopValue = stopLevel * (int)MemoryValues.ampLevelInterval;

        base.WriteMemoryBank((UInt16)MemoryValues.MemoryBank3, (byte)MemoryValues.WriteAmpStopLevelMemoryAddress, Utility.Conversion.ToBigEndianByteArray((UInt16)levelStopValue), node);
        base.LockMemoryBank((UInt16)MemoryValues.MemoryBank3, node);     


    }
    protected override void SetEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
       
        base.UnlockMemoryBank((UInt16)MemoryValues.MemoryBank3, node);

        {
            base.WriteMemoryBank((UInt16)MemoryValues.MemoryBank3, (byte)MemoryValues.WriteAmpEnabledMemoryAddress, new byte[1] { Utility.Conversion.ToByte(enabled) }, node);
           
        }
      
        {
            base.LockMemoryBank((UInt16)MemoryValues.MemoryBank3, node);
        }
       

    }
    protected override void RequestStatus(NetworkLayout.NetworkNode node)
    {
        //read amp enable to update local variable
        base.ReadMemoryBank((UInt16)MemoryValues.MemoryBank3, (byte)MemoryValues.WriteAmpEnabledMemoryAddress, (byte)MemoryValues.ReturnedWordCount, HandleReadResponse,  node);
    }

    protected override void HandleReadResponse(CommLayerInterface.CommunicationMessage message)
    {

        ampEnabled = System.Convert.ToBoolean(message.Data[0]);
    }


    #endregion

}
