/*
 * Overrides the inherited flag-and-value write. Instead of a command-entry write, the two-byte
 * payload goes straight into a memory bank, with an unlock before the write and a lock after it.
 */
using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class MemoryBankController : MemoryFlagReader {
    public MemoryBankController(CommLayer.ICommunicationManager commManager) : base(commManager) 
    {
    }

    protected override void WriteEnableAndValue(bool enabled, int value, NetworkLayout.NetworkNode node) {
        // The payload is sized by lh(2) and filled at indices lh(1) and lh(0). In the default
        // unchecked context, a value above 255 keeps only its low byte.
        byte[] dataToWrite = new byte[ProtocolConstants.lh(2)];
        dataToWrite[ProtocolConstants.lh(1)] = System.Convert.ToByte(enabled);
        dataToWrite[ProtocolConstants.lh(0)] = ((byte)(value));

        base.UnlockMemoryBank((ushort)ProtocolConstants.lh(5), node);
        base.WriteMemoryBank((ushort)ProtocolConstants.lh(5), (byte)ProtocolConstants.lh(4), dataToWrite, node);
        base.LockMemoryBank((ushort)ProtocolConstants.lh(5), node);
    }
}
