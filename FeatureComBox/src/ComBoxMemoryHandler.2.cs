/*
 * Reads and writes a device's parameter set through a single memory bank, using the read, write
 * and lock calls of MemoryBankDevice. A read first fills the cached _values with -1, then requests
 * each register with di as the reply callback. ProcessMessage stores each reply in its parameter
 * slot and assembles the multi-byte registers by shifting and OR-ing bytes. A write splits the ip
 * and port values into bytes, unlocks the bank, writes every register and relocks it.
 */
using System;
using System.Collections.Generic;

internal class ComBoxMemoryHandler : MemoryBankDevice {
    public ComBoxMemoryHandler(CommLayer.ICommunicationManager commManager) :
        base(commManager) {
        // One cached slot per name in ComBoxParameters, so the array length follows the enum.
        _values=new int[Enum.GetNames(typeof(FeatureComBox.ComBoxParameters)).Length];
    }

    /// <summary>
    /// Every read and write below targets this one bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort>{
            (ushort)ParameterMap.mq(11)
        };
    }

    /// <summary>
    /// Resetting first means a register whose reply never arrives leaves -1 in its slot instead of
    /// a value from an earlier read.
    /// </summary>
    protected override void ReadMemoryBanks(NetworkLayout.NetworkNode node) {
        ResetValues();
        ReadRegister(20,1,node);
        ReadRegister(21,1,node);
        ReadRegister(22,1,node);
        ReadRegister(23,1,node);
        // The ip register (key 24) and the port register (key 29) request longer reads than the
        // single-byte registers.
        ReadRegister(24,4,node);
        ReadRegister(25,1,node);
        ReadRegister(26,1,node);
        ReadRegister(27,1,node);
        ReadRegister(28,1,node);
        ReadRegister(29,3,node);
    }

    /// <summary>
    /// The values array is indexed by the same slots that ProcessMessage fills, so a read result
    /// can be written back unchanged.
    /// </summary>
    protected override void WriteMemoryBanks(int[] values,NetworkLayout.NetworkNode node) {
        byte[] ipBytes=new byte[ParameterMap.mq(4)];
        byte[] portBytes=new byte[ParameterMap.mq(3)];
        var ip=values[ParameterMap.mq(3)];
        ipBytes[ParameterMap.mq(0)]=(byte)(ip>>ParameterMap.mq(14));
        ipBytes[ParameterMap.mq(1)]=(byte)(ip>>ParameterMap.mq(9));
        ipBytes[ParameterMap.mq(3)]=(byte)ip;
        var port=values[ParameterMap.mq(5)];
        portBytes[ParameterMap.mq(0)]=(byte)(port>>ParameterMap.mq(9));
        portBytes[ParameterMap.mq(1)]=(byte)port;

        // The finally block relocks the bank even if a write throws partway through.
        UnlockMemoryBank((ushort)ParameterMap.mq(11),node);
        try
        {
        WriteValue(20,values[ParameterMap.mq(1)],node);
        WriteValue(21,values[ParameterMap.mq(10)],node);
        WriteValue(22,values[ParameterMap.mq(9)],node);
        WriteValue(23,values[ParameterMap.mq(8)],node);
        WriteRegister(24,ipBytes,node);
        WriteValue(25,values[ParameterMap.mq(0)],node);
        WriteValue(26,values[ParameterMap.mq(6)],node);
        WriteValue(27,values[ParameterMap.mq(7)],node);
        WriteValue(28,values[ParameterMap.mq(4)],node);
        WriteRegister(29,portBytes,node);
        }
        finally
        {
            LockMemoryBank((ushort)ParameterMap.mq(11),node);
        }
    }

    /// <summary>
    /// Each address maps to exactly one slot; replies for any other address are ignored.
    /// </summary>
    protected override void ProcessMessage(CommLayerInterface.CommunicationMessage message) {
        var address=message.Addr;
        if(address==ParameterMap.mq(20)) {
            _values[ParameterMap.mq(1)]=message.Data[ParameterMap.mq(0)];
        } else if(address==ParameterMap.mq(21)) {
            _values[ParameterMap.mq(10)]=message.Data[ParameterMap.mq(0)];
        } else if(address==ParameterMap.mq(22)) {
            _values[ParameterMap.mq(9)]=message.Data[ParameterMap.mq(0)];
        } else if(address==ParameterMap.mq(23)) {
            _values[ParameterMap.mq(8)]=message.Data[ParameterMap.mq(0)];
        } else if(address==ParameterMap.mq(24)) {
            _values[ParameterMap.mq(3)]=message.Data[ParameterMap.mq(0)]<<ParameterMap.mq(14)
                |message.Data[ParameterMap.mq(1)]<<ParameterMap.mq(9)
                |message.Data[ParameterMap.mq(3)];
        } else if(address==ParameterMap.mq(25)) {
            _values[ParameterMap.mq(0)]=message.Data[ParameterMap.mq(0)];
        } else if(address==ParameterMap.mq(26)) {
            _values[ParameterMap.mq(6)]=message.Data[ParameterMap.mq(0)];
        } else if(address==ParameterMap.mq(27)) {
            _values[ParameterMap.mq(7)]=message.Data[ParameterMap.mq(0)];
        } else if(address==ParameterMap.mq(28)) {
            _values[ParameterMap.mq(4)]=message.Data[ParameterMap.mq(0)];
        } else if(address==ParameterMap.mq(29)) {
            // Only the port reply passes the whole array on, so ReadMemoryBanks requests this
            // register last.
            _values[ParameterMap.mq(5)]=message.Data[ParameterMap.mq(0)]<<ParameterMap.mq(9)
                |message.Data[ParameterMap.mq(1)];
            di(_values);
        }
    }

    private void ResetValues() {
        for(int index=ParameterMap.mq(0);index<_values.Length;index+=ParameterMap.mq(1))
            _values[index]=-1;
    }

    private void ReadRegister(int addressKey,int lengthKey,NetworkLayout.NetworkNode node) {
        ReadMemoryBank((ushort)ParameterMap.mq(11),(byte)ParameterMap.mq(addressKey),(byte)ParameterMap.mq(lengthKey),new Action<CommLayerInterface.CommunicationMessage>(di),node);
    }

    /// <summary>
    /// Convert.ToByte throws OverflowException outside 0 to 255, so writing a slot still at -1
    /// fails before anything is sent.
    /// </summary>
    private void WriteValue(int addressKey,int value,NetworkLayout.NetworkNode node) {
        byte[] data=new byte[ParameterMap.mq(1)];
        data[ParameterMap.mq(0)]=Convert.ToByte(value);
        WriteRegister(addressKey,data,node);
    }

    private void WriteRegister(int addressKey,byte[] data,NetworkLayout.NetworkNode node) {
        WriteMemoryBank((ushort)ParameterMap.mq(11),(byte)ParameterMap.mq(addressKey),data,node);
    }
}
