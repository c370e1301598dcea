/*
 * Reads and writes the indoor unit's NTC setting as one byte in a memory bank, where each bit
 * position stands for the entry at the same position in _settingLookUp. Both directions clear the
 * SelectedNtcSetting rows and queue the work. A read's reply goes to the message overload of
 * GetNtcData, which decodes the bits into one row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using FeatureFenraraIndoor;

internal class SettingsMemoryAccess : EnabledFeature
{
	#region Constants

	private static readonly ushort MEMORY_BANK = (ushort)ConstantTable.ta(26);
	private static readonly byte MEMORY_VALUE = (byte)ConstantTable.ta(31);
	private static readonly int SETT_SIZE_BIT = ConstantTable.ta(27);
	private const int SETT_SIZE_BYTE = 1;
	private const int MEMORY_ADDRESS = 0;
	private const int NTC_BIT_OFFSET = 0;
	private const int BITWISE_INCREMENT = 1;

	#endregion Constants

	#region Type: INTERNAL

	#region Internal Methods

	internal void OnReadSettingsComplete(NetworkNode node)
	{
		FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

		// The table stays empty until the read's reply is decoded and added by the callback given
		// to ReadMemoryBank.
		QueueAction(() => GetNtcData(node), FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.Read, node);
	}

	internal void OnWriteSettingComplete(NtcSetting setting, NetworkNode node)
	{
		if (setting == NtcSetting.None)
		{
			throw new ArgumentOutOfRangeException("setting", Strings.SettingExceptionValue);
		}

		//clear last data values and set status to pending to ensure up to date values upon async return.
		FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

		QueueAction(() => SetNtcData(setting, node), FeatureSet.FenraraIndoor.SelectedNtcSetting,
			ReadWriteStatus.Write, node);
	}

	#endregion Internal Methods

	#region Private Methods

	private void GetNtcData(NetworkNode node)
	{
		// The CommunicationMessage overload of GetNtcData is passed as the callback that receives
		// the byte read.
		ReadMemoryBank(MEMORY_BANK, MEMORY_VALUE, SETT_SIZE_BYTE, GetNtcData, node);
	}

	private void SetNtcData(NtcSetting setting, NetworkNode node)
	{
		var settingsToSet = new BitArray(SETT_SIZE_BIT);
		var index = NTC_BIT_OFFSET;

		// The bit index follows the enumeration order of _settingLookUp, so a match on the third
		// entry sets bit 2. CopyTo puts bit 0 in the low bit of the byte, giving 0x04.
		foreach (var databaseSetting in _settingLookUp)
		{
			//use == to get current value and set bit based...
			if (setting == databaseSetting)
			{
				settingsToSet[index] = true;  //SETTING_ON
			}

			index = index + BITWISE_INCREMENT;
		}

		var msgBytes = new byte[SETT_SIZE_BYTE];
		settingsToSet.CopyTo(msgBytes, MEMORY_ADDRESS);

		//if it has already been unlocked as it is part of the same block, this will fail, i.e.
		//if in local provisioning mode.
		UnlockMemoryBank(MEMORY_BANK, node);
		WriteMemoryBank(MEMORY_BANK, MEMORY_VALUE, msgBytes, node);
		LockMemoryBank(MEMORY_BANK, node);

	}

	private void GetNtcData(CommunicationMessage message)
	{
		List<NtcSetting> selectedSettings = new List<NtcSetting>();

		var data = new BitArray(message.Data);
		for (var index = 0; index < SETT_SIZE_BIT; index += BITWISE_INCREMENT)
		{
			if (data[index] == true)
			{
				selectedSettings.Add(_settingLookUp[index]);
			}
		}

		// Only exactly one set bit yields a setting. No set bits or several set bits yield
		// Unknown; for example, 0x05 sets bits 0 and 2 and decodes to Unknown.
		var setting = (selectedSettings.Count <= 1 && selectedSettings.Any())
			? selectedSettings.First()
			: NtcSetting.Unknown;

		FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(new object[] { setting });
	}

	#endregion Private Methods

	#endregion Type: INTERNAL
}
