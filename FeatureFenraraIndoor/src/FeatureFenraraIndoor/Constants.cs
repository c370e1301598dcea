namespace FeatureFenraraIndoor
{
    /// <summary>
    /// Temperature bounds of the LED light engine path of the indoor schedule validator.
    /// </summary>
    internal static class Constants
    {
        internal static class LightEngine
        {
            // no file gives these limits; each is the full range of its value
            // The range is the temperature window of FENRARAIndoorViewModelData; the nominal
            // temperature, a default with no value, is the minimum.
            internal const int MIN_START_STOP_DIM_TEMPERATURE = FENRARAIndoorViewModelData.MIN_TEMP;
            internal const int MAX_START_DIM_TEMPERATURE_DMA = FENRARAIndoorViewModelData.MAX_TEMP;
            internal const int NOM_TEMP = FENRARAIndoorViewModelData.MIN_TEMP;
        }
    }
}
