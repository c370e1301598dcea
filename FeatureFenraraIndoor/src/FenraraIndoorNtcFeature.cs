/*
 * Reads and writes a node's NTC setting through a memory bank, mapping between a bit field and
 * setting values via _settingLookUp. The public methods clear the SelectedNtcSetting table and
 * queue a read or write action for the node. The read callback decodes the returned bytes and adds
 * one row holding the chosen setting. A write sets the bit for the matching setting, then unlocks,
 * writes and relocks the bank, in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using Utility;


using NetworkLayout;


internal partial class FenraraIndoorNtcFeature : EnabledFeatureDevice
{
    internal void RefreshNtcSettings(NetworkNode node)
    {
        // Clearing before queueing leaves the table empty until OnNtcSettingsRead adds the new
        // row.
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction(
            new Action(() => ReadNtcSettings(node)),
            FeatureSet.FenraraIndoor.SelectedNtcSetting,
            (ReadWriteStatus)BankConstants.tb(3),
            node);
    }

    internal void ApplyNtcSetting(FeatureFenraraIndoor.NtcSetting setting, NetworkNode node)
    {
        // A zero setting is rejected before anything is cleared or queued, so the table keeps its
        // current contents.
        if (setting == 0)
        {
            throw new ArgumentOutOfRangeException(StringLookup.sy(12440), FeatureFenraraIndoor.Strings.xn);
        }

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction(
            new Action(() => WriteNtcSetting(setting, node)),
            FeatureSet.FenraraIndoor.SelectedNtcSetting,
            (ReadWriteStatus)BankConstants.tb(1),
            node);
    }

    private void ReadNtcSettings(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)BankConstants.tb(31),
            (byte)BankConstants.tb(37),
            (byte)BankConstants.tb(0),
            new Action<CommunicationMessage>(OnNtcSettingsRead),
            node);
    }

    private void WriteNtcSetting(FeatureFenraraIndoor.NtcSetting setting, NetworkNode node)
    {
        BitArray newBits = new BitArray(BankConstants.tb(32));
        // i and j advance together, so bit position i follows lookup index j, and every lookup
        // entry equal to setting gets its bit set.
        for (int i = BankConstants.tb(2), j = BankConstants.tb(2); j < _settingLookUp.Length; j += BankConstants.tb(0))
        {
            FeatureFenraraIndoor.NtcSetting nextSetting = _settingLookUp[j];
            if (setting == nextSetting)
            {
                newBits[i] = BankConstants.tb(0) != 0;
            }
            i += BankConstants.tb(0);
        }

        byte[] data = new byte[BankConstants.tb(0)];
        newBits.CopyTo(data, BankConstants.tb(2));

        // The unlock must come before the write and the lock after it.
        UnlockMemoryBank((ushort)BankConstants.tb(31), node);
        WriteMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(37), data, node);
        LockMemoryBank((ushort)BankConstants.tb(31), node);
    }

    private void OnNtcSettingsRead(CommunicationMessage message)
    {
        BitArray bits = new BitArray(message.Data);

        var settings = new List<FeatureFenraraIndoor.NtcSetting>();
        for (int i = BankConstants.tb(2); i < BankConstants.tb(32); i += BankConstants.tb(0))
        {
            if (bits[i])
            {
                // Bit index i indexes _settingLookUp directly, matching the mapping used by
                // WriteNtcSetting.
                settings.Add(_settingLookUp[i]);
            }
        }

        // A setting is taken only when the set bits give a non-empty list no longer than the
        // limit; otherwise the zero-valued setting is stored.
        FeatureFenraraIndoor.NtcSetting targetSetting = settings.Count <= BankConstants.tb(0) && settings.Any()
            ? settings.First()
            : (FeatureFenraraIndoor.NtcSetting)BankConstants.tb(0);

        object[] rowValues = new object[BankConstants.tb(0)];
        rowValues[BankConstants.tb(2)] = targetSetting;
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(rowValues);
    }
}
