/*
 * Converts the OEM traceability model to and from a byte image, either as raw bytes or as hex text
 * through Conversion. The base class's ReadFeatureFields and WriteFields handle the shared fields.
 * This class adds two ASCII text fields at fixed offsets and, when AdditionalInfo.Max allows it,
 * an ASCII block at a further offset. Loading and saving use the same offsets, so changing one
 * side needs the same change on the other.
 */
using System;
using System.Linq;
using System.Text;
using FeatureOemTraceability;
using Utility;

class OemTraceabilityCodec : OemTraceabilitySerializer
{
    public override void LoadFromText(string input, OemTraceabilityViewModelData model)
    {
        byte[] inputBytes = Conversion.ParseHexStringToByteArray(input);
        ParseModelFromByteArray(inputBytes, model);
    }

    public override string SaveToText(OemTraceabilityViewModelData model)
    {
        return Conversion.ParseByteArrayToHexString(ConvertModelToByteArray(model));
    }

    public override void LoadFromBytes(byte[] input, OemTraceabilityViewModelData model)
    {
        ParseModelFromByteArray(input, model);
    }

    public override byte[] SaveToBytes(OemTraceabilityViewModelData model)
    {
        return ConvertModelToByteArray(model);
    }

    private static void ParseModelFromByteArray(byte[] input, OemTraceabilityViewModelData model)
    {
        ReadFeatureFields(input, model);
        // Each text field is read as a fixed-length window and trimmed of NUL padding, since a new
        // char array holds only '\0'.
        model.ServiceTag.Value =
            Encoding.ASCII.GetString(
                input.Skip(CodeSource.qj(20)).Take(CodeSource.qj(23)).ToArray()).Trim(new char[CodeSource.qj(3)]);

        model.LuminaireDesignation.Value =
            Encoding.ASCII.GetString(
                input.Skip(CodeSource.qj(24)).Take(CodeSource.qj(25)).ToArray()).Trim(new char[CodeSource.qj(3)]);

        // If AdditionalInfo.Max is not above the threshold, the additional block is not read and
        // AdditionalInfo.Value keeps its previous value.
        if (Convert.ToInt32(model.AdditionalInfo.Max) <= CodeSource.qj(2))
        {
            return;
        }

        model.AdditionalInfo.Value = ReadAsciiText(input.Skip(CodeSource.qj(26)).ToArray());
    }

    private byte[] ConvertModelToByteArray(OemTraceabilityViewModelData model)
    {
        // Every field is copied into this one buffer, so AdditionalInfoLength bounds the whole
        // image.
        byte[] data = new byte[model.AdditionalInfoLength];
        WriteFields(ref data, model);
        CopyWithEndianness(Encoding.ASCII.GetBytes(model.ServiceTag.Value), CodeSource.qj(20), ref data, CodeSource.qj(2) != 0);
        CopyWithEndianness(Encoding.ASCII.GetBytes(model.LuminaireDesignation.Value), CodeSource.qj(24), ref data, CodeSource.qj(2) != 0);
        // Mirrors the check in ParseModelFromByteArray, so the additional block is written only
        // when it would also be read back.
        if (Convert.ToInt32(model.AdditionalInfo.Max) <= CodeSource.qj(2))
        {
            return data;
        }

        CopyWithEndianness(Encoding.ASCII.GetBytes(model.AdditionalInfo.Value), CodeSource.qj(26), ref data, CodeSource.qj(2) != 0);
        return data;
    }
}
