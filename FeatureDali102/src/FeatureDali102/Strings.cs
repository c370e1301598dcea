namespace FeatureDali102
{
    /// <summary>
    /// Texts of the DALI 102 feature: the feature's name, the readable names of its parameters
    /// and the messages of its validator.
    /// </summary>
    internal static class Strings
    {
        internal static string Dali102Feature => "DALI 102";

        internal static string LocalizedMessage01 => "Extended fade time base";

        internal static string LocalizedMessage02 => "Extended fade time multiplier";

        internal static string LocalizedMessage03 => "Fade rate";

        internal static string LocalizedMessage04 => "Fade time";

        internal static string LocalizedMessage05 => "Gear groups";

        internal static string LocalizedMessage06 => "The operating mode is below its minimum.";

        internal static string LocalizedMessage07 => "The short address is above its maximum.";

        internal static string LocalizedMessage08 => "Max level";

        internal static string LocalizedMessage09 => "The max level must not be below the min level.";

        internal static string LocalizedMessage10 => "Min level";

        internal static string LocalizedMessage11 => "The min level must not be above the max level.";

        internal static string LocalizedMessage12 => "Operating mode";

        internal static string LocalizedMessage13 => "Power on level";

        internal static string LocalizedMessage14 => "Scene 0";

        internal static string LocalizedMessage15 => "Scene 1";

        internal static string LocalizedMessage16 => "Scene 10";

        internal static string LocalizedMessage17 => "Scene 11";

        internal static string LocalizedMessage18 => "Scene 12";

        internal static string LocalizedMessage19 => "Scene 13";

        internal static string LocalizedMessage20 => "Scene 14";

        internal static string LocalizedMessage21 => "Scene 15";

        internal static string LocalizedMessage22 => "Scene 2";

        internal static string LocalizedMessage23 => "Scene 3";

        internal static string LocalizedMessage24 => "Scene 4";

        internal static string LocalizedMessage25 => "Scene 5";

        internal static string LocalizedMessage26 => "Scene 6";

        internal static string LocalizedMessage27 => "Scene 7";

        internal static string LocalizedMessage28 => "Scene 8";

        internal static string LocalizedMessage29 => "Scene 9";

        internal static string LocalizedMessage30 => "Short address";

        internal static string LocalizedMessage31 => "System failure level";
    }
}
