/*
 * Reads and writes five single-byte settings and a checksum byte in one memory bank of a network
 * node. Each read reply goes to a handler that raises the matching base-class event. Every read
 * reply and every write also stores its byte in a shared dictionary, so WriteCrcChecksum computes
 * its checksum over the latest known value of each setting. Settings not yet read or written count
 * as zero in that checksum. To match the device, read or write all five settings before writing
 * the checksum.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

internal class RadioConfigurationDevice : MemoryBankDeviceBase
{
	public RadioConfigurationDevice(ICommunicationManager commManager) : base(commManager)
	{
		// Holds the five setting addresses and their cached bytes. After construction the indexer
		// only replaces existing values and adds or removes no keys, so the checksum always covers
		// the same five settings.
		_writeValuesForCrcCalculation = new Dictionary<byte, byte>
		{
			{ MemoryBankAddresses.ATTENUATED_RSSI, 0x00 },
			{ MemoryBankAddresses.EVENT_TYPE, 0x00 },
			{ MemoryBankAddresses.ZIGBEE_CHANNEL, 0x00 },
			{ MemoryBankAddresses.TX_POWER, 0x00 },
			{ MemoryBankAddresses.LIGHT_LEVEL, 0x00 },
		};
	}

	/// <summary>
	/// Only the FCC bank is reported, and every read and write in this class targets it.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>
		{
			MemoryBankAddresses.USED_MEMORY_BANK_FCC
		};
	}

	/// <summary>
	/// Requests one byte and names the handler for the reply. The handler, not this method, caches
	/// the value and raises the event; the other Read methods follow the same pattern.
	/// </summary>
	protected override void ReadFccEnabled(NetworkNode node)
	{
		ReadMemoryBank(MemoryBankAddresses.USED_MEMORY_BANK_FCC,
			MemoryBankAddresses.ATTENUATED_RSSI,
			1,
			HandleFccEnabledMessage,
			node);
	}

	protected override void HandleFccEnabledMessage(CommunicationMessage message)
	{
		// Only 0x01 counts as enabled. A reply of 0x02 reports false, but the raw 0x02 is still
		// cached for the checksum.
		var fccEnabled = message.Data[0] == 0x01;
		_writeValuesForCrcCalculation[MemoryBankAddresses.ATTENUATED_RSSI] = message.Data[0];
		OnFccEnabledResponseReceived(fccEnabled);
	}

	protected override void WriteFccEnabled(bool enabledFcc, NetworkNode node)
	{
		var enabledValue = (byte)(enabledFcc ? 0x01 : 0x00);
		// The cache is updated before the write is sent, so a later checksum uses the requested
		// value whatever the write's outcome.
		_writeValuesForCrcCalculation[MemoryBankAddresses.ATTENUATED_RSSI] = enabledValue;
		WriteMemoryBank(node,
			MemoryBankAddresses.ATTENUATED_RSSI,
			enabledValue);
	}

	protected override void ReadFccTestId(NetworkNode node)
	{
		ReadMemoryBank(MemoryBankAddresses.USED_MEMORY_BANK_FCC,
			MemoryBankAddresses.EVENT_TYPE,
			1,
			HandleFccTestIdMessage,
			node);
	}

	protected override void HandleFccTestIdMessage(CommunicationMessage message)
	{
		_writeValuesForCrcCalculation[MemoryBankAddresses.EVENT_TYPE] = message.Data[0];
		OnFccTestResponseReceived(message.Data[0]);
	}

	protected override void WriteFccTestId(byte fccTestId, NetworkNode node)
	{
		_writeValuesForCrcCalculation[MemoryBankAddresses.EVENT_TYPE] = fccTestId;
		WriteMemoryBank(node,
			MemoryBankAddresses.EVENT_TYPE,
			fccTestId);
	}

	protected override void ReadZigbeeChannel(NetworkNode node)
	{
		ReadMemoryBank(MemoryBankAddresses.USED_MEMORY_BANK_FCC,
			MemoryBankAddresses.ZIGBEE_CHANNEL,
			1,
			HandleZigbeeChannelMessage,
			node);
	}

	protected override void HandleZigbeeChannelMessage(CommunicationMessage message)
	{
		_writeValuesForCrcCalculation[MemoryBankAddresses.ZIGBEE_CHANNEL] = message.Data[0];
		OnZigbeeChannelsTestResponseReceived(message.Data[0]);
	}

	protected override void WriteZigbeeChannel(byte zigbeeChannel, NetworkNode node)
	{
		_writeValuesForCrcCalculation[MemoryBankAddresses.ZIGBEE_CHANNEL] = zigbeeChannel;
		WriteMemoryBank(node,
			MemoryBankAddresses.ZIGBEE_CHANNEL,
			zigbeeChannel);
	}

	protected override void ReadTxPower(NetworkNode node)
	{
		ReadMemoryBank(MemoryBankAddresses.USED_MEMORY_BANK_FCC,
			MemoryBankAddresses.TX_POWER,
			1,
			HandleTxPowerMessage,
			node);
	}

	protected override void HandleTxPowerMessage(CommunicationMessage message)
	{
		_writeValuesForCrcCalculation[MemoryBankAddresses.TX_POWER] = message.Data[0];
		OnTxPowerTestResponseReceived(message.Data[0]);
	}

	protected override void WriteTxPower(byte txPower, NetworkNode node)
	{
		_writeValuesForCrcCalculation[MemoryBankAddresses.TX_POWER] = txPower;
		WriteMemoryBank(node,
			MemoryBankAddresses.TX_POWER,
			txPower);
	}

	protected override void ReadLightLevel(NetworkNode node)
	{
		ReadMemoryBank(MemoryBankAddresses.USED_MEMORY_BANK_FCC,
			MemoryBankAddresses.LIGHT_LEVEL,
			1,
			HandleLightLevelMessage,
			node);
	}

	protected override void HandleLightLevelMessage(CommunicationMessage message)
	{
		_writeValuesForCrcCalculation[MemoryBankAddresses.LIGHT_LEVEL] = message.Data[0];
		OnLightLevelTestResponseReceived(message.Data[0]);
	}

	protected override void WriteLightLevel(byte lightLevel, NetworkNode node)
	{
		_writeValuesForCrcCalculation[MemoryBankAddresses.LIGHT_LEVEL] = lightLevel;
		WriteMemoryBank(node,
			MemoryBankAddresses.LIGHT_LEVEL,
			lightLevel);
	}

	protected override void ReadChecksum(NetworkNode node)
	{
		ReadMemoryBank(MemoryBankAddresses.USED_MEMORY_BANK_FCC,
			MemoryBankAddresses.CHECKSUM_FCC,
			1,
			HandleChecksumMessage,
			node);
	}

	/// <summary>
	/// The checksum byte is passed on unchanged and is not cached, because it is not one of the
	/// checksum inputs.
	/// </summary>
	protected override void HandleChecksumMessage(CommunicationMessage message)
	{
		OnIsFccPassedResponseReceived(message.Data[0]);
	}

	protected override void WriteCrcChecksum(NetworkNode node)
	{
		// Passes the five cached bytes, in dictionary enumeration order, to the checksum
		// calculation. For example, before any read or write all five are 0x00.
		var crcCalculation = Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray());
		WriteMemoryBank(node,
			MemoryBankAddresses.CHECKSUM_FCC,
			crcCalculation);
	}

	/// <summary>
	/// Wraps the base class's array overload for a single byte. It unlocks the bank before writing
	/// and locks it again afterwards, so the bank is left locked between calls.
	/// </summary>
	private void WriteMemoryBank(NetworkNode node, byte addressToWriteTo, byte valueToWrite)
	{
		UnlockMemoryBank(MemoryBankAddresses.USED_MEMORY_BANK_FCC, node);
		WriteMemoryBank(MemoryBankAddresses.USED_MEMORY_BANK_FCC, addressToWriteTo, new[] { valueToWrite }, node);
		LockMemoryBank(MemoryBankAddresses.USED_MEMORY_BANK_FCC, node);
	}
}
