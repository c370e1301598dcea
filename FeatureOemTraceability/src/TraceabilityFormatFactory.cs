/// <summary>
/// Static class in charge of instantiating formatter classes
/// </summary>
internal static class TraceabilityFormatFactory
{
    /// <summary>
    /// Instantiates the formatter according to the format identifier.
    /// </summary>
    /// <param name="formatIdentifier">Identifies the implementation of the serial number to use</param>
    /// <returns>Instance implementing the correct formatter</returns>
    internal static TraceabilityFormat CreateFormat(ushort formatIdentifier)
    {
        // Any identifier other than 1, 38 or 3, including zero, falls back to AdditionalInfoCodec
        // instead of failing, so an unknown format still yields a formatter.
        switch (formatIdentifier)
        {
            case 1:
                return new OemTraceabilitySerializer();

            case 38:
                return new OemTraceabilityCodec();

            case 3:
                return new OemTraceabilityCodec2();

            default:
                return new AdditionalInfoCodec();
        }
    }
}
