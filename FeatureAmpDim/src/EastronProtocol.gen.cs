using System;
using Utility;

class VoltageLevelConfigurator : MemoryBankAccessor  {

    internal VoltageLevelConfigurator(CommLayer.ICommunicationManager commManager) : base(commManager) { }


    protected override void WriteVoltageLevels(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkLayout.NetworkNode node) {
        int startRaw = startlevel * MemoryAddressMap.mr(6);
        int stopRaw = stopLevel * MemoryAddressMap.mr(6);

        this.UnlockMemoryBank((ushort)MemoryAddressMap.mr(15), node);
        this.WriteMemoryBank((ushort)MemoryAddressMap.mr(15), (byte)MemoryAddressMap.mr(2), Conversion.ToBigEndianByteArray((ushort)startVoltage), node);
        this.WriteMemoryBank((ushort)MemoryAddressMap.mr(15), (byte)MemoryAddressMap.mr(12), Conversion.ToBigEndianByteArray((ushort)stopVoltage), node);
        this.WriteMemoryBank((ushort)MemoryAddressMap.mr(15), (byte)MemoryAddressMap.mr(14), Conversion.ToBigEndianByteArray((ushort)startRaw), node);
        this.WriteMemoryBank((ushort)MemoryAddressMap.mr(15), (byte)MemoryAddressMap.mr(25), Conversion.ToBigEndianByteArray((ushort)stopRaw), node);
        this.LockMemoryBank((ushort)MemoryAddressMap.mr(15), node);
    }

    protected override void WriteEnabledFlag(bool enabled, NetworkLayout.NetworkNode node) {
        this.UnlockMemoryBank((ushort)MemoryAddressMap.mr(15), node);

        byte[] data = new byte[MemoryAddressMap.mr(0)];
        data[MemoryAddressMap.mr(1)] = Conversion.ToByte(enabled);
        this.WriteMemoryBank((ushort)MemoryAddressMap.mr(15), (byte)MemoryAddressMap.mr(26), data, node);

        this.LockMemoryBank((ushort)MemoryAddressMap.mr(15), node);
    }

    protected override void RequestEnabledFlag(NetworkLayout.NetworkNode node) {
        this.ReadMemoryBank((ushort)MemoryAddressMap.mr(15), (byte)MemoryAddressMap.mr(26), (byte)MemoryAddressMap.mr(0), new Action<CommLayerInterface.CommunicationMessage>(OnEnabledFlagRead), node);
    }

    protected override void OnEnabledFlagRead(CommLayerInterface.CommunicationMessage message) {
        dt(Convert.ToBoolean(message.Data[MemoryAddressMap.mr(1)]));
    }
}
