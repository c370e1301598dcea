using System.Data;
using CommLayer;
using FeatureFenraraIndoor;
using Utility;

/// <summary>
/// What NtcSettingFeature.cs uses and no piece of it holds: its constructor, the table of the
/// selected setting and the setting of each bit.
/// </summary>
internal partial class NtcSettingFeature
{
    /// <summary>
    /// Bit n of the NTC setting byte selects entry n. No file gives this order; it follows the
    /// order of FENRARAIndoorViewModelData.NtcOptions after the LED light engines, and the two bits
    /// left over are settings this program does not know.
    /// </summary>
    private readonly NtcSetting[] _settingLookUp =
    {
        NtcSetting.LedLightEnignes, NtcSetting.Ntc1, NtcSetting.Ntc2, NtcSetting.Ntc3,
        NtcSetting.Ntc4, NtcSetting.Custom, NtcSetting.Unknown, NtcSetting.Unknown
    };

    internal NtcSettingFeature(ICommunicationManager commManager) : base(commManager)
    {
        DataTable selectedNtcSetting = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        selectedNtcSetting.Columns.Add(FeatureSet.FenraraIndoor.SelectedNtcSetting, typeof(NtcSetting));
        FeatureData.Add(FeatureSet.FenraraIndoor.SelectedNtcSetting, selectedNtcSetting);
    }
}
