namespace ArtNetCommunicationLibrary
{
    /// <summary>
    /// Texts of the ArtNet communication handler.
    /// </summary>
    internal static class ArtNetCommHandlerStrings
    {
        internal static string ArtNetCommHandler_UnknownEnumValue => "Unknown enum value.";

        internal static string ArtNetCommHandler_Application => "Art-Net";

        internal static string ArtNetCommHandler_SearchingNodes => "Searching Art-Net nodes...";

        internal static string ArtNetCommHandler_SearchingFixtures => "Searching RDM fixtures...";
    }
}
