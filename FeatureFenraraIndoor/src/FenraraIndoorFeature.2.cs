/*
 * Reads and writes a node's selected NTC setting, stored as a one-byte bit mask in a memory bank.
 * ResetNode and ApplySetting clear the SelectedNtcSetting table and queue the device work on it.
 * Read results come back through OnSettingRead, which turns the mask into one table row. Writes
 * build a mask with one bit per _settingLookUp entry and wrap the write in unlock and lock calls.
 */
using CommLayerInterface;
using FeatureFenraraIndoor;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Utility;
internal partial class FenraraIndoorFeature : EnabledFeature
{
    internal void ResetNode(NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction((Action)delegate
        {
            ReadSetting(node);
        }, FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.READ, node);
    }

    private void ReadSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericHelper.tb(31), (byte)NumericHelper.tb(37), 1, OnSettingRead, node);
    }

    private void OnSettingRead(CommunicationMessage message)
    {
        BitArray bitArray = new BitArray(message.Data);
        List<FeatureFenraraIndoor.NtcSetting> list = new List<FeatureFenraraIndoor.NtcSetting>();
        // Bit i maps to _settingLookUp[i], so the bit order must match that array's order.
        for (int i = 0; i < NumericHelper.tb(32); i += 1)
        {
            if (bitArray[i])
            {
                list.Add(_settingLookUp[i]);
            }
        }
        // Only a mask with exactly one set bit yields that setting. Zero bits, or bits 0 and 2
        // both set, fall back to the cast value 1.
        FeatureFenraraIndoor.NtcSetting ntcSetting = ((list.Count <= 1 && list.Any()) ? list.First() : ((FeatureFenraraIndoor.NtcSetting)1));
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(ntcSetting);
    }

    internal void ApplySetting(FeatureFenraraIndoor.NtcSetting setting, NetworkNode node)
    {
        // DEFAULT is rejected before the table is cleared or anything is queued.
        if (setting == FeatureFenraraIndoor.NtcSetting.DEFAULT)
        {
            throw new ArgumentOutOfRangeException("setting", FeatureFenraraIndoor.Strings.errNtcSettingNotFound);
        }
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction((Action)delegate
        {
            ConfigureSettingAux(setting, node);
        }, FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.WRITE, node);
    }

    private void ConfigureSettingAux(FeatureFenraraIndoor.NtcSetting setting, NetworkNode node)
    {
        BitArray bitArray = new BitArray(NumericHelper.tb(32));
        int num = 0;
        for (int index = 0; index < _settingLookUp.Length; index += 1)
        {
            FeatureFenraraIndoor.NtcSetting ntcSetting = _settingLookUp[index];
            // Only bits whose entry equals the setting are set: a match at index 2 gives byte
            // value 4.
            bitArray[num] = setting == ntcSetting;
            num += 1;
        }
        byte[] array = new byte[1];
        bitArray.CopyTo(array, 0);
        // The write sits between unlocking and relocking the same bank.
        UnlockMemoryBank((ushort)NumericHelper.tb(31), node);
        WriteMemoryBank((ushort)NumericHelper.tb(31), (byte)NumericHelper.tb(37), array, node);
        LockMemoryBank((ushort)NumericHelper.tb(31), node);
    }
}
