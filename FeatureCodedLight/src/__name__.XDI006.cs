/*
 * Two handlers turn a boolean enable flag into commands for a network node, built on a memory-bank
 * command base. Both map the flag to one of two constant bytes and reduce a received message to a
 * bool that is passed to aj. The reader declares no used banks and writes its state as a command
 * entry. The writer declares one bank and writes its state straight into that bank, between an
 * unlock and a lock.
 */
using System.Collections.Generic;

using NetworkLayout;

using CommLayer;

using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using Utility;
internal class MemoryBankReader : MemoryBankCommandBase
{
    public MemoryBankReader(ICommunicationManager commManager) : base(commManager) { }    

    public override List<ushort> UsedMemoryBanks(){
        return new List<ushort>();
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // The bank address, offset and extra byte come from ProtocolConstants, and aj is given as
        // the callback for the read.
        base.ReadMemoryBank((ushort) ProtocolConstants.av(4), (byte) ProtocolConstants.av(5), (byte) ProtocolConstants.av(0), aj, node);
    }

    protected override void ApplyEnableState(bool enabled, NetworkNode node)
    {           
        byte[] data = null;
        // Same mapping as in MemoryBankWriter: true selects av(0) and false selects av(1).
        var state = (byte) (enabled ? ProtocolConstants.av(0) : ProtocolConstants.av(1));
        data = new byte[ProtocolConstants.av(2)];
        data[ProtocolConstants.av(1)] = state;
        // The buffer carries the state byte plus one fixed constant byte, each at a position taken
        // from ProtocolConstants.
        data[ProtocolConstants.av(0)] = (byte) ProtocolConstants.av(2);
        base.WriteCommandEntry((ushort) ProtocolConstants.av(6), (byte) ProtocolConstants.av(0), data, node, ProtocolConstants.av(0) != 0);
    }
            

    protected override void HandleReceivedMessage(CommunicationMessage message)
    {
        // One data byte is masked with av(3), and the flag is true only when the masked value
        // exceeds av(1).
        aj((message.Data[ProtocolConstants.av(1)] & ProtocolConstants.av(3)) > ProtocolConstants.av(1));
    }
}

/// <summary>
/// The constructor is inherited, but all three steps are overridden, so none of the reader's
/// command-entry logic runs here.
/// </summary>
internal class MemoryBankWriter : MemoryBankReader
{
    public MemoryBankWriter(ICommunicationManager commManager) : base(commManager) { }    

    public override List<ushort> UsedMemoryBanks(){
        // The bank listed here is the same av(7) bank that this class reads, unlocks, writes and
        // locks.
        return new List<ushort> { (ushort) ProtocolConstants.av(7) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        base.ReadMemoryBank((ushort) ProtocolConstants.av(7), (byte) ProtocolConstants.av(8), (byte) ProtocolConstants.av(0), aj, node);
    }

    protected override void ApplyEnableState(bool enabled, NetworkNode node)
    {
        var state = (byte) (enabled ? ProtocolConstants.av(0) : ProtocolConstants.av(1));
        // The write sits between UnlockMemoryBank and LockMemoryBank on the same bank, so the
        // order of these three calls matters.
        base.UnlockMemoryBank((ushort) ProtocolConstants.av(7), node);
        var addr = ProtocolConstants.av(7); 
        var pos  = ProtocolConstants.av(8); 
        var dat  = new byte[ProtocolConstants.av(0)]; 
        dat[ProtocolConstants.av(1)] = state;
        base.WriteMemoryBank((ushort) addr, (byte) pos, dat, node); 
        base.LockMemoryBank((ushort) ProtocolConstants.av(7), node);
    }

    protected override void HandleReceivedMessage(CommunicationMessage message)
    {
        // Unlike the reader, this uses an exact equality test on the byte, not a masked
        // comparison.
        var result = message.Data[ProtocolConstants.av(1)] == ProtocolConstants.av(0);
        aj(result);
    }
}
