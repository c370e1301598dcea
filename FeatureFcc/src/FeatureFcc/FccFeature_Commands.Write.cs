/*
 * Reads and writes single-byte FCC test variables in one device memory bank and keeps a local copy
 * of each value so that a checksum over them can be written back. Each Retrieve method starts a
 * read whose callback caches the first data byte and passes it to the matching handler. Each Set
 * or Enable method updates the cache first and then writes the byte. CalculateCrc16 builds the
 * checksum from this cache only, so it reflects just what this instance has read or set.
 */
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeatureFcc
{
	internal class FccTestConfigurator : DeviceMemoryBankBase
	{
		public FccTestConfigurator(CommLayer.ICommunicationManager commManager)
			: base(commManager)
		{
			// Each of the five checksum inputs starts at 0 and stays 0 until it is read from or
			// written to the device, so a checksum computed before then covers zeros for those
			// offsets.
			_writeValuesForCrcCalculation = new Dictionary<byte, byte>(2)
			{
				{ MemoryMapConstants.FccVarsOffset_IsTestRunning, 0 },
				{ MemoryMapConstants.FccVarsOffset_TestId, 0 },
				{ MemoryMapConstants.FccVarsOffset_ChannelNumber, 0 },
				{ MemoryMapConstants.FccVarsOffset_TxPower, 0 },
				{ MemoryMapConstants.FccVarsOffset_LightLevel, 0 }
			};
		}

		/// <summary>
		/// Only the FCC bank is reported, matching the single bank that every read and write here
		/// targets.
		/// </summary>
		public override List<ushort> UsedMemoryBanks()
		{
			return new List<ushort>() { FccConstants.MemoryBankAddressId };
		}


		protected override void RetrieveFccEnabledLowPower(NetworkNode node)
		{
			// The result comes back through OnFccEnabledLowPowerRetrieved rather than as a return
			// value.
			this.ReadMemoryBank(FccConstants.MemoryBankAddressId, MemoryMapConstants.FccVarsOffset_IsTestRunning, FccConstants.BreakEven, OnFccEnabledLowPowerRetrieved, node);
		}

		protected override void OnFccEnabledLowPowerRetrieved(CommunicationMessage message)
		{
			// The flag is true only when the first data byte equals UsedInCallbackToMethodMarker,
			// and false for any other byte, but the raw byte is cached either way.
			bool isFccOperating = message.Data[FccConstants.IndexToFirstByte] == FccConstants.UsedInCallbackToMethodMarker;
			_writeValuesForCrcCalculation[MemoryMapConstants.FccVarsOffset_IsTestRunning] = message.Data[FccConstants.IndexToFirstByte];
			IsFccOperatingHandler(isFccOperating);
		}

		protected override void EnableFccLowPower(bool enabledFcc, NetworkNode node)
		{
			byte value = (enabledFcc ? FccConstants.IsApcEnabled : FccConstants.IsApcDisabled);
			// The cache is updated before the write is sent, so it holds the requested value even
			// if the write never reaches the device.
			_writeValuesForCrcCalculation[MemoryMapConstants.FccVarsOffset_IsTestRunning] = value;
			Write(node, MemoryMapConstants.FccVarsOffset_IsTestRunning, value);
		}

		protected override void RetrieveFccTestId(NetworkNode node)
		{
			this.ReadMemoryBank(FccConstants.MemoryBankAddressId, MemoryMapConstants.FccVarsOffset_TestId, FccConstants.BreakEven, OnFccTestIdRetrieved, node);
		}

		protected override void OnFccTestIdRetrieved(CommunicationMessage message)
		{
			_writeValuesForCrcCalculation[MemoryMapConstants.FccVarsOffset_TestId] = message.Data[FccConstants.IndexToFirstByte];
			SetFccTestIdHandler(message.Data[FccConstants.IndexToFirstByte]);
		}

		protected override void SetFccTestId(byte fccTestId, NetworkNode node)
		{
			_writeValuesForCrcCalculation[MemoryMapConstants.FccVarsOffset_TestId] = fccTestId;
			Write(node, MemoryMapConstants.FccVarsOffset_TestId, fccTestId);
		}

		protected override void RetrieveZigbeeChannel(NetworkNode node)
		{
			this.ReadMemoryBank(FccConstants.MemoryBankAddressId, MemoryMapConstants.FccVarsOffset_ChannelNumber, FccConstants.BreakEven, OnZigbeeChannelRetrieved, node);
		}

		protected override void OnZigbeeChannelRetrieved(CommunicationMessage message)
		{
			// As with the other callbacks, only the byte at IndexToFirstByte is used.
			_writeValuesForCrcCalculation[MemoryMapConstants.FccVarsOffset_ChannelNumber] = message.Data[FccConstants.IndexToFirstByte];
			SetZigbeeChannelHandler(message.Data[FccConstants.IndexToFirstByte]);
		}

		protected override void SetZigbeeChannel(byte zigbeeChannel, NetworkNode node)
		{
			_writeValuesForCrcCalculation[MemoryMapConstants.FccVarsOffset_ChannelNumber] = zigbeeChannel;
			Write(node, MemoryMapConstants.FccVarsOffset_ChannelNumber, zigbeeChannel);
		}

		protected override void RetrieveTxPower(NetworkNode node)
		{
			this.ReadMemoryBank(FccConstants.MemoryBankAddressId, MemoryMapConstants.FccVarsOffset_TxPower, FccConstants.BreakEven, OnTxPowerRetrieved, node);
		}

		protected override void OnTxPowerRetrieved(CommunicationMessage message)
		{
			_writeValuesForCrcCalculation[MemoryMapConstants.FccVarsOffset_TxPower] = message.Data[FccConstants.IndexToFirstByte];
			SetTxPowerHandler(message.Data[FccConstants.IndexToFirstByte]);
		}

		protected override void SetTxPower(byte txPower, NetworkNode node)
		{
			_writeValuesForCrcCalculation[MemoryMapConstants.FccVarsOffset_TxPower] = txPower;
			Write(node, MemoryMapConstants.FccVarsOffset_TxPower, txPower);
		}

		protected override void RetrieveLightLevel(NetworkNode node)
		{
			this.ReadMemoryBank(FccConstants.MemoryBankAddressId, MemoryMapConstants.FccVarsOffset_LightLevel, FccConstants.BreakEven, OnLightLevelRetrieved, node);
		}

		protected override void OnLightLevelRetrieved(CommunicationMessage message)
		{
			_writeValuesForCrcCalculation[MemoryMapConstants.FccVarsOffset_LightLevel] = message.Data[FccConstants.IndexToFirstByte];
			SetLightLevelHandler(message.Data[FccConstants.IndexToFirstByte]);
		}

		protected override void SetLightLevel(byte lightLevel, NetworkNode node)
		{
			_writeValuesForCrcCalculation[MemoryMapConstants.FccVarsOffset_LightLevel] = lightLevel;
			Write(node, MemoryMapConstants.FccVarsOffset_LightLevel, lightLevel);
		}


		protected override void RetrieveCalculateCrc16(NetworkNode node)
		{
			// The Crc offset is read but never cached, because it is the checksum's output rather
			// than one of its inputs.
			this.ReadMemoryBank(FccConstants.MemoryBankAddressId, MemoryMapConstants.FccVarsOffset_Crc, FccConstants.BreakEven, OnCalculateCrc16Retrieved, node);
		}

		protected override void OnCalculateCrc16Retrieved(CommunicationMessage message)
		{
			// Only one byte is reported, matching the single byte that CalculateCrc16 writes.
			SetCrcHandler(message.Data[FccConstants.IndexToFirstByte]);
		}

		protected override void CalculateCrc16(NetworkNode node)
		{
			// Call this after the five values have been read or set. Otherwise stale or zero cache
			// entries go into the checksum, and it will not match the bank's contents.
			byte checkSum = Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray());
			Write(node, MemoryMapConstants.FccVarsOffset_Crc, checkSum);
		}

		/// <summary>
		/// Each single-byte change runs its own unlock, write and lock on the bank. Setting several
		/// values repeats the whole sequence per value and leaves the bank locked after each one.
		/// </summary>
		private void Write(NetworkNode node, byte addressToWriteTo, byte valueToWrite)
		{
			this.UnlockMemoryBank(FccConstants.MemoryBankAddressId, node);
			this.WriteMemoryBank(FccConstants.MemoryBankAddressId, addressToWriteTo, new byte[] { valueToWrite }, node);
			this.LockMemoryBank(FccConstants.MemoryBankAddressId, node);
		}
	}
}
