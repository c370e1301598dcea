/*
 * Reads a single byte from memory bank 4 of a network node into the DtlLock Enabled feature table,
 * and writes a given byte back into that same bank.
 */
#region Using Directives

using System.Collections.Generic;

using Utility;

using NetworkLayout;

using CommLayer;
using CommLayerInterface;

#endregion


internal class DtlLockBankReader : FeatureGenerics.Feature {

    internal DtlLockBankReader (ICommunicationManager manager) : base (manager) {
    }


    public override List<ushort> UsedMemoryBanks () {
        return new List<ushort> {(ushort) 4};
    }


    protected override void AddCommands (NetworkNode node) {
        // The reply is handled asynchronously by HandleDtlLockEnabledRead, not returned here.
        ReadMemoryBank ((ushort) 4, (byte) 3, (byte) 1, HandleDtlLockEnabledRead, node);
    }

    protected override void HandleBankValue (byte value, NetworkNode node) {
        byte[] data = new byte[1];

        data[0] = value;
        // The write is bracketed by an unlock and a relock of bank 4.
        UnlockMemoryBank ((ushort) 4, node);
        WriteMemoryBank ((ushort) 4, (byte) 3, data, node);
        LockMemoryBank ((ushort) 4, node);
    }

    private void HandleDtlLockEnabledRead (CommunicationMessage message) {
        // Only the first byte of the reply is kept, as a single-column row.
        FeatureData[Utility.FeatureSet.DtlLock.Enabled].Rows.Add (new object[] {message.Data[0]});
    }

}
