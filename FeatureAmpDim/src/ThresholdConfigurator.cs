using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class ThresholdConfigurator : MemoryBankCommand {
internal ThresholdConfigurator(CommLayer.ICommunicationManager commManager) : base(commManager) {}
protected override void WriteVoltageRange(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkLayout.NetworkNode node) {
int startLevelValue=startlevel*ValueMap.mr(6);
int stopLevelValue=stopLevel*ValueMap.mr(6);
UnlockMemoryBank((ushort)ValueMap.mr(15),node);
WriteMemoryBank((ushort)ValueMap.mr(15),(byte)ValueMap.mr(2),Utility.Conversion.ToBigEndianByteArray((ushort)startVoltage),node);
WriteMemoryBank((ushort)ValueMap.mr(15),(byte)ValueMap.mr(12),Utility.Conversion.ToBigEndianByteArray((ushort)stopVoltage),node);
WriteMemoryBank((ushort)ValueMap.mr(15),(byte)ValueMap.mr(14),Utility.Conversion.ToBigEndianByteArray((ushort)startLevelValue),node);
WriteMemoryBank((ushort)ValueMap.mr(15),(byte)ValueMap.mr(25),Utility.Conversion.ToBigEndianByteArray((ushort)stopLevelValue),node);
LockMemoryBank((ushort)ValueMap.mr(15),node);
}
protected override void WriteEnabledFlag(bool enabled, NetworkLayout.NetworkNode node) {
UnlockMemoryBank((ushort)ValueMap.mr(15),node);
int bank=ValueMap.mr(15);
int address=ValueMap.mr(26);
byte[] data=new byte[ValueMap.mr(0)];
data[ValueMap.mr(1)]=Utility.Conversion.ToByte(enabled);
WriteMemoryBank((ushort)bank,(byte)address,data,node);
LockMemoryBank((ushort)ValueMap.mr(15),node);
}
protected override void ReadEnabledFlag(NetworkLayout.NetworkNode node) {
ReadMemoryBank((ushort)ValueMap.mr(15),(byte)ValueMap.mr(26),(byte)ValueMap.mr(0),new System.Action<CommLayerInterface.CommunicationMessage>(HandleReadResponse),node);
}
protected override void HandleReadResponse(CommLayerInterface.CommunicationMessage message) {
dt(Convert.ToBoolean(message.Data[ValueMap.mr(1)]));
}
}
