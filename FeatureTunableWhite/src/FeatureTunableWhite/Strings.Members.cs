namespace FeatureTunableWhite
{
    /// <summary>
    /// The entries of the string resources that the defaults, the utility and the validator use
    /// besides those above; each gives its own name as text.
    /// </summary>
    internal partial class Strings
    {
        internal static string TW_ConfigurationByXY => "TW_ConfigurationByXY";
        internal static string TW_ConfigurationByTC => "TW_ConfigurationByTC";
        internal static string TW_LightOutputOverTcConstants => "TW_LightOutputOverTcConstants";
        internal static string TW_LightOutputOverTcFlexibility => "TW_LightOutputOverTcFlexibility";
        internal static string TW_FeatureFriendlyName => "TW_FeatureFriendlyName";
        internal static string InvalidRadioButtonConfigurationError => "InvalidRadioButtonConfigurationError";
    }
}
