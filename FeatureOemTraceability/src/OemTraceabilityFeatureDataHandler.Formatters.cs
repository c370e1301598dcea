/*
 * Converts the additional info between the model and its text or device bytes, all as ASCII. Byte
 * saves pad with NUL to the model's length; both loads strip NULs and reset the model's format
 * identifier to 0.
 */
using FeatureOemTraceability;
using System.Text;

/// <summary>
/// Converts the additional info between its text form, its device form and the view model.
/// </summary>
internal class AdditionalInfoCodec : TraceabilityFormat
{
    private const ushort CURRENT_FORMAT = 0;

    public override string SaveToText(OemTraceabilityViewModelData model)
    {
        return model.AdditionalInfo.Value;
    }

    public override void LoadFromBytes(byte[] input, OemTraceabilityViewModelData model)
    {
        CopyFormats(input, model);
    }

    public override void LoadFromText(string input, OemTraceabilityViewModelData model)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(input);
        CopyFormats(bytes, model);
    }

    public override byte[] SaveToBytes(OemTraceabilityViewModelData model)
    {
        // PadRight only lengthens, so with length 8, "12-3" gives four NULs and 8 bytes; a longer
        // value stays unpadded.
        return Encoding.ASCII.GetBytes(model.AdditionalInfo.Value.PadRight(model.AdditionalInfoLength, '\0'));
    }

    private static void CopyFormats(byte[] input, OemTraceabilityViewModelData model)
    {
        // Overwrites any identifier read before, so loaded data always reports the current format.
        model.FormatIdentifier.Value = CURRENT_FORMAT;

        model.AdditionalInfo.Value = Encoding.ASCII.GetString(input).Trim('\0');
    }
}
