/*
 * Supplies fixed string keys for the dipswitch view-model's parameter dictionary. Settings names
 * the container entry: DipswitchViewModelData adds it under this key in
 * InitializeParameterDictionary and reads it back under the same key in Schedule. The sixteen
 * Current_Dipswitch_Setting_N keys run from 0 to 15. The keys are returned as literals, so the
 * string used for registration always matches the string used for lookup.
 */
using FeatureGenerics.ViewModel;

namespace FeatureDipswitch
{
    public static class DipswitchParameters
    {
        /// <summary>
        /// Renaming this value moves the dictionary entry and the Schedule lookup together, because
        /// both sides read this property rather than a literal.
        /// </summary>
        public static string Settings { get { return "DipswitchSettings"; } }
        /// <summary>
        /// Sixteen per-setting keys, suffixes 0 through 15. Each value is the property name with
        /// its underscores removed.
        /// </summary>
        public static string Current_Dipswitch_Setting_0 { get { return "CurrentDipswitchSetting0"; } }
        public static string Current_Dipswitch_Setting_1 { get { return "CurrentDipswitchSetting1"; } }
        public static string Current_Dipswitch_Setting_2 { get { return "CurrentDipswitchSetting2"; } }
        public static string Current_Dipswitch_Setting_3 { get { return "CurrentDipswitchSetting3"; } }
        public static string Current_Dipswitch_Setting_4 { get { return "CurrentDipswitchSetting4"; } }
        public static string Current_Dipswitch_Setting_5 { get { return "CurrentDipswitchSetting5"; } }
        public static string Current_Dipswitch_Setting_6 { get { return "CurrentDipswitchSetting6"; } }
        public static string Current_Dipswitch_Setting_7 { get { return "CurrentDipswitchSetting7"; } }
        public static string Current_Dipswitch_Setting_8 { get { return "CurrentDipswitchSetting8"; } }
        public static string Current_Dipswitch_Setting_9 { get { return "CurrentDipswitchSetting9"; } }
        public static string Current_Dipswitch_Setting_10 { get { return "CurrentDipswitchSetting10"; } }
        public static string Current_Dipswitch_Setting_11 { get { return "CurrentDipswitchSetting11"; } }
        public static string Current_Dipswitch_Setting_12 { get { return "CurrentDipswitchSetting12"; } }
        public static string Current_Dipswitch_Setting_13 { get { return "CurrentDipswitchSetting13"; } }
        public static string Current_Dipswitch_Setting_14 { get { return "CurrentDipswitchSetting14"; } }
        public static string Current_Dipswitch_Setting_15 { get { return "CurrentDipswitchSetting15"; } }
    }
}
