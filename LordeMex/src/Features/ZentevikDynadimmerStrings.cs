namespace LordeMex.Features
{
    /// <summary>
    /// Texts of the Dynadimmer table controls and the location dialog. LordeMex ships no resource
    /// file for them, so each text reads as its own name.
    /// </summary>
    internal static class ZentevikDynadimmerStrings
    {
        internal static string DynadimmerForm_AddBtn => "DynadimmerForm_AddBtn";

        internal static string DynadimmerForm_CustomCalculationBtn => "DynadimmerForm_CustomCalculationBtn";

        internal static string DynadimmerForm_DeleteBtn => "DynadimmerForm_DeleteBtn";

        internal static string DynadimmerForm_New => "DynadimmerForm_New";

        internal static string mbw => "mbw";

        internal static string mbx => "mbx";

        internal static string mby => "mby";

        internal static string mbz => "mbz";

        internal static string mca => "mca";

        internal static string mcb => "mcb";

        internal static string mcc => "mcc";

        internal static string mcd => "mcd";

        internal static string mce => "mce";

        internal static string mcf => "mcf";

        internal static string mcg => "mcg";

        internal static string mch => "mch";

        internal static string mci => "mci";

        internal static string mcj => "mcj";

        internal static string mck => "mck";

        internal static string mcl => "mcl";
    }
}
