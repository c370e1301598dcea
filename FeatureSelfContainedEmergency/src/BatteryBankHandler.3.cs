using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Feature;
using Utility;
using NetworkLayout;

internal class BatteryBankHandler : ProtocolCommon
{
	/// <summary>
	/// The constructor
	/// </summary>
	/// <param name="commManager">A comm manager object</param>
	public BatteryBankHandler(ICommunicationManager commManager) : base(commManager)
	{
	}

	/// <summary>
	/// A list of used memory banks by the protocol
	/// </summary>
	/// <returns>A list of used memory banks by the protocol</returns>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort) MemoryBank.DeviceEmergency };
	}

	/// <summary>
	/// Reads the device node
	/// </summary>
	/// <param name="node">A network node object</param>
	protected override void ReadImpl(NetworkNode node)
	{
		//Send message
		ReadMemoryBank((ushort) MemoryBank.DeviceEmergency, (byte) DataStorageMemory.SelfContainedEmergency,
			(byte) StorageLocation.AllFeatures, NotifyCompletionDelegateFunction, node);
	}

	/// <summary>
	/// Writes the device node
	/// </summary>
	/// <param name="values">A byte array containing the values</param>
	/// <param name="node">A network node object</param>
	protected override void WriteBatteryBank(byte[] values, NetworkNode node)
	{
		UnlockMemoryBank((ushort)MemoryBank.DeviceEmergency, node);
		WriteMemoryBank((ushort)MemoryBank.DeviceEmergency, (byte)DataStorageMemory.SelfContainedEmergency, values, node);
		LockMemoryBank((ushort)MemoryBank.DeviceEmergency, node);
	}

	/// <summary>
	/// Writes the battery type byte of the device node
	/// </summary>
	/// <param name="value">The byte value to write</param>
	/// <param name="node">A network node object</param>
	protected override void WriteBankByte(byte value, NetworkNode node)
	{
		UnlockMemoryBank((ushort)MemoryBank.DeviceEmergency, node);
		WriteMemoryBank((ushort)MemoryBank.DeviceEmergency, (byte)DataStorageMemory.EmBatteryType, new byte[] { value }, node);
		LockMemoryBank((ushort)MemoryBank.DeviceEmergency, node);
	}

	/// <summary>
	/// Writes the battery capacity byte of the device node
	/// </summary>
	/// <param name="value">The byte value to write</param>
	/// <param name="node">A network node object</param>
	protected override void WriteBatteryByte(byte value, NetworkNode node)
	{
		UnlockMemoryBank((ushort)MemoryBank.DeviceEmergency, node);
		WriteMemoryBank((ushort)MemoryBank.DeviceEmergency, (byte)DataStorageMemory.EmBatteryCapacity, new byte[] { value }, node);
		LockMemoryBank((ushort)MemoryBank.DeviceEmergency, node);
	}

	/// <summary>
	/// Processes device messages
	/// </summary>
	/// <param name="message">A <see cref="CommunicationMessage"/> object</param>
	protected override void ParseBatteryMessage(CommunicationMessage message)
	{
		byte value1 = message.Data[0];
		byte value2 = message.Data[1];
		byte value3 = message.Data[2];
		byte value4 = message.Data[3];
		byte value5 = message.Data[4];
		byte value6 = message.Data[5];
		byte batteryCapacity = message.Data[6];
		byte batteryType = message.Data[7];

		base.FeatureData[Utility.FeatureSet.SelfContainedEmergency.Values].Rows.Add(new object[] { value1, value2, value3, value4, value5, value6 });
		base.FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(new object[] { batteryCapacity });
		base.FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(new object[] { batteryType });
	}
}
