using FeatureOemTraceability;

/// <summary>
/// Base class for the serial number formats
/// </summary>
internal abstract class TraceabilityFormat : TraceabilityFormatBase
{

    /// <summary>
    /// Character used to fill unused positions in fixed-width fields; being the null character, it
    /// never collides with printable serial number text.
    /// </summary>
    protected const char PADDING_CHARACTER = '\0';

    /// <summary>
    /// Parses the fields from the machine serial number
    /// </summary>
    /// <param name="input">Homogenized machine serial number</param>
    /// <param name="model">View model</param>
    public abstract void LoadFromText(string input, FeatureOemTraceability.OemTraceabilityViewModelData model);

    /// <summary>
    /// Builds the machine serial number
    /// </summary>
    /// <param name="model">View model</param>
    /// <returns>Machine serial number</returns>

    public abstract string SaveToText(FeatureOemTraceability.OemTraceabilityViewModelData model);

    /// <summary>
    /// Parses the fields from the medical serial number
    /// </summary>
    /// <param name="input">Homogenized medical serial number</param>
    /// <param name="model">View model</param>
    public abstract void LoadFromBytes(byte[] input, FeatureOemTraceability.OemTraceabilityViewModelData model);

    /// <summary>
    /// Builds the medical serial number
    /// </summary>
    /// <param name="model">View model</param>
    /// <returns>Medical serial number</returns>
    public abstract byte[] SaveToBytes(FeatureOemTraceability.OemTraceabilityViewModelData model);
}
