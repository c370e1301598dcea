/// <summary>
/// Reads and writes one memory bank of a network node for the self-contained emergency feature,
/// always using the bank number that UsedMemoryBanks reports. Reading requests a block of that bank
/// and passes be as the reply handler. StoreMessageValues splits a reply's data bytes into three
/// table rows: one row of six status values, and one single-value row each for battery capacity and
/// battery type. Every write unlocks the bank, writes to it, then locks it again.
/// </summary>
internal class SelfContainedEmergencyBankDevice:MemoryBankDevice {
public SelfContainedEmergencyBankDevice(CommLayer.ICommunicationManager commManager):base(commManager)
{
}
public override System.Collections.Generic.List<System.UInt16> UsedMemoryBanks()
{
return new System.Collections.Generic.List<System.UInt16>(){(System.UInt16)ConstantLookup.cv(7)};
}
protected override void updateBankValues(NetworkLayout.NetworkNode node)
{
ReadMemoryBank((System.UInt16)ConstantLookup.cv(7),(System.Byte)ConstantLookup.cv(5),(System.Byte)ConstantLookup.cv(8),new System.Action<CommLayerInterface.CommunicationMessage>(be),node);
}
protected override void WriteValuesToBank(System.Byte[] values,NetworkLayout.NetworkNode node)
{
// The bank is unlocked before the write and locked again after it, the same sequence the
// single-byte writers below use.
UnlockMemoryBank((System.UInt16)ConstantLookup.cv(7),node);
WriteMemoryBank((System.UInt16)ConstantLookup.cv(7),(System.Byte)ConstantLookup.cv(5),values,node);
LockMemoryBank((System.UInt16)ConstantLookup.cv(7),node);
}
protected override void WriteValueToBank(System.Byte value,NetworkLayout.NetworkNode node)
{
UnlockMemoryBank((System.UInt16)ConstantLookup.cv(7),node);
// The buffer size and slot index come from lookup constants, and only that slot gets the new
// value; every other byte keeps its default of zero.
System.Byte[] data=new System.Byte[ConstantLookup.cv(2)];
data[ConstantLookup.cv(1)]=value;
WriteMemoryBank((System.UInt16)ConstantLookup.cv(7),(System.Byte)ConstantLookup.cv(9),data,node);
LockMemoryBank((System.UInt16)ConstantLookup.cv(7),node);
}
protected override void WriteBatteryCapacity(System.Byte value,NetworkLayout.NetworkNode node)
{
UnlockMemoryBank((System.UInt16)ConstantLookup.cv(7),node);
System.Byte[] data=new System.Byte[ConstantLookup.cv(2)];
data[ConstantLookup.cv(1)]=value;
// This is the same unlock, write and lock sequence as WriteValueToBank, but the write starts at
// the battery capacity address.
WriteMemoryBank((System.UInt16)ConstantLookup.cv(7),(System.Byte)ConstantLookup.cv(START_BATTERY_CAPACITY_ADDR),data,node);
LockMemoryBank((System.UInt16)ConstantLookup.cv(7),node);
}
protected override void StoreMessageValues(CommLayerInterface.CommunicationMessage message)
{
// Each byte comes from a fixed position in the reply data, so a reply shorter than the largest
// index used throws IndexOutOfRangeException.
System.Byte emstatusval=message.Data[ConstantLookup.cv(1)];
System.Byte featureval=message.Data[ConstantLookup.cv(2)];
System.Byte intensityval=message.Data[ConstantLookup.cv(3)];
System.Byte chargeval=message.Data[ConstantLookup.cv(4)];
System.Byte additionalval=message.Data[ConstantLookup.cv(5)];
System.Byte emtstval=message.Data[ConstantLookup.cv(6)];
System.Byte batterycapacityval=message.Data[ConstantLookup.cv(0)];
System.Byte batteryval=message.Data[ConstantLookup.cv(START_BATTERY_TYPE_ADDR)];
object[] valuesRow=new object[ConstantLookup.cv(0)];
valuesRow[ConstantLookup.cv(1)]=emstatusval;
valuesRow[ConstantLookup.cv(2)]=featureval;
valuesRow[ConstantLookup.cv(3)]=intensityval;
valuesRow[ConstantLookup.cv(4)]=chargeval;
valuesRow[ConstantLookup.cv(5)]=additionalval;
valuesRow[ConstantLookup.cv(6)]=emtstval;
// Each call appends new rows rather than replacing existing ones, so repeated reads add more rows
// to all three tables.
FeatureData[Utility.FeatureSet.SelfContainedEmergency.Values].Rows.Add(valuesRow);
object[] capacityRow=new object[ConstantLookup.cv(2)];
capacityRow[ConstantLookup.cv(1)]=batterycapacityval;
FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(capacityRow);
object[] batteryRow=new object[ConstantLookup.cv(2)];
batteryRow[ConstantLookup.cv(1)]=batteryval;
FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(batteryRow);
}
}
