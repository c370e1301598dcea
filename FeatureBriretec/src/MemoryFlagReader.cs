/// <summary>
/// Reads and writes entries of the single memory bank that UsedMemoryBanks reports. Each read asks
/// bank lh(5) for one entry and names a callback (cu or cv) for the reply. The handlers then take
/// one byte from the reply data and pass it on through cu. Writes go through a command entry
/// instead of a bank write.
/// </summary>
internal class MemoryFlagReader : MemoryBankAccessor {
    public MemoryFlagReader(CommLayer.ICommunicationManager commManager) : base(commManager) 
    {
    }

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new System.Collections.Generic.List<ushort>{
            (ushort)ProtocolConstants.lh(5)
        };
    }

    protected override void ReadLockFlag(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)ProtocolConstants.lh(5), (byte)ProtocolConstants.lh(4), (byte)ProtocolConstants.lh(0), new System.Action<CommLayerInterface.CommunicationMessage>(cu), node);
    }

    protected override void HandleLockFlagReceived(CommLayerInterface.CommunicationMessage message) {
        byte lockFlag = message.Data[ProtocolConstants.lh(1)];
        // The lock flag becomes a bool that is true only when the received byte equals lh(0).
        cu(lockFlag == ProtocolConstants.lh(0));
    }

    protected override void ReadSerialNumber(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)ProtocolConstants.lh(5), (byte)ProtocolConstants.lh(6), (byte)ProtocolConstants.lh(0), new System.Action<CommLayerInterface.CommunicationMessage>(cv), node);
    }

    protected override void HandleSerialNumberReceived(CommLayerInterface.CommunicationMessage message) {
        byte serialNumber = message.Data[ProtocolConstants.lh(1)];
        // The cast to int selects the int overload of cu, not the bool one used for the lock flag.
        cu((int)serialNumber);
    }

    protected override void WriteEnableAndValue(bool enabled, int value, NetworkLayout.NetworkNode node) {
        byte[] array = new byte[ProtocolConstants.lh(2)];
        array[ProtocolConstants.lh(1)] = System.Convert.ToByte(enabled);
        array[ProtocolConstants.lh(0)] = (byte)value;
        // The array is reversed after filling, so the bytes go out in the opposite order. The
        // subclass's bank-write override does not reverse them.
        System.Array.Reverse(array);
        base.WriteCommandEntry((ushort)ProtocolConstants.lh(7), (byte)ProtocolConstants.lh(8), array, node, ProtocolConstants.lh(0) != 0);
    }
}
