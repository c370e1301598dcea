namespace FeatureFenraraIndoor
{
    /// <summary>
    /// Script ids of the FENRARA indoor and lite plug-ins. No file gives their text; each is its
    /// own name (see the README's "Values that no file gives").
    /// </summary>
    internal static class FeatureScriptCommands
    {
        internal const string MTPI_SET_LED_ENGINE_ON = "MTPI_SET_LED_ENGINE_ON";
        internal const string MTPI_SET_LED_ENGINE_BLOCK = "MTPI_SET_LED_ENGINE_BLOCK";
        internal const string MTPI_SET_PRODUCT_TYPE = "MTPI_SET_PRODUCT_TYPE";
        internal const string MTPI_GET_LEDLIGHTENGINESENABLED = "MTPI_GET_LEDLIGHTENGINESENABLED";
        internal const string MTPI_SET_LEDLIGHTENGINESENABLED = "MTPI_SET_LEDLIGHTENGINESENABLED";
        internal const string MTPL_SET_FIRST_LEVELFAST_SECTOR = "MTPL_SET_FIRST_LEVELFAST_SECTOR";
    }
}
