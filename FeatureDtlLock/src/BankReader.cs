/*
 * Reads and writes one memory bank on a network node through the base accessor. Reading registers
 * a callback that copies the response's first data byte into a row of the feature's table. Writing
 * wraps a one-byte write in unlock and lock calls. The same bank lookup value appears in all three
 * members.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

internal class BankReader : BankAccessor
{

    #region Constructors

    internal BankReader(ICommunicationManager manager)
        : base(manager)
    {
    }

    #endregion

    #region Feature Set implementation

    /// <summary>
    /// Must name the same bank that ReadMemoryBanks and WriteBankBuffer use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantLookup.lj(4) };
    }

    protected override void ReadMemoryBanks(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantLookup.lj(4),
            (byte)ConstantLookup.lj(3),
            (byte)ConstantLookup.lj(1),
            DtLockDecodeReceivedRespFrame,
            node);
    }

    protected override void WriteBankBuffer(byte value, NetworkNode node)
    {
        // The buffer is sized with the same lookup value as the decoded row below.
        byte[] writeBuffer = new byte[ConstantLookup.lj(1)];

        // data lock control write byte
        writeBuffer[ConstantLookup.lj(0)] = value;

        // unlock memory bank
        UnlockMemoryBank((ushort)ConstantLookup.lj(4), node);

        // data lock control write
        WriteMemoryBank((ushort)ConstantLookup.lj(4), (byte)ConstantLookup.lj(3), writeBuffer, node);

        // lock memory bank
        LockMemoryBank((ushort)ConstantLookup.lj(4), node);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Used as the read callback. Each response appends a new row, so repeated reads add more rows.
    /// </summary>
    private void DtLockDecodeReceivedRespFrame(CommunicationMessage message)
    {
        Object[] row = new Object[ConstantLookup.lj(1)];
        row[ConstantLookup.lj(0)] = message.Data[ConstantLookup.lj(0)];
        FeatureData[Utility.FeatureSet.DtlLock.Enabled].Rows.Add(row);
    }
    #endregion
}
