/*
 * Stores one selected NTC setting per node as a one-hot byte in the manufacture-data bank, where
 * bit i stands for _settingLookUp[i]. A write encodes the chosen setting as that bit pattern. A
 * read decodes the bits and publishes a single NtcSetting row under SelectedNtcSetting, giving
 * None when no bit or more than one bit is set. As with the enabled flag, each request clears the
 * table and queues the bank access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics;
using FeatureFenraraIndoor;
using NetworkLayout;
using Utility;

internal partial class NtcSettingFeature : FenraraIndoorEnabledFeature
{

    internal void RefreshNtcSetting(NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction(delegate { ReadSelectedNtcSetting(node); },
            FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.Read, node);
    }


    internal void SetNtcSetting(NtcSetting setting, NetworkNode node)
    {
        // None is rejected before anything is cleared or queued, so the current row stays as it
        // is.
        if (setting == NtcSetting.None)
        {
            throw new ArgumentOutOfRangeException(nameof(setting), Strings.NoneValueInSettingContextMessage);
        }

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction(delegate { WriteSelectedNtcSetting(setting, node); },
            FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.Write, node);
    }


    private void ReadSelectedNtcSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)Bank.ManufactureData,
            (byte)ManufactureDataOffsetFenrara.NtcSetting, ProductDataConstants.Length,
            OnReadSelectedNtc, node);
    }

    private void WriteSelectedNtcSetting(NtcSetting setting, NetworkNode node)
    {
        // Bit i is set only when setting equals _settingLookUp[i]. For example, a match at index 2
        // gives data[0] == 4 after CopyTo, which fills bits starting from the least significant
        // one.
        var bits = new BitArray(NtcSettingLength);
        for (int i = 0; i < _settingLookUp.Length; i += 1)
        {
            var bit = _settingLookUp[i];
            bits[i] = setting == bit;
        }

        byte[] data = new byte[1];
        bits.CopyTo(data, 0);
        UnlockMemoryBank((ushort)Bank.ManufactureData, node);
        WriteMemoryBank((ushort)Bank.ManufactureData,
            (byte)ManufactureDataOffsetFenrara.NtcSetting, data, node);
        LockMemoryBank((ushort)Bank.ManufactureData, node);
    }

    private void OnReadSelectedNtc(CommunicationMessage message)
    {
        var setting = default(NtcSetting);
        List<NtcSetting> flags = new List<NtcSetting>();
        // Only the first NtcSettingLength bits of the reply are checked, and any higher bits are
        // ignored.
        var bits = new BitArray(message.Data);
        for (int i = 0; i < NtcSettingLength; i += 1)
        {
            var flag = bits[i];
            if (flag)
            {
                flags.Add(_settingLookUp[i]);
            }
        }

        // An all-zero pattern also yields None, the same row the multiple-flag case adds.
        if (flags.Any() == false)
        {
            setting = NtcSetting.None;
        }
        else if (flags.Count == 1)
        {
            setting = flags.First();
        }

        // More than one setting is flagged. This is an invalid state, so no setting is reported.
        else
        {
            FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(NtcSetting.None);
            return;
        }
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(setting);
    }

}
