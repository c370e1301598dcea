using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureFenraraIndoor;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
///     Feature for reading and writing the selected FENRARA indoor NTC setting.
/// </summary>
internal partial class FenraraIndoorNtcFeature : EnabledFeature
{
    #region Public Methods

    /// <summary>
    ///     Clears the stored NTC setting and queues a read of the selected NTC setting.
    /// </summary>
    internal void ReloadSettings(NetworkNode node)
    {
        // Old rows are cleared first so a listener never sees the previous value while the read is
        // pending.
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction(() => InternalReadSelectedNtc(node), FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.SettingNtcData, node);
    }


    /// <summary>
    ///     Queues a write of the selected NTC setting.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">Variable setting should be a valid NtcSetting value</exception>
    internal void SetNtcSetting(NtcSetting setting, NetworkNode node)
    {
        // The default value carries no bit of its own, so writing it would clear every option bit;
        // it is rejected before anything is queued.
        if (setting == default(NtcSetting))
            throw new ArgumentOutOfRangeException("setting", Strings.InvalidSetting);

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction(() => InternalWriteSelectedNtc(setting, node), FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.Writing, node);
    }
    #endregion


    #region Private Methods

    /// <summary>
    ///     Reads the NTC setting.
    /// </summary>
    private void InternalReadSelectedNtc(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.tb(29), (byte)ConstantTable.tb(35), (byte)1, InternalReadSelectedNtcParseData, node);
    }


    /// <summary>
    ///     Writes the NTC setting.
    /// </summary>
    private void InternalWriteSelectedNtc(NtcSetting setting, NetworkNode node)
    {
        BitArray data = new BitArray(ConstantTable.tb(30));
        int bitCount = default;

        NtcSetting[] lookUpArray = _settingLookUp;

        for (int i = 0; i < lookUpArray.Length; ++i)
        {
            NtcSetting s = lookUpArray[i];

            // Bit positions follow the order of _settingLookUp, the same table the parser uses, so
            // exactly one bit is set for a listed setting.
            if (setting == s)
                data[bitCount] = true;

            bitCount += 1;
        }

        // One byte holds the option bits, so the lookup table must not exceed eight entries.
        var bitarray = new byte[1];

        data.CopyTo(bitarray, 0);

        // The bank is unlocked only around the write and locked right after; the three calls must
        // stay in this order.
        UnlockMemoryBank((ushort)ConstantTable.tb(29), node);
        WriteMemoryBank((ushort)ConstantTable.tb(29), (byte)ConstantTable.tb(35), bitarray, node);
        LockMemoryBank((ushort)ConstantTable.tb(29), node);
    }


    /// <summary>
    ///     Parses the NTC setting read from the memory bank.
    /// </summary>
    /// <param name="message">The message.</param>
    private void InternalReadSelectedNtcParseData(CommunicationMessage message)
    {
        var activeNtcSettings = new List<NtcSetting>();
        var index = default(int);
        var data = new BitArray(message.Data);

        while (index < ConstantTable.tb(30))
        {
            if (data[index])
                activeNtcSettings.Add(_settingLookUp[index]);

            index += 1;
        }

        // One set bit yields that option; zero bits or more than one set bit both yield Undefined,
        // so a corrupt or cleared bank is never reported as a valid choice.
        var setting = activeNtcSettings.Count > 1
            ? NtcSetting.Undefined
            : (activeNtcSettings.Any() ? activeNtcSettings.First() : NtcSetting.Undefined);

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(setting);
    }
    #endregion
}
