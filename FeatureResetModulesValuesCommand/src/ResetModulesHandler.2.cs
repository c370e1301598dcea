/*
 * Reads and writes a single memory bank on a network node, and turns each reply message into one
 * row of the feature's values table.
 */
using System;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using System.Collections.Generic;
internal class ResetModulesHandler : MemoryBankCommandBase
{
public ResetModulesHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
{
}
public override List<ushort> UsedMemoryBanks()
{
return new System.Collections.Generic.List<ushort>() { (ushort)bg.kw(12) };
}
protected override void RequestBankRead(NetworkLayout.NetworkNode node)
{
ReadMemoryBank((ushort)bg.kw(12), (byte)bg.kw(10), (byte)bg.kw(2), new Action<CommunicationMessage>(cl), node);
}
protected override void ApplyBankWrite(byte[] values, NetworkLayout.NetworkNode node)
{
// The write happens between an unlock and a lock of the same bank.
UnlockMemoryBank((ushort)bg.kw(12), node);
WriteMemoryBank((ushort)bg.kw(12), (byte)bg.kw(10), values, node);
LockMemoryBank((ushort)bg.kw(12), node);
}
protected override void AppendResetValuesRow(CommunicationMessage message)
{
// Four bytes of the reply are shifted and ORed into one unsigned value.
uint value = (uint)message.Data[bg.kw(3)] << bg.kw(4)
| (uint)message.Data[bg.kw(6)] << bg.kw(7)
| (uint)message.Data[bg.kw(8)] << bg.kw(9)
| message.Data[bg.kw(10)];
var flag = Convert.ToBoolean(message.Data[bg.kw(11)]);
// Only two cells of the row are set, so the others stay null.
object[] row = new object[bg.kw(6)];
row[bg.kw(0)] = value;
row[bg.kw(3)] = flag;
base.FeatureData[Utility.FeatureSet.ResetModulesValuesCommand.Values].Rows.Add(row);
}
}
