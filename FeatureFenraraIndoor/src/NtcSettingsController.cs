/*
 * Reads and writes a node's selected NTC setting in a memory bank and publishes the read result as
 * a row of the SelectedNtcSetting feature data. Reset and apply clear that table, then queue a
 * read or write for the node. A read's response goes to ProcessGetNtcSettingResponse, which adds
 * one row. Bit i of the bank data stands for _settingLookUp[i], so reading and writing depend on
 * the same index order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureFenraraIndoor;
using NetworkLayout;
using Utility;
using Action = System.Action;

internal partial class NtcSettingsController : EnabledFeature
{
    internal void ResetNtcSettings(NetworkNode node)
    {
        // Clearing before queueing leaves the table empty until a read response adds a row.
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        QueueAction(
            () => ReadNtcSetting(node),
            FeatureSet.FenraraIndoor.SelectedNtcSetting,
            (ReadWriteStatus)ConstantProvider.tb(3),
            node);
    }

    internal void ApplyNtcSetting(NtcSetting setting, NetworkNode node)
    {
        // The default value is rejected before anything is cleared or queued.
        if (setting == default(NtcSetting))
        {
            throw new ArgumentOutOfRangeException("setting", Strings.xn);
        }

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        QueueAction(
            () => WriteNtcSetting(setting, node),
            FeatureSet.FenraraIndoor.SelectedNtcSetting,
            (ReadWriteStatus)ConstantProvider.tb(1),
            node);
    }

    private void ReadNtcSetting(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantProvider.tb(31),
            (byte)ConstantProvider.tb(37),
            (byte)ConstantProvider.tb(0),
            ProcessGetNtcSettingResponse,
            node);
    }

    private void WriteNtcSetting(NtcSetting setting, NetworkNode node)
    {
        var selectedSetting = new BitArray(ConstantProvider.tb(32));
        // Each lookup index whose entry equals the setting gets its bit set, so duplicate entries
        // would set several bits.
        for (var i = 0; i < _settingLookUp.Length;)
        {
            var s = _settingLookUp[i];
            if (setting == s)
            {
                selectedSetting[i] = true;
            }
            i++;
        }

        var data = new byte[ConstantProvider.tb(0)];
        // BitArray.CopyTo packs bits into bytes, putting bit 0 in the lowest bit of data[0].
        selectedSetting.CopyTo(data, 0);

        // The write is bracketed by unlock and lock calls on the same bank, in that order.
        UnlockMemoryBank((ushort)ConstantProvider.tb(31), node);
        WriteMemoryBank(
            (ushort)ConstantProvider.tb(31),
            (byte)ConstantProvider.tb(37),
            data,
            node);
        LockMemoryBank((ushort)ConstantProvider.tb(31), node);
    }

    private void ProcessGetNtcSettingResponse(CommunicationMessage message)
    {
        var selectedSetting = new BitArray(message.Data);
        var supportedSettings = new List<NtcSetting>();

        var i = 0;
        while (i < ConstantProvider.tb(32))
        {
            if (selectedSetting[i])
            {
                supportedSettings.Add(_settingLookUp[i]);
            }
            i++;
        }

        NtcSetting displayedSetting;
        // When few enough bits are set, the first match is shown, or the fallback value if none is
        // set. Otherwise the fallback value is shown.
        if (supportedSettings.Count <= ConstantProvider.tb(0))
        {
            displayedSetting = supportedSettings.Any() ? supportedSettings.First() : (NtcSetting)ConstantProvider.tb(0);
        }
        else
        {
            displayedSetting = (NtcSetting)ConstantProvider.tb(0);
        }

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows
            .Add(displayedSetting);
    }
}
