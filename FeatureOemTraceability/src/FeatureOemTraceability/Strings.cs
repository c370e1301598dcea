namespace FeatureOemTraceability
{
    /// <summary>
    /// Hints and validation texts of the OEM traceability view model.
    /// </summary>
    internal static class Strings
    {
        /// <summary>Hint of the GTIN field.</summary>
        internal static string ParameterHintOemGtin => "Global trade item number of the luminaire.";

        /// <summary>Hint of the identification number field.</summary>
        internal static string ParameterHintOemIdNumber => "Identification number of the luminaire.";

        /// <summary>Hint of the format identifier field.</summary>
        internal static string ParameterHintOemFormatIdentifier => "Format of the traceability data.";

        /// <summary>Hint of the additional info field.</summary>
        internal static string ParameterHintOemAdditionalInfo => "Additional information of the luminaire.";

        /// <summary>Hint of the luminaire color fields.</summary>
        internal static string ParameterHintOemLuminaireColor => "Color of the luminaire.";

        /// <summary>The GTIN has the wrong length, or the identification number is no number.</summary>
        internal static string ValueNotValid => "The value is not valid.";

        /// <summary>The GTIN holds characters other than digits.</summary>
        internal static string OnlyDigitsAllowed => "Only digits are allowed.";

        /// <summary>The date of manufacture does not match the first format.</summary>
        internal static string dateOfManufacture_Format1_InvalidMessage => "The date of manufacture is not valid for this format.";

        /// <summary>The date of manufacture does not match the second format.</summary>
        internal static string dateOfManufacture_Format2_InvalidMessage => "The date of manufacture is not valid for this format.";

        /// <summary>The product identifier is longer than its maximum.</summary>
        internal static string productIdentifier_Length_InvalidMessage => "The product identifier is too long.";

        /// <summary>The identification number is no unsigned number.</summary>
        internal static string InvalidHexStringCharacter => "The identification number holds an invalid character.";
    }
}
