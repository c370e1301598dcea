using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal partial class FenraraIndoorNtcFeature : EnabledFeature
{
    internal void ReadNtcSettings(NetworkLayout.NetworkNode node)
    {
        // Rows are cleared before queuing so the table holds only the result of this read.
        base.FeatureData[Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        base.QueueAction(() => ReadNtcMemory(node), Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting, CommLayerInterface.ReadWriteStatus.ReadFromNodeList, node);
    }

    internal void WriteNtcSetting(FeatureFenraraIndoor.NtcSetting setting, NetworkLayout.NetworkNode node)
    {
        // The default setting has no flag of its own, so it would write an all-clear byte that
        // reads back as NoTraffic.
        if (default(FeatureFenraraIndoor.NtcSetting) == setting)
        {
            throw new ArgumentOutOfRangeException("setting", FeatureFenraraIndoor.Strings.xn);
        }
        base.FeatureData[Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        base.QueueAction(() => WriteNtcMemory(setting, node), Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting, CommLayerInterface.ReadWriteStatus.WriteToNodeList, node);
    }

    private void ReadNtcMemory(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank(NtcDoorMemoryBank, NtcDoorStartAddress, NtcDoorLength, ProcessNtcMessage, node);
    }

    private void WriteNtcMemory(FeatureFenraraIndoor.NtcSetting setting, NetworkLayout.NetworkNode node)
    {
        // One bit per lookup slot, NtcDoorLength bytes in all; e.g. a length of 1 gives 8 bits,
        // and the bit at the setting's lookup index is the only one set.
        BitArray ntcDoor = new BitArray(NtcDoorLength * BitsPerByte);
        int position = 0;
        byte[] writeArray;

        FeatureFenraraIndoor.NtcSetting[] ntcDoorSettingLookUp = _settingLookUp;
        for (int i = 0; i < ntcDoorSettingLookUp.Length; i++)
        {
            FeatureFenraraIndoor.NtcSetting settingEntry = ntcDoorSettingLookUp[i];
            if (setting == settingEntry)
            {
                ntcDoor[position] = true;
            }
            position++;
        }
        writeArray = new byte[NtcDoorLength];
        ntcDoor.CopyTo(writeArray, 0);
        // The bank is unlocked before the write and locked again after it; these are queued in
        // this order.
        base.UnlockMemoryBank(NtcDoorMemoryBank, node);
        base.WriteMemoryBank(NtcDoorMemoryBank, NtcDoorStartAddress, writeArray, node);
        base.LockMemoryBank(NtcDoorMemoryBank, node);
    }

    private void ProcessNtcMessage(CommLayerInterface.CommunicationMessage message)
    {
        // Convert the data to a BitArray to make it easier to check whether
        // the flags are set or not.
        BitArray ntcDoor = new BitArray(message.Data);

        // Iterate through each of the flags to get a list of the enabled door
        // settings FeatureFenraraIndoor.NtcSettings
        List<FeatureFenraraIndoor.NtcSetting> enabledSettings = new List<FeatureFenraraIndoor.NtcSetting>();
        // Bit i maps to _settingLookUp[i], the same order the write uses, so both must index the
        // lookup identically.
        for (int i = 0; i < NtcDoorLength * BitsPerByte; i++)
        {
            if (true == ntcDoor[i])
            {
                enabledSettings.Add(_settingLookUp[i]);
            }
        }

        // No flags set, this could occur if the board has CE51 and is used as
        // an OMNI indoor box then everything can be closed, the no traffic
        // input is used to prevent entering Free mode.
        FeatureFenraraIndoor.NtcSetting selectedSetting;
        // More than one flag set is treated the same as none: both fall back to NoTraffic, so only
        // a single set flag selects a specific setting.
        if (enabledSettings.Count <= 1 && enabledSettings.Any())
        {
            selectedSetting = enabledSettings.First();
        }
        else
        {
            // Must be no traffic.
            selectedSetting = FeatureFenraraIndoor.NtcSetting.NoTraffic;
        }

        // Exactly one row is added per processed message.
        base.FeatureData[Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(selectedSetting);
    }
}
