/*
 * Reads and writes one memory bank of a node for the aux supply voltage feature, using methods
 * inherited from DeviceCommunication. CreateTable reads the bank with OnResponse as the callback,
 * writes are wrapped in unlock and lock calls, and each stored sample adds a row to the
 * AuxSupplyVoltage feature table.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System.Data;
using System;
using System.Collections.Generic;
using Utility;

class AuxSupplyVoltageBankAccess : DeviceCommunication
{
    public AuxSupplyVoltageBankAccess(ICommunicationManager commManager)
        : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        List<UInt16> memoryBankList = new List<ushort>();
        memoryBankList.Add((UInt16)ConstantPool.Get(4));

        return memoryBankList;
    }

    protected override void CreateTable(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.Get(4), (byte)ConstantPool.Get(3), (byte)ConstantPool.Get(1), new Action<CommunicationMessage>(OnResponse), node);
    }
    protected override void WriteAuxSupplyVoltage(byte[] values, NetworkNode node)
    {
        // The bank is unlocked before the write and locked again after it, using the same bank
        // number that UsedMemoryBanks reports.
        UnlockMemoryBank((UInt16)ConstantPool.Get(4), node);
        WriteMemoryBank((ushort)ConstantPool.Get(4), (byte)ConstantPool.Get(3), values, node);
        LockMemoryBank((ushort)ConstantPool.Get(4), node);
    }
    protected override void StoreVoltageSample(CommunicationMessage message)
    {
        DataRowCollection rows = FeatureData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows;
        // The row is sized by the same constant that CreateTable passes as the third argument to
        // ReadMemoryBank.
        object[] rowValues = new object[ConstantPool.Get(1)];
        // Copies one byte of the response into one slot of the row, and every other slot stays
        // null.
        rowValues[ConstantPool.Get(0)] = message.Data[ConstantPool.Get(0)];
        rows.Add(rowValues);
    }
}
