/*
 * Reads and writes an occupancy and daylight sensor's settings through two memory banks on a
 * network node. ReadSettings starts a fresh OccupancyDaylightData and requests both banks.
 * HandleMessage fills that object from whichever bank each reply names, then reports the combined
 * settings once both banks have arrived. WriteSettings packs timing values into one bank and three
 * on/off flags into the other, and the byte offsets must match those HandleMessage reads.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal partial class OccupancySensorDevice : _Generic_MultiDevice
{
	internal OccupancySensorDevice(ICommunicationManager commManager) : base(commManager)
	{
	}
	
	/// <summary>
	/// Lists the same two bank ids that ReadSettings, WriteSettings and HandleMessage use.
	/// </summary>
	override public List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>{(ushort)ConstantTable.Value(13), (ushort)ConstantTable.Value(14)};
	}
	
	override protected void ReadSettings(NetworkNode node)
	{
		// A new object is created before the reads, so received marks from an earlier read cannot
		// complete this one early.
		_occupancyDaylightData = new OccupancyDaylightData();
	base.ReadMemoryBank((ushort)ConstantTable.Value(13), (byte)ConstantTable.Value(7), (byte)ConstantTable.Value(7), new Action<CommunicationMessage>(OnMessageReceived), node);
	base.ReadMemoryBank((ushort)ConstantTable.Value(14), (byte)ConstantTable.Value(7), (byte)ConstantTable.Value(6), new Action<CommunicationMessage>(OnMessageReceived), node);
	
	}
	
	override protected void WriteSettings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node)
	{
		byte[] data = new byte[ConstantTable.Value(7)];
		// Each int is cast to byte, which keeps only its low 8 bits, so 300 is stored as 44.
		data[ConstantTable.Value(2)] = (byte)holdTime;
		data[ConstantTable.Value(0)] = (byte)prolongTime;
		data[ConstantTable.Value(1)] = (byte)graceFading;
		data[ConstantTable.Value(6)] = (byte)backgroundLightLevel;
		// Each bank is unlocked, written, then locked again, in that order.
		base.UnlockMemoryBank((ushort)ConstantTable.Value(13), node);
		base.WriteMemoryBank((ushort)ConstantTable.Value(13), (byte)ConstantTable.Value(7), data, node);
		base.LockMemoryBank((ushort)ConstantTable.Value(13), node);
		data = new byte[ConstantTable.Value(6)];
		// True is stored as ConstantTable.Value(0) and false as ConstantTable.Value(2).
		data[ConstantTable.Value(2)] = (byte)(ledIndicator? ConstantTable.Value(0) : ConstantTable.Value(2));
		data[ConstantTable.Value(0)] = (byte)(occupancy? ConstantTable.Value(0) : ConstantTable.Value(2));
		data[ConstantTable.Value(1)] = (byte)(daylightBasedControl? ConstantTable.Value(0) : ConstantTable.Value(2));
		base.UnlockMemoryBank((ushort)ConstantTable.Value(14), node);
		base.WriteMemoryBank((ushort)ConstantTable.Value(14), (byte)ConstantTable.Value(7), data, node);
		base.LockMemoryBank((ushort)ConstantTable.Value(14), node);
	}
	
	override protected void HandleMessage(CommunicationMessage message)
	{
		ushort id = message.DC;
		// Replies are told apart by their DC field. A reply with any other DC stores nothing, but
		// it still reaches the completion check below.
		if(id == ConstantTable.Value(13))
		{
			int holdTime = (int)(message.Data[ConstantTable.Value(2)]);
			int prolongTime = (int)(message.Data[ConstantTable.Value(0)]);
			int graceFading = (int)(message.Data[ConstantTable.Value(1)]);
			int backgroundLightLevel = (int)(message.Data[ConstantTable.Value(6)]);
			
			_occupancyDaylightData.SetTimings(holdTime, prolongTime, graceFading, backgroundLightLevel);
		}
		else if(message.DC == ConstantTable.Value(14))
		{
			// Only a byte equal to ConstantTable.Value(0) reads as true, so any other value reads
			// as false.
			bool ledIndicator = message.Data[ConstantTable.Value(2)] == ConstantTable.Value(0);
			bool occupancy = message.Data[ConstantTable.Value(0)] == ConstantTable.Value(0);
			bool daylightBasedControl = message.Data[ConstantTable.Value(1)] == ConstantTable.Value(0);
			
			_occupancyDaylightData.SetFlags(ledIndicator, occupancy, daylightBasedControl);
		}
		
		// The two banks may answer in either order, and the report fires once the second one is
		// in.
		if(_occupancyDaylightData.PrimaryBankReceived && _occupancyDaylightData.SecondaryBankReceived)
		{
			OnSettingsRead(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel, _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy, _occupancyDaylightData.DaylightBasedControl);
		}
	}
	
	/// <summary>
	/// Collects the results of the two bank reads, and each setter marks its own bank as received.
	/// </summary>
	internal class OccupancyDaylightData
	{
		public int HoldTime{ get; private set; }
		public int ProlongTime{ get; private set; }
		public int GraceFading{ get; private set; }
		public int BackgroundLightLevel{ get; private set; }
		public bool LedIndicator{ get; private set; }
		public bool Occupancy{ get; private set; }
		public bool DaylightBasedControl{ get; private set; }
		public bool PrimaryBankReceived{ get; private set; }
		public bool SecondaryBankReceived{ get; private set; }
		
		public void SetTimings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
		{
			HoldTime = holdTime;
			ProlongTime = prolongTime;
			GraceFading = graceFading;
			BackgroundLightLevel = backgroundLightLevel;
			PrimaryBankReceived = true;
		}
		
		public void SetFlags(bool ledIndicator, bool occupancy, bool daylightBasedControl)
		{
			LedIndicator = ledIndicator;
			Occupancy = occupancy;
			DaylightBasedControl = daylightBasedControl;
			SecondaryBankReceived = true;
		}
	}
}
