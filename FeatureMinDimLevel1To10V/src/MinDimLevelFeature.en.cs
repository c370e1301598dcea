/*
 * Writes and reads a scaled minimum dim level stored in one memory bank. ApplyMinDimLevelSetting
 * checks the range, multiplies the value by the ut(0) factor with rounding, and queues
 * WriteMinDimLevelBank. WriteMinDimLevelBank sends the result as a two-byte unsigned integer
 * between an unlock and a lock. The read path fetches the bank, divides one byte of the reply by
 * the same factor, and passes the rounded result to fe.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using Utility;

internal class MinDimLevelFeature : FeatureBase
{
    public MinDimLevelFeature(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks() { return new List<ushort> { (ushort)ConstantProvider.oe(8) }; }

    internal override void ApplyMinDimLevelSetting(int minDimLevel, NetworkNode node)
    {
        if (minDimLevel < ConstantProvider.oe(9) || minDimLevel > ConstantProvider.oe(6))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ob(8679), StringTable.ob(8691)));

        // Math.Round rounds half to even, so a product of 24.5 becomes 24 and 25.5 becomes 26.
        int minDimLevelData = (int)Math.Round(minDimLevel * ConstantProvider.ut(0));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        QueueAction(() => WriteMinDimLevelBank(minDimLevelData, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantProvider.oe(3), node);
    }

    protected override void ScriptReadSequenceParameterFunction(NetworkNode node) { ReadMemoryBank((ushort)ConstantProvider.oe(8), (byte)ConstantProvider.oe(10), (byte)ConstantProvider.oe(0), ApplicationProfileData00MinimumDimLevel_OnReadResponseReceived, node); }

    protected override void WriteMinDimLevelBank(int minDimLevel, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for negative values or values above 65535, and
        // BitConverter orders the two bytes by machine endianness.
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));

        UnlockMemoryBank((ushort)ConstantProvider.oe(8), node);
        WriteMemoryBank((ushort)ConstantProvider.oe(8), (byte)ConstantProvider.oe(10), data, node);
        LockMemoryBank((ushort)ConstantProvider.oe(8), node);
    }

    private void ApplicationProfileData00MinimumDimLevel_OnReadResponseReceived(CommunicationMessage message)
    {
        // A single byte of the reply is taken here, then scaled back by dividing by the same
        // factor used on the write.
        int minDimLevelData = message.Data[ConstantProvider.oe(2)];

        minDimLevelData = (int)Math.Round(minDimLevelData / ConstantProvider.ut(0));
        fe(minDimLevelData);
    }
}
