/// <summary>
/// Root of the serial number formats; the conversions themselves are declared by TraceabilityFormat.
/// </summary>
internal abstract class TraceabilityFormatBase
{
}
