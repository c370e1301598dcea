using CommLayerInterface;

namespace ArtNetCommunicationLibrary
{
    /// <summary>
    /// Creates the ArtNet communication handler.
    /// </summary>
    public static class ArtNetCommunicationFactory
    {
        /// <summary>
        /// A handler sending to the address and ports of the program's settings (see ArtNetSettings).
        /// </summary>
        public static ICommHandler CreateArtNetCommunicationHandler()
        {
            return new ArtNetCommHandler(ArtNetSettings.FromAppSettings());
        }
    }
}
