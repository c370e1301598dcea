/*
 * Reads and writes the selected NTC setting of a network node, which is stored as a bitmask in a
 * memory bank. Each request clears the feature's stored rows and queues a read or write action. A
 * read's callback decodes the mask back into one setting and adds it as the only row. A write sets
 * the setting's bit, then unlocks, writes and relocks the bank.
 */
using System;
using NetworkLayout;
using System.Collections;
using CommLayer;
using System.Linq;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureFenraraIndoor;
using Utility;

internal partial class NtcSettingSync : EnabledFeature
{
    private static readonly ushort MEMBANK_ID = (ushort)ValueLookup.tb(31);
    private static readonly byte NTC_SETTINGS_ADDRESS = (byte)ValueLookup.tb(37);
    private static readonly byte NTC_SETTINGS_MEMBANK_SIZE = (byte)ValueLookup.tb(0);
    private static readonly int NTC_SETTING_COUNT = ValueLookup.tb(32);

    internal void RequestNtcSettings(NetworkNode node)
    {
        // Ensure all settings are unset by clearing stored rows.
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        // The row stays empty until OnNtcSettingsRead adds the decoded setting.
        QueueAction(() => ReadNtcSettings(node), FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.Read, node);
    }

    internal void ApplyNtcSetting(NtcSetting setting, NetworkNode node)
    {
        // Unknown only stands for a mask with zero or several bits set, so it is never written.
        if(setting == NtcSetting.Unknown)
            throw new ArgumentOutOfRangeException("setting", Strings.XWrongSettingModeVal);

        // Ensure all settings are unset by clearing stored rows.
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        QueueAction(() => WriteNtcSettings(setting, node), FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.Write, node);
    }

    private void ReadNtcSettings(NetworkNode node)
    {
        ReadMemoryBank(MEMBANK_ID, NTC_SETTINGS_ADDRESS, NTC_SETTINGS_MEMBANK_SIZE, OnNtcSettingsRead, node);
    }

    private void WriteNtcSettings(NtcSetting setting, NetworkNode node)
    {
        // Bit j stands for _settingLookUp[j]. For example, a setting at index 2 becomes first byte
        // 0x04 after CopyTo. The buffer must hold NTC_SETTING_COUNT bits, or CopyTo throws.
        var bitArray = new BitArray(NTC_SETTING_COUNT);
        NtcSetting[] lookup = _settingLookUp;

        // Set only the bit of the requested setting.
        for(int j = 0; j < lookup.Length; j++)
        {
            if(setting == lookup[j])
            {
                bitArray[j] = true;
            }
        }

        // Write value + lock bank.
        var dataBuffer = new byte[NTC_SETTINGS_MEMBANK_SIZE];
        bitArray.CopyTo(dataBuffer, 0);

        // The write sits between unlock and lock, so the bank is relocked afterwards.
        UnlockMemoryBank(MEMBANK_ID, node);
        WriteMemoryBank(MEMBANK_ID, NTC_SETTINGS_ADDRESS, dataBuffer, node);
        LockMemoryBank(MEMBANK_ID, node);
    }

    private void OnNtcSettingsRead(CommunicationMessage message)
    {
        BitArray bitmask = new BitArray(message.Data);

        List<NtcSetting> settings = new List<NtcSetting>();

        // message.Data needs at least NTC_SETTING_COUNT bits; a shorter reply makes the indexer
        // throw.
        for(int settingID = 0; settingID < NTC_SETTING_COUNT; settingID++)
        {
            if(bitmask[settingID])
                settings.Add(_settingLookUp[settingID]);
        }

        NtcSetting setting;
        // Exactly one set bit yields that setting; no bits or several bits yield Unknown.
        if(settings.Count <= 1)
            setting = settings.Any() ? settings.First() : NtcSetting.Unknown;
        else
            setting = NtcSetting.Unknown;

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(setting);
    }
}
