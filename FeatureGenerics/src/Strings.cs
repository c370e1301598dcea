namespace FeatureGenerics
{
    /// <summary>
    /// Texts this part shows itself: error titles, the enabled item and parameter range messages.
    /// </summary>
    internal static class Strings
    {
        internal static string Error => "Error";

        internal static string Control_FeatureId_Empty => "Feature ID is empty";

        internal static string Feature_Menu_Enabled => "Enabled";

        /// <summary>{0} parameter name, {1} maximum.</summary>
        internal static string ValueAboveMaximum => "{0} must not be greater than {1}.";

        /// <summary>{0} parameter name, {1} minimum.</summary>
        internal static string ValueBelowMinimum => "{0} must not be less than {1}.";

        /// <summary>{0} parameter name, {1} maximum length.</summary>
        internal static string TextAboveMaximumLength => "{0} must not be longer than {1} characters.";

        /// <summary>{0} parameter name, {1} minimum length.</summary>
        internal static string TextBelowMinimumLength => "{0} must be at least {1} characters long.";

        /// <summary>{0} parameter name, {1} maximum, {2} minimum.</summary>
        internal static string MaximumBelowMinimum => "The maximum of {0} ({1}) is less than its minimum ({2}).";
    }
}
