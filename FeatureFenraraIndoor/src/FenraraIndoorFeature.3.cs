/*
 * Reads and writes a node's selected NTC setting, kept as a bit field in a memory bank where bit i
 * stands for _settingLookUp[i]. The public methods clear the cached FeatureData row and queue the
 * memory work. A read decodes the returned bits in OnNtcSettingsRead, and a write encodes the
 * chosen setting and wraps the write between an unlock and a lock.
 */
#pragma warning disable 649
#pragma warning disable 1570
#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureFenraraIndoor;
using NetworkLayout;
using Utility;

#pragma warning disable CS0414

internal partial class FenraraIndoorFeature : EnabledFeature
{
#region Read
    internal void ReloadNtcSettings(NetworkNode node)
    {
        // Clearing first means no old value stays visible while the queued read is pending.
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        QueueAction(() => ReadSettings(node),
               FeatureSet.FenraraIndoor.SelectedNtcSetting,
               ReadWriteStatus.NtcRead,
               node);
    }
#endregion

#region Write
    internal void WriteNtcSetting(NtcSetting setting, NetworkNode node)
    {
        if (setting == NtcSetting.Unknown)
        {
            // Unknown is rejected before the cached row is cleared or anything is queued.
            throw new ArgumentOutOfRangeException(nameof(setting), Strings.SetNtc_Exception);
        }

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        QueueAction(() => WriteSettings(setting, node),
                FeatureSet.FenraraIndoor.SelectedNtcSetting,
                ReadWriteStatus.NtcWrite,
                node);
    }
#endregion

#region Memory domain operations

    private void ReadSettings(NetworkNode node)
    {
        ReadMemoryBank(ConstantValues.SelectedNtcSettingsAddress, 
                        ConstantValues.SelectedNtcSettingsAccessPassword, 
                        ConstantValues.SelectedNtcSettingsAccessLength, OnNtcSettingsRead, node);
    }

    private void WriteSettings(NtcSetting setting, NetworkNode node)
    {
        const int size = ConstantValues.SelectedNtcSettingsAccessLength * 8;
        int i = 0;
        var bits = new BitArray(size);

            // Every lookup entry equal to the chosen setting sets its bit, so a setting listed
            // once gives exactly one set bit.
            while (i < _settingLookUp.Length)
            {
                var newSetting = _settingLookUp[i];
                if (setting == newSetting)
                {
                    bits[i] = true;
                }
                i++;
            }

            var data = new byte[ConstantValues.SelectedNtcSettingsAccessLength];
            // CopyTo puts bit 0 in the lowest bit of data[0], so lookup index 3 gives data[0] =
            // 0x08.
            bits.CopyTo(data, 0);


        // The write is issued between an unlock and a lock of the same address.
        UnlockMemoryBank(ConstantValues.SelectedNtcSettingsAddress, node);

        WriteMemoryBank(ConstantValues.SelectedNtcSettingsAddress,
                        ConstantValues.SelectedNtcSettingsAccessPassword,
                        data,
                        node);

        LockMemoryBank(ConstantValues.SelectedNtcSettingsAddress, node);
    }

    private void OnNtcSettingsRead(CommunicationMessage message)
    {
        var bits = new BitArray(message.Data);

        var possibleSettings = new List<NtcSetting>();
        int i = 0;
        while (i < ConstantValues.SelectedNtcSettingsAccessLength * 8)
        {
            if (bits[i])
            {
                possibleSettings.Add(_settingLookUp[i]);
            }
            i++;
        }

        // Default value if there is an error
        var selectedSetting = possibleSettings.Count <= 1 && possibleSettings.Any() ? possibleSettings.First() : NtcSetting.Default;

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(selectedSetting);
    }
#endregion
}
