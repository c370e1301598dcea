namespace LordeMex.UISettings
{
    /// <summary>
    /// Texts of the widgets, named W_[area]_[text]; each returns the English text its name reads.
    /// </summary>
    internal static class Loc
    {
        /// <summary>
        /// Header of a table column that names the item of a row.
        /// </summary>
        internal static string W_UI_Couple => "Couple";

        /// <summary>
        /// Header of a table column that holds the value of a row.
        /// </summary>
        internal static string W_UI_Value => "Value";

        /// <summary>
        /// Title of a group box around a table of values.
        /// </summary>
        internal static string W_FUN_GenericTable => "Generic table";
    }
}
