namespace FeatureEcoFactoryLink
{
    /// <summary>
    /// Texts of the EcoFactoryLink feature: the readable names of its two parameters and the
    /// message for a luminaire that is not in the list.
    /// </summary>
    internal static class Strings
    {
        internal static string LocalizedTextFirst => "Luminaire";

        internal static string LocalizedTextSecond => "Luminaire version";

        internal static string LocalizedTextThird => "The selected luminaire and version are not in the list of luminaires.";
    }
}
