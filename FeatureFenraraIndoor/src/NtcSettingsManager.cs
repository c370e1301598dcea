/*
 * Reads and writes which NtcSetting is selected on a network node, kept in one memory bank as one
 * bit per setting, with the bit position matching the index in _settingLookUp. Both user actions
 * first clear the SelectedNtcSetting table and then queue their bank operation for the node. A
 * read goes through OnSettingsBankRead, which decodes the bits and adds one row. A write sets a
 * single bit, packs it into a byte and wraps the bank write between an unlock and a lock.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NtcSetting = FeatureFenraraIndoor.NtcSetting;
using _SETG = Utility.FeatureSet.FenraraIndoor;
using _STR = FeatureFenraraIndoor.Strings;


internal class NtcSettingsManager : EnabledFeatureHandler
{
    #region User Actions

    internal void ClearAndReadSettings(NetworkNode node)
    {
        FeatureData[_SETG.SelectedNtcSetting].Rows.Clear();
        QueueAction(() => ReadSettingsBank(node), _SETG.SelectedNtcSetting, (ReadWriteStatus)MemoryAddressMap.Get(3), node);
    }

    internal void ClearAndWriteSetting(NtcSetting setting, NetworkNode node)
    {
        // A setting of 0 is rejected before the table is cleared or anything is queued.
        if (setting == 0)
            throw new ArgumentOutOfRangeException(nameof(setting), _STR.NtcSettingOutOfRange);
        FeatureData[_SETG.SelectedNtcSetting].Rows.Clear();
        QueueAction(() => WriteSettingsBank(setting, node), _SETG.SelectedNtcSetting, (ReadWriteStatus)MemoryAddressMap.Get(1), node);
    }

    void ReadSettingsBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryAddressMap.Get(29), (byte)MemoryAddressMap.Get(35), (byte)MemoryAddressMap.Get(0), OnSettingsBankRead, node);
    }

    void WriteSettingsBank(NtcSetting setting, NetworkNode node)
    {
        int address = 0;

        BitArray ntcSetting = new BitArray(MemoryAddressMap.Get(30));

        // Only the bit at the matching lookup index is set: a setting found at index 2 gives bit
        // 2, which packs to byte 0x04.
        for (int i = 0; i < _settingLookUp.Length; i++)
        {
            NtcSetting setValue = _settingLookUp[i];

            if (setting == setValue)
                ntcSetting[address] = true;

            address++;
        }

        byte[] _setByte = new byte[1];

        // Copying into a one-byte array requires the bit count from the map to be at most 8.
        ntcSetting.CopyTo(_setByte, 0);

        // The bank is unlocked before the write and locked again afterwards, in that order.
        UnlockMemoryBank((ushort)MemoryAddressMap.Get(29), node);

        WriteMemoryBank((ushort)MemoryAddressMap.Get(29), (byte)MemoryAddressMap.Get(35), _setByte, node);

        LockMemoryBank((ushort)MemoryAddressMap.Get(29), node);
    }

    void OnSettingsBankRead(CommunicationMessage message)
    {
        BitArray bits = new BitArray(message.Data);
        List<NtcSetting> selectedSettings = new List<NtcSetting>();
        for (int address = 0; address < MemoryAddressMap.Get(30); address++)
        {
            if (bits[address] == true)
            {
                selectedSettings.Add(_settingLookUp[address]);
            }
        }
        // Exactly one set bit gives that setting, while no set bits or several set bits fall back
        // to (NtcSetting)1.
        NtcSetting selected = selectedSettings.Count <= 1 && selectedSettings.Any() ? selectedSettings.First() : (NtcSetting)1;
        FeatureData[_SETG.SelectedNtcSetting].Rows.Add(selected);
    }

    #endregion // User Actions
}
