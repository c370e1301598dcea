/*
 * Reads and writes one value in a node's retention memory bank. A read passes a callback that adds
 * the reply's first byte as a row to the enabled feature table. A write puts the value at one
 * offset of an otherwise zeroed buffer and sends it between unlock and lock calls.
 */
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

internal class DtlLockBankAccess : MemoryBankDeviceBase
{
    internal DtlLockBankAccess(CommLayer.ICommunicationManager manager) : base(manager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)FeatureConsts.BANK.RETENTION };
    }

    protected override void ReadAllBanksRequired(NetworkNode node)
    {
        base.ReadMemoryBank(
            (ushort)(FeatureConsts.BANK.RETENTION),
            (byte)(FeatureConsts.ADR.DTLLOCK),
            (byte)(FeatureConsts.DATALEN.DTLLOCK),
           ReadDtlLockResult,
            node
        );
    }

    protected override void WriteBankByte(byte value, NetworkNode node)
    {
        // All other bytes stay zero, so the whole range at the address is overwritten.
        byte[] write = new byte[FeatureConsts.DATALEN.DTLLOCK];

        write[FeatureConsts.DATA.DTLLOCK] = value;
        base.UnlockMemoryBank((ushort)FeatureConsts.BANK.RETENTION, node);
        base.WriteMemoryBank((ushort)FeatureConsts.BANK.RETENTION, (byte)FeatureConsts.ADR.DTLLOCK, write, node);
        base.LockMemoryBank((ushort)FeatureConsts.BANK.RETENTION, node);
    }

    private void ReadDtlLockResult(CommunicationMessage message)
    {
        // Each reply adds a new row rather than replacing one, and only its first byte is kept.
        base.FeatureData[Utility.FeatureSet.DtlLock.Enabled].Rows.Add(message.Data[0]);
    }
}
