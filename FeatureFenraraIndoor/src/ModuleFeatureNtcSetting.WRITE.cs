/*
 * Encodes one setting as a one-byte mask, using the same bit order the read path decodes, and
 * writes it to the NTC settings memory bank between unlock and lock calls.
 */
using System;
using System.Collections;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
///  FeatureFenraraIndoor / FenraraIndoorNtcFeature
/// </summary>
internal partial class FenraraIndoorNtcFeature
{
    #region Write methods

    /// <summary>
    ///  Writes the given NTC setting to the node.
    /// </summary>
    private void _WriteNtcSetting(FeatureFenraraIndoor.NtcSetting setting, NetworkNode node)
    {
        var bits = new BitArray(8);
        var i = 0;
        // The bit index follows the enumeration order of _settingLookUp, so a setting at position
        // 2 sets bits[2]; a setting not found leaves all bits clear.
        foreach (var currentSetting in _settingLookUp)
        {
            if (setting == currentSetting)
            {
                bits[i] = true;
            }

            i++;
        }

        var data = new byte[1];
        // CopyTo packs bits[0] into the least significant bit of data[0], so position 2 becomes
        // 0x04.
        bits.CopyTo(data, 0);

        UnlockMemoryBank(FeatureFenraraIndoor.NtcSettingPayloadNumber, node);
        WriteMemoryBank(FeatureFenraraIndoor.NtcSettingPayloadNumber, FeatureFenraraIndoor.NtcSettingPayloadUserDataStart, data,
            node);
        LockMemoryBank(FeatureFenraraIndoor.NtcSettingPayloadNumber, node);
    }

    #endregion
}
