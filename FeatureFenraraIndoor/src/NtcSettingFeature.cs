/*
 * Reads and writes a device's selected NTC setting, held as a one-hot byte at offset zero of
 * memory bank 0x1010. Both public methods clear the SelectedNtcSetting table and queue the device
 * work. A read's callback decodes the byte and adds one row. A write packs the chosen setting's
 * lookup index into a single set bit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureFenraraIndoor;
using Utility;

internal partial class NtcSettingFeature : EnabledFeature
{
    /// <summary>
    /// RefreshNode(NetworkNode node) - reads the selected ntc setting
    /// </summary>
    /// <param name="node">selected device in Network Layout view</param>
    internal void RefreshNode(NetworkLayout.NetworkNode node)
    {
        // The table stays empty until the queued read's callback adds its row.
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction(() => ReadNtcSetting(node), FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// ApplyNtcSetting(NtcSetting setting, NetworkLayout.NetworkNode node) - writes the selected ntc setting
    /// </summary>
    /// <param name="setting">ntc setting to select</param>
    /// <param name="node">selected device in Network Layout view</param>
    internal void ApplyNtcSetting(NtcSetting setting, NetworkLayout.NetworkNode node)
    {
        // Invalid is what a read yields when the byte does not name exactly one setting, so it is
        // not accepted for writing.
        if (setting == NtcSetting.Invalid)
            throw new ArgumentOutOfRangeException(nameof(setting), Strings.LocalizedText30);

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction(() => WriteNtcSetting(setting, node), FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.Write, node);
    }

    private void ReadNtcSetting(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(0x1010, 0x00, 1, BitArrayComplete, node);
    }

    private void WriteNtcSetting(NtcSetting setting, NetworkLayout.NetworkNode node)
    {
        int position = 0;
        NtcSetting[] settings = _settingLookUp;
        BitArray bitField = new BitArray(8);

        // Marks the bit at the setting's index in _settingLookUp; a setting absent from the table
        // leaves every bit clear.
        for (int n = 0; n < settings.Length; ++n)
        {
            NtcSetting candidate = settings[n];

            if (setting == candidate)
                bitField[position] = true;

            position += 1;
        }

        byte[] data = new byte[1];

        // CopyTo puts bit 0 in the byte's lowest bit, so a setting at index 2 gives 0x04.
        bitField.CopyTo(data, 0);

        // The bank is unlocked for the write and locked again afterwards.
        UnlockMemoryBank(0x1010, node);
        WriteMemoryBank(0x1010, 0x00, data, node);
        LockMemoryBank(0x1010, node);
    }

    private void BitArrayComplete(CommunicationMessage message)
    {
        List<NtcSetting> list = new List<NtcSetting>();
        int position = 0;

        // Bit 0 is the lowest bit of the first received byte, and only the first eight bits are
        // examined.
        BitArray bitField = new BitArray(message.Data);

        while (position < 8)
        {
            if (bitField[position])
            {
                list.Add(_settingLookUp[position]);
            }

            ++position;
        }

        // Exactly one set bit names the setting; no set bits, or several such as 0x05, give
        // Invalid.
        NtcSetting result = list.Count > 1 || !list.Any() ? NtcSetting.Invalid : list.First();

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(new object[] { result });
    }
}
