using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureFenraraIndoor;
using NetworkLayout;
using Utility;

internal partial class NtcSettingsFeature : EnabledFeature
{
    #region Methods

    /// <summary>
    /// Clears the selected NTC setting and queues retrieving the NTC settings that are currently enabled from the indoor FENRARA.
    /// </summary>
    internal void ClearSettingRows(NetworkNode node)
    {
        // The table stays empty until the queued read's callback adds the value read from the
        // device.
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        QueueAction(action: () => ReadSelectedNtcSettings(node),
            set: FeatureSet.FenraraIndoor.SelectedNtcSetting,
            ioType: ReadWriteStatus.ReadActionComplete,
            node: node);
    }

    /// <summary>
    /// Queues writing the NTC setting to the device.
    /// </summary>
    /// <param name="setting"> The new <see cref="NtcSetting"/> to be written to the device. </param>
    internal void ApplySetting(NtcSetting setting, NetworkNode node)
    {
        // This value is rejected before the table is cleared or anything is queued.
        if (setting == NtcSetting.DefaultFenraraModulation)
        {
            throw new ArgumentOutOfRangeException(paramName: Strings.FN_SettingParameterName, message: Strings.FN_SettingMessage);
        }

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        QueueAction(action: () => WriteSelectedNtcSetting(setting, node),
            set: FeatureSet.FenraraIndoor.SelectedNtcSetting,
            ioType: ReadWriteStatus.WriteActionComplete,
            node: node);
    }

    /// <summary>
    /// Retrieves the NTC settings that are currently enabled from the indoor FENRARA.
    /// </summary>
    private void ReadSelectedNtcSettings(NetworkNode node)
    {
        ReadMemoryBank(
            bank: 0x01,
            location: 0x24,
            lengthInBytes: 0x01,
            callback: OnReadSelectedNtcSettingsComplete,
            node: node);
    }

    /// <summary>
    /// Writes NTC setting to the device.
    /// </summary>
    /// <param name="setting"> The new <see cref="NtcSetting"/> to be written to the device. </param>
    private void WriteSelectedNtcSetting(NtcSetting setting, NetworkNode node)
    {
        // One bit per entry of _settingLookUp, set only where it equals the setting, e.g. the
        // entry at index 2 gives the byte 0x04. A setting not in the table writes 0x00.
        // NumberOfNtcSettings must be at least _settingLookUp.Length, and the copy into one byte
        // throws unless it is 8 or fewer.
        BitArray settings = new BitArray(length: Constants.NumberOfNtcSettings);
        int index = 0x00;
        NtcSetting currentSetting;

        for (int i = 0; i < _settingLookUp.Length; i++)
        {
            currentSetting = _settingLookUp[i];

            if (setting == currentSetting)
            {
                settings[index] = true;
            }

            index++;
        }

        byte[] data = new byte[0x01];

        settings.CopyTo(array: data, index: 0x00);

        // The bank is unlocked before the write and relocked after it, so this order must be kept.
        UnlockMemoryBank(bank: 0x01, node: node);

        WriteMemoryBank(
            bank: 0x01,
            location: 0x24,
            data: data,
            node: node);

        LockMemoryBank(bank: 0x01, node: node);
    }

    /// <summary>
    /// Called after receiving the response for reading the selected <see cref="NtcSetting"/>.
    /// </summary>
    /// <param name="message"> The <see cref="CommunicationMessage"/> from the request. </param>
    private void OnReadSelectedNtcSettingsComplete(CommunicationMessage message)
    {
        // BitArray takes bits least significant first, so bit i is bit i%8 of byte i/8; this
        // matches how the write packs them, e.g. 0x04 reads back as the entry at
        // _settingLookUp[2].
        BitArray response = new BitArray(bytes: message.Data);
        List<NtcSetting> ntcSettings = new List<NtcSetting>();

        for (int index = 0x00; index < Constants.NumberOfNtcSettings; index += 0x01)
        {
            if (response[index])
            {
                ntcSettings.Add(_settingLookUp[index]);
            }
        }

        NtcSetting setting;

        // Zero set bits or more than one set bit both fall back to NtcLevel50Degrees, so the table
        // always gets exactly one row per completed read.
        if (ntcSettings.Count <= 0x01)
        {
            setting = ntcSettings.Any() ? ntcSettings.First() : NtcSetting.NtcLevel50Degrees;
        }
        else
        {
            setting = NtcSetting.NtcLevel50Degrees;
        }

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting]
            .Rows.Add(setting);
    }

    #endregion
}
