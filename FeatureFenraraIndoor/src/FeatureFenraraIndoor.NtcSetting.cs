/*
 * Reads and writes a network node's selected NTC setting. The setting is kept as one byte at 0x1F
 * of memory bank 0x1A, where each bit stands for one entry of _settingLookUp. Each public call
 * empties the result table and queues the internal read or write. Only a read adds a row back,
 * through SerializeSelectedNtcSetting.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Action = System.Action;
using BitArray = System.Collections.BitArray;
using DataRowCollection = System.Data.DataRowCollection;
using System;
using ArgumentOutOfRangeException = System.ArgumentOutOfRangeException;

internal class FenraraIndoorNtcFeature : FenraraIndoorFeature
{
    internal FenraraIndoorNtcFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    internal void RefreshNtcSettings(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        
        QueueAction(() => ReadSelectedNtcSettingInternal(node), Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.Reading, node);
    }
    internal void UpdateNtcSettings(FeatureFenraraIndoor.NtcSetting setting, NetworkNode node)
    {
        // Unknown has no bit pattern to write, so it is rejected before anything is cleared or
        // queued.
        if (setting == FeatureFenraraIndoor.NtcSetting.Unknown)
            throw new ArgumentOutOfRangeException("Setting", FeatureFenraraIndoor.Strings.NtcSettingCannotBeUnknownCallReadSelectedNtcSetting);

        FeatureData[Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        
        QueueAction(() => WriteSelectedNtcSettingInternal(setting, node), Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.Writing, node);
    }

    private void ReadSelectedNtcSettingInternal(NetworkNode node)
    {
        ReadMemoryBank(0x1A, 0x1F, 0x01, SerializeSelectedNtcSetting, node);
    }
    private void WriteSelectedNtcSettingInternal(FeatureFenraraIndoor.NtcSetting setting, NetworkNode node)
    {
        // The bit at each index whose lookup entry equals the setting is set. BitArray keeps bit i
        // as bit i%8 of byte i/8, so a match at index 2 writes 0x04, and a setting with no match
        // writes 0x00.
        var flags = new System.Collections.BitArray(8);
        for (var i = 0; i < _settingLookUp.Length; i += 1)
        {
            var select = _settingLookUp[i];
            if (setting == select)
                flags[i] = true;
        }
        var data = new byte[1];
        flags.CopyTo(data, 0);

        // The bank is unlocked only for this one write and locked again right after it.
        UnlockMemoryBank(0x1A, node);
        WriteMemoryBank(0x1A, 0x1F, data, node);
        LockMemoryBank(0x1A, node);
    }

    // MemoryMap Functions

    private void SerializeSelectedNtcSetting(CommunicationMessage message)
    {
        var selected = new List<FeatureFenraraIndoor.NtcSetting>();
        var flags = new BitArray(message.Data);
        for (var i = 0; i < 8; i += 1)
        {
            if (flags[i] == false) continue;
            selected.Add(_settingLookUp[i]);
        }

        // Exactly one set bit yields that setting. No set bits, or several (0x06 sets bits 1 and
        // 2), yield Invalid instead.
        if (selected.Count > 1 || !selected.Any())
        {
            FeatureData[Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(FeatureFenraraIndoor.NtcSetting.Invalid);
        }
        else
        {
            FeatureData[Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(selected.First());
        }
    }
}
