using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureFenraraIndoor;
using NetworkLayout;
using Utility;

internal class NtcSettingsFeature : EnabledFeatureHandler
{
    internal void RequestNtcSettings(NetworkNode node)
    {
        // Old rows are cleared so a stale mode is not shown while the read is pending.
        this.FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction(() => getFenraraIndoorNtcSensorSetting(node), FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.ReadPending, node);
    }

    internal void WriteNtcSetting(NtcSetting setting, NetworkNode node)
    {
        // Zero is what a read reports for no single enabled mode, so it cannot be written as a
        // choice.
        if (setting == 0)
        {
            throw new ArgumentOutOfRangeException("setting", FeatureFenraraIndoor.Strings.xn);
        }

        this.FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        QueueAction(() => setMemoryBankWithData(setting, node), FeatureSet.FenraraIndoor.SelectedNtcSetting, ReadWriteStatus.Pending, node);
    }

    private void getFenraraIndoorNtcSensorSetting(NetworkNode node)
    {
        ReadMemoryBank(FeatureSet.FenraraIndoor.SelectedNtcSetting, 3, 0, message =>
        {
            //each bit is a command
            //if bit value is 1: this mode is deactivated

            byte[] serializedSetting = message.Data;
            BitArray setting = new BitArray(serializedSetting);

            List<NtcSetting> enabledModes = new List<NtcSetting>();
            // Bits 0..31 map one-to-one onto _settingLookUp entries; a reply shorter than 4 bytes
            // makes setting[i] throw, since BitArray length is 8 per byte.
            for (int i = 0; i < 32; i++)
            {
                if (setting[i] == false)
                {
                    enabledModes.Add(_settingLookUp[i]);
                }
            }
        
            //there should only be one enabled mode, but if there are more than one, they are ignored
            NtcSetting result = enabledModes.Count > 1 ? 0 : enabledModes.Any() ? enabledModes.First() : 0;

            FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(result);
        }, node);
    }

    private void setMemoryBankWithData(NtcSetting setting, NetworkNode node)
    {
        // Starting at all ones keeps every mode off unless it matches below; a setting absent from
        // _settingLookUp writes all ones, enabling nothing.
        BitArray bankSwitches = new BitArray(32, true);
        //if a mode is activated, the bit at the according position must be zero (not set)
        //if a mode shall be deactivated, the bit at the according position must be one (set)
        //so firstly we turn off all settings (=1)
        //and then only activate (set to 0) the one we are interested in
        int modeIndex = 0;
        foreach (NtcSetting mode in _settingLookUp)
        {
            if (setting == mode)
            {
                bankSwitches[modeIndex] = false;
            }
            modeIndex++;
        }

        var newBankContents = new byte[4];
        // BitArray packs bit 0 into the low bit of byte 0, the same order the read side decodes,
        // so a mode at index 9 clears bit 1 of byte 1.
        bankSwitches.CopyTo(newBankContents, 0);

        // The bank is unlocked only for this write and locked again at once, so the three calls
        // must keep this order.
        UnlockMemoryBank(FeatureSet.FenraraIndoor.SelectedNtcSetting, node);
        WriteMemoryBank(FeatureSet.FenraraIndoor.SelectedNtcSetting, 3, newBankContents, node);
        LockMemoryBank(FeatureSet.FenraraIndoor.SelectedNtcSetting, node);
    }
}
