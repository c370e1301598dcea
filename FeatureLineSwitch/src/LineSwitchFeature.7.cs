/*
 * Reads and writes three level-two settings of a line-switch node (an on/off flag, a delay time
 * and a value), each kept as a one-column DataTable in FeatureData under the same key. The public
 * Refresh and Set methods queue worker methods through QueueAction with a read or write status.
 * The workers use memory bank TagTwo at addresses 0x1b, 0x1c and 0x1d. Writes are wrapped in
 * unlock and lock calls. Read callbacks decode the reply bytes and add a row to the matching
 * table.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using Utility.ExtensionMethods;

class LineSwitchFeature : ConfiguredFadeLightDevice
{
	internal LineSwitchFeature(ICommunicationManager commManager) : base(commManager)
	{ 
		// Each table name, column name and FeatureData key is the same feature constant, so the
		// read callbacks can find their table by that key.
		var enabledData = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
		var delayTimeData = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
		var valueData = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
		enabledData.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
		delayTimeData.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
		valueData.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
	
		FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, enabledData);
		FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, delayTimeData);
		FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, valueData);
	}
	
	#region Enabled

	internal void RefreshEnabledState(NetworkNode node)
	{
		// Clearing before queueing the read leaves the table empty until the reply arrives.
		FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
		QueueAction(() => ReadEnabledState(node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Read, node);
	}
	
	internal void SetEnabledState(bool enabled, NetworkNode node)
	{	
		FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
		QueueAction(() => SendEnabledData(enabled, node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Write, node);
	}
	
	#endregion
	
	#region Delay Time
	
	internal void RefreshDelayState(NetworkNode node)
	{
		FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
		QueueAction(() => GetSecondDelayTime(node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Read, node);
	}
	
	/// <summary>
	/// Unlike SetEnabledState, this setter does not clear the table, so earlier rows stay until the
	/// next refresh.
	/// </summary>
	internal void SetDelayTime(int levelTwoDelayTime, NetworkNode node)
	{
		
		QueueAction(() => SetSecondDelayTime(levelTwoDelayTime, node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Write, node);
	}

	#endregion
	
	#region Value
	
	internal void RefreshValueState(NetworkNode node)
	{
		FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
		QueueAction(() => GetSecondValue(node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Read, node);
	}
	
	internal void SetValue(int levelTwo, NetworkNode node)
	{
		
		QueueAction(() => SetSecondValue(levelTwo, node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Write, node);
	}
	
	#endregion
	
	#region Enabled
	
	void ReadEnabledState(NetworkNode node)
	{			
		ReadMemoryBank(DriverDefault.TagTwo, 0x1b, 0x01, message =>
		{  
			// Only a first byte of exactly 0x01 counts as enabled; any other value, such as 0x02,
			// reads as false.
			bool enabled = message.Data[0] == 0x01;
			
			FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(enabled);
		}, node);
	}
	
	void SendEnabledData(bool enabled, NetworkNode node)
	{
		byte[] bytesToSend = 
		{
			(byte) (enabled ? 0x01 : 0x00)
		};
		
		// The bank is unlocked before the write and locked again afterwards.
		UnlockMemoryBank(DriverDefault.TagTwo, node);
		WriteMemoryBank(DriverDefault.TagTwo, 0x1b, bytesToSend, node);
		LockMemoryBank(DriverDefault.TagTwo, node);
	}
	
	#endregion

	#region Delay Time
	
	void SetSecondDelayTime(int secondDelayTime, NetworkNode node)
	{
		UnlockMemoryBank(DriverDefault.TagTwo, node);
		
		// The value goes out big-endian in the first two bytes, and the third byte stays zero. For
		// example, 300 (0x012C) is sent as {0x01, 0x2C, 0x00}. Bits above 16 are dropped.
		var bytesToSend = new byte[3];
		bytesToSend[1] = (byte)(secondDelayTime & 0x0ff);
		bytesToSend[0] = (byte)((secondDelayTime & 0xff00) >> 8);

		WriteMemoryBank(DriverDefault.TagTwo, 0x1c, bytesToSend, node);
		
		LockMemoryBank(DriverDefault.TagTwo, node);
	}
	
	void GetSecondDelayTime(NetworkNode node)
	{
		ReadMemoryBank(DriverDefault.TagTwo, 0x1c, 0x03, message =>
		{          
			// Only a reply for address 0x1c adds a row, and its first two bytes are read
			// big-endian, so {0x01, 0x2C} gives 300.
			if(message.Addr == 0x1c) 
			{ 
				var delayTimeSrc = (message.Data[0] << 8) + message.Data[1];
				FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(delayTimeSrc); 
			}
		}, node);
	}

	#endregion
	
	#region Value SetValue GetValue
	
	void SetSecondValue(int levelTwoValue, NetworkNode node)
	{
		UnlockMemoryBank(DriverDefault.TagTwo, node);
		
		var bytesToSend = new byte[3];
		bytesToSend[1] = (byte)(levelTwoValue & 0x0ff);
		bytesToSend[0] = (byte)((levelTwoValue & 0xff00) >> 8);

		WriteMemoryBank(DriverDefault.TagTwo, 0x1d, bytesToSend, node);
		
		LockMemoryBank(DriverDefault.TagTwo, node);
	}
	
	void GetSecondValue(NetworkNode node)
	{
		ReadMemoryBank(DriverDefault.TagTwo, 0x1d, 0x03, message =>
		{          
			// Decodes the same way as the delay time, but only for replies at address 0x1d.
			if(message.Addr == 0x1d) 
			{ 
				var valueSrc = (message.Data[0] << 8) + message.Data[1];
				FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(valueSrc); 
			}
		}, node);
	}
	
	#endregion
}
