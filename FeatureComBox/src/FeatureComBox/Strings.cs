namespace FeatureComBox
{
    /// <summary>
    /// Readable names of the read-only ComBox parameters.
    /// </summary>
    internal static class Strings
    {
        internal static string CtcId => "CTC ID";

        internal static string CommercialDesignation10Nc => "Commercial designation 10NC";

        internal static string CommercialDesignationLlc => "Commercial designation LLC";

        internal static string SwVersion => "Software version";

        internal static string ModemHwSwVersion => "Modem hardware/software version";

        internal static string IvComBoxSwitchingOutOfAllowedRange => "IvComBoxSwitchingOutOfAllowedRange";
    }
}
