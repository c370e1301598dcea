/*
 * Converts a minimum dim level between caller units and a stored value by scaling with
 * ConstantPool.ut(0). SetMinDimLevel validates and scales, then queues WriteMinDimLevel, which
 * writes two bytes between unlocking and relocking one bank. The read callback divides one reply
 * byte by the same factor and rounds before passing the result to fe.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using Utility.FeatureSet;
using FeatureGenerics;
using CommLayerInterface;


class MinDimLevelBase : FeatureDeviceBase
{
    public MinDimLevelBase(ICommunicationManager commManager) : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new ushort[] { (ushort)ConstantPool.oe(8) });
    }

    internal override void SetMinDimLevel(int minDimLevel, NetworkNode node)
    {
        if (minDimLevel < ConstantPool.oe(9) || minDimLevel > ConstantPool.oe(6))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ob(15900), StringTable.ob(15976)));
        }

        // Math.Round uses midpoint-to-even by default, so a product of 2.5 stores 2 and 3.5 stores
        // 4.
        int minDimLevelData = (int)Math.Round(minDimLevel * ConstantPool.ut(0));

        FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevel(minDimLevelData, node), MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantPool.oe(3), node);
    }

    protected override void ReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.oe(8), (byte)ConstantPool.oe(10), (byte)ConstantPool.oe(0), OnMinDimLevelRead, node);
    }

    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535;
        // BitConverter then yields two bytes in the machine's byte order.
        byte[] writeData = System.BitConverter.GetBytes(System.Convert.ToUInt16(minDimLevel));

        UnlockMemoryBank((ushort)ConstantPool.oe(8), node);
        WriteMemoryBank((ushort)ConstantPool.oe(8), (byte)ConstantPool.oe(10), writeData, node);
        LockMemoryBank((ushort)ConstantPool.oe(8), node);
    }

    private void OnMinDimLevelRead(CommunicationMessage message)
    {
        int result = message.Data[ConstantPool.oe(2)];
        // Dividing by the factor used in SetMinDimLevel converts the stored byte back to caller
        // units.
        result = (int)Math.Round(result / ConstantPool.ut(0));
        fe(result);
    }

}
