namespace FeatureDiagnostics
{
    /// <summary>
    /// Texts this part shows itself: value placeholders, flag texts, formats and parameter names.
    /// </summary>
    internal static class Strings
    {
        /// <summary>Shown for a value whose raw type the formatter cannot show.</summary>
        internal static string ResourceText1 => "Unsupported value";

        internal static string ResourceText2 => "Internal control gear reference temperature";

        internal static string ResourceText3 => "Rated median useful life of luminaire";

        internal static string ResourceText4 => "Rated median useful light source starts";

        /// <summary>{0} lower bound, {1} upper bound of a histogram bin.</summary>
        internal static string ResourceText5 => "{0} - {1}";

        /// <summary>A flag that is not set.</summary>
        internal static string ResourceText6 => "No";

        /// <summary>A value that is temporarily unavailable or not read.</summary>
        internal static string ResourceText7 => "Temporarily unavailable";

        /// <summary>A value the device does not have.</summary>
        internal static string ResourceText8 => "Unavailable";

        /// <summary>{0} hours, {1} minutes, {2} seconds.</summary>
        internal static string ResourceText9 => "{0}:{1:00}:{2:00}";

        /// <summary>A flag that is set.</summary>
        internal static string ResourceText10 => "Yes";

        /// <summary>Between a value and its unit.</summary>
        internal static string Separator => " ";

        /// <summary>Number format; {0} number of decimal digits.</summary>
        internal static string NumberFormat => "F{0}";

        internal static string Featurediagnostics_Object_Is_Not_Of_Correct_Type => "Object is not of the correct type.";
    }
}
