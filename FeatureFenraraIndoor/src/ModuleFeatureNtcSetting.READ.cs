/*
 * Reads one byte from the NTC settings memory bank and decodes it. Each set bit i stands for the
 * setting _settingLookUp[i], and a single decoded value is stored as a row in SelectedNtcSetting.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
///  FeatureFenraraIndoor / FenraraIndoorNtcFeature
/// </summary>
internal partial class FenraraIndoorNtcFeature
{
    #region Read methods

    private void _RequestNtcSettings(NetworkNode node)
    {
        // Requests a length of 1 from the user-data start; the reply is handed to
        // _ReadNtcSettingAnswer.
        ReadMemoryBank(FeatureFenraraIndoor.NtcSettingPayloadNumber,
            FeatureFenraraIndoor.NtcSettingPayloadUserDataStart,
            1,
            _ReadNtcSettingAnswer, node);
    }

    /// <summary>
    ///  Read the NTC setting from the given message
    /// </summary>
    private void _ReadNtcSettingAnswer(CommunicationMessage message)
    {
        var ntcSettings = new List<FeatureFenraraIndoor.NtcSetting>();

        var bits = new BitArray(message.Data);
        // Only the first 8 bits, the first byte of message.Data, are examined; BitArray numbers
        // bits from the least significant, so bit 0 maps to _settingLookUp[0].
        for (var i = 0; i < 8;i++)
        {
            if (bits[i])
            {
                ntcSettings.Add(_settingLookUp[i]);
            }
        }

        // Exactly one set bit yields that setting; zero set bits, or several (byte 0x05 matches
        // indexes 0 and 2), yield New.
        var ntcSetting = ntcSettings.Count <= 1 && ntcSettings.Any() ? ntcSettings.First() : FeatureFenraraIndoor.NtcSetting.New;
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(ntcSetting);
    }

    #endregion
}
