/*
 * Reads and writes a node's selected NTC setting stored as bits in a device memory bank. Both
 * public methods clear the SelectedNtcSetting rows, then queue a read or a write for the node
 * under that feature key. The queued read hands OnNtcSettingBankRead to ReadMemoryBank as its
 * callback, and that callback turns the set bits back into a setting row. _settingLookUp is the
 * shared map between bit positions and settings in both directions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using global::Utility;

internal partial class FenraraIndoorFeature : EnabledFeature {
    internal void ReloadNtcSettings(NetworkLayout.NetworkNode node) {
        // Clearing first leaves the table empty until the read callback adds the fresh value, so
        // no stale row stays visible.
        this.FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        this.QueueAction(
            () => ReadNtcSettingBank(node),
            FeatureSet.FenraraIndoor.SelectedNtcSetting,
            (CommLayerInterface.ReadWriteStatus)ConstantTable.tb(3),
            node);
    }

    internal void RequestNtcSettingWrite(
        FeatureFenraraIndoor.NtcSetting setting,
        NetworkLayout.NetworkNode node)
    {
        // Unknown is rejected before any rows are cleared or anything is queued, so the current
        // row survives a bad argument.
        if (setting == FeatureFenraraIndoor.NtcSetting.Unknown)
            throw new ArgumentOutOfRangeException(
                nameof(setting),
                FeatureFenraraIndoor.Strings.xn);

        this.FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        this.QueueAction(
            () => WriteNtcSettingBank(setting, node),
            FeatureSet.FenraraIndoor.SelectedNtcSetting,
            (CommLayerInterface.ReadWriteStatus)ConstantTable.tb(1),
            node);
    }

    private void ReadNtcSettingBank(
        NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank
        (
            (ushort)ConstantTable.tb(31),
            (byte)ConstantTable.tb(37),
            (byte)ConstantTable.tb(0),
            OnNtcSettingBankRead,
            node
        );
    }

    private void WriteNtcSettingBank(
        FeatureFenraraIndoor.NtcSetting setting,
        NetworkLayout.NetworkNode node)
    {
        BitArray boolArray = new BitArray(ConstantTable.tb(32));
        int index = ConstantTable.tb(2);
        var settings = _settingLookUp;

        // index moves in step with i, so the bit for the chosen setting lands at that setting's
        // position in _settingLookUp, which is the same position the read callback maps back.
        for (int i = ConstantTable.tb(2); i < settings.Length; i += ConstantTable.tb(0)) {
            var v = settings[i];

            if (setting == v)
                boolArray[index] = ConstantTable.tb(0) != 0;

            index += ConstantTable.tb(0);
        }

        var array = new byte[ConstantTable.tb(0)];
        boolArray.CopyTo(array, ConstantTable.tb(2));

        // The write is placed between an unlock and a lock of the same bank address.
        UnlockMemoryBank((ushort)ConstantTable.tb(31), node);
        WriteMemoryBank((ushort)ConstantTable.tb(31), (byte)ConstantTable.tb(37), array, node);
        LockMemoryBank((ushort)ConstantTable.tb(31), node);
    }

    private void OnNtcSettingBankRead(
        CommLayerInterface.CommunicationMessage message)
    {
        BitArray boolArray = new BitArray(message.Data);
        int index = ConstantTable.tb(2);
        var settings = new List<FeatureFenraraIndoor.NtcSetting>();

        while (index < ConstantTable.tb(32))
        {
            if (boolArray[index])
            {
                settings.Add(_settingLookUp[index]);
            }

            index += ConstantTable.tb(0);
        }

        // When settings holds at most tb(0) entries, its first entry is used, or the tb(0)
        // fallback when it is empty; a larger count also gives the setting cast from tb(0).
        var setting = settings.Count <= ConstantTable.tb(0)
                ? (settings.Any()
                  ? settings.First()
                  : (FeatureFenraraIndoor.NtcSetting)ConstantTable.tb(0))
                : (FeatureFenraraIndoor.NtcSetting)ConstantTable.tb(0);

        this.FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(
            setting);
    }
}
