using System;
using System.Linq;
using System.Text;

using FeatureOemTraceability;

using Utility;

/// <summary>
/// Provides methods for setting and processing oem traceability parameters.
/// </summary>
internal class OemTraceabilityCodec2 : OemTraceabilitySerializer
{
    /// <summary>
    /// Parses hex text into bytes, then decodes them with the same layout as LoadFromBytes, so text
    /// and byte input give the same model.
    /// </summary>
    public override void LoadFromText(string input, OemTraceabilityViewModelData model)
    {
        //// Parse input string and perform conversion
        byte[] inputBytes = Conversion.ParseHexStringToByteArray(input);
        DecodeBytes(inputBytes, model);
    }

    /// <summary>
    /// The date flag comes from CodeSource.qj(3) != 0 here and from CodeSource.qj(2) != 0 in
    /// SaveToBytes, so text and byte output can treat a dynamic date differently.
    /// </summary>
    public override string SaveToText(OemTraceabilityViewModelData model)
    {
        //// Convert to bytes
        byte[] outputBytes = this.CustomConvertToBytes(model, CodeSource.qj(3) != 0);
        return Conversion.ParseByteArrayToHexString(outputBytes);
    }

    public override void LoadFromBytes(byte[] input, OemTraceabilityViewModelData model)
    {
        //// Perform conversion
        DecodeBytes(input, model);
    }

    public override byte[] SaveToBytes(OemTraceabilityViewModelData model)
    {
        //// Perform conversion
        return this.CustomConvertToBytes(model, CodeSource.qj(2) != 0);
    }

    /// <summary>
    /// Interprets the input bytes of a device and returns the corresponding parameter values
    /// </summary>
    /// <param name="input">Input bytes</param>
    /// <param name="model">Output parameters</param>
    internal static void DecodeBytes(byte[] input, OemTraceabilityViewModelData model)
    {
        // The date is decoded first and on its own, because both date bytes holding the
        // not-applicable marker must become an empty date rather than numbers.
        DecodeManufactureDate(input, model);

        //// Copy from bytes to model
        model.Cri.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(7)).Take(CodeSource.qj(3)).ToArray());
        // Two-byte fields are read back with the same helper used for single bytes, so the byte
        // order chosen in EncodeBytes must match what ReadUnsignedInt expects.
        model.MaxAcMainsVoltage.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(11)).Take(CodeSource.qj(6)).ToArray());
        model.NominalLightOutput.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(13)).Take(CodeSource.qj(5)).ToArray());
        model.MinAcMainsVoltage.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(4)).Take(CodeSource.qj(6)).ToArray());
        model.Cct.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(9)).Take(CodeSource.qj(6)).ToArray());
        // Text fields are read from fixed offsets with fixed lengths, so text longer than its slot
        // on encode would overrun the next field.
        model.LuminaireIdentification.Value = ReadAsciiText(input.Skip(CodeSource.qj(24)).Take(CodeSource.qj(29)).ToArray());
        model.NominalInputPower.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(6)).Take(CodeSource.qj(6)).ToArray());
        model.DistributionType.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(15)).Take(CodeSource.qj(3)).ToArray());
        model.LuminaireColor.Value = ReadAsciiText(input.Skip(CodeSource.qj(27)).Take(CodeSource.qj(28)).ToArray());
        model.PowerMinDimLevel.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(0)).Take(CodeSource.qj(6)).ToArray());

        // Additional info is read only when its maximum length exceeds the threshold, and it takes
        // every byte from its offset to the end of the input.
        if (Convert.ToInt32(model.AdditionalInfo.Max) > CodeSource.qj(2))
        {
            model.AdditionalInfo.Value = ReadAsciiText(input.Skip(CodeSource.qj(30)).ToArray());
        }
    }

    /// <summary>
    /// Sets output bytes with corresponding values in the model
    /// </summary>
    /// <param name="outputBytes">Output bytes</param>
    /// <param name="model">Input parameters</param>
    /// <param name="toFeatureFile">If true a dynamic date is left empty for the feature file generation</param>
    internal void EncodeBytes(ref byte[] outputBytes, OemTraceabilityViewModelData model, bool toFeatureFile)
    {
        // The date is written before the other fields; the other fields use different offsets and
        // do not overwrite the two date bytes.
        EncodeManufactureDate(ref outputBytes, model, toFeatureFile);

        //// Set remaining values to bytes
        SetByte(Convert.ToByte(model.Cri.Value), CodeSource.qj(7), ref outputBytes);
        CopyWithEndianness(EncodeAscii(model.LuminaireColor.Value), CodeSource.qj(27), ref outputBytes, CodeSource.qj(2) != 0);
        CopyWithEndianness(BitConverter.GetBytes(Convert.ToUInt16(model.MaxAcMainsVoltage.Value)), CodeSource.qj(11), ref outputBytes, CodeSource.qj(3) != 0);
        SetByte(Convert.ToByte(model.DistributionType.Value), CodeSource.qj(15), ref outputBytes);
        CopyWithEndianness(BitConverter.GetBytes(Convert.ToUInt16(model.Cct.Value)), CodeSource.qj(9), ref outputBytes, CodeSource.qj(3) != 0);
        CopyWithEndianness(Encoding.ASCII.GetBytes(model.LuminaireIdentification.Value), CodeSource.qj(24), ref outputBytes, CodeSource.qj(2) != 0);
        CopyWithEndianness(BitConverter.GetBytes(Convert.ToUInt16(model.NominalInputPower.Value)), CodeSource.qj(6), ref outputBytes, CodeSource.qj(3) != 0);
        // Light output is converted as a 32-bit value and only its first bytes are kept, so values
        // that need the dropped bytes are silently cut.
        CopyWithEndianness(BitConverter.GetBytes(Convert.ToUInt32(model.NominalLightOutput.Value)).Take(CodeSource.qj(5)).ToArray(), CodeSource.qj(13), ref outputBytes, CodeSource.qj(3) != 0);
        CopyWithEndianness(BitConverter.GetBytes(Convert.ToUInt16(model.MinAcMainsVoltage.Value)), CodeSource.qj(4), ref outputBytes, CodeSource.qj(3) != 0);
        CopyWithEndianness(BitConverter.GetBytes(Convert.ToUInt16(model.PowerMinDimLevel.Value)), CodeSource.qj(0), ref outputBytes, CodeSource.qj(3) != 0);
    }

    /// <summary>
    /// Sets the year and week of manufacture in the output bytes
    /// </summary>
    /// <param name="outputBytes">Output bytes</param>
    /// <param name="model">Input parameters</param>
    /// <param name="toFeatureFile">If true a dynamic date is left empty for the feature file generation</param>
    private static void EncodeManufactureDate(ref byte[] outputBytes, OemTraceabilityViewModelData model, bool toFeatureFile)
    {
        //// Initialize variables
        byte yearIdentifier;
        byte weeksIdentifier;
        string date;

        // A fixed date uses the entered text; a dynamic date uses the current timestamp, except
        // for feature file output where it stays empty so it can be filled in later.
        if (!model.UseDynamicDateIndicator.Value)
        {
            date = model.LuminaireDateOfManufacture.Value.Trim();
        }
        else if (!toFeatureFile)
        {
            //// Set date in accordance to time for test.
            date = TimestampFormatter.FormatCurrentTimestamp();
        }
        else
        {
            date = string.Empty;
        }

        //// If date has not been provided, then interpret as not applicable.
        if (string.IsNullOrEmpty(date))
        {
            // An empty date writes the same marker to both the year and week bytes, and
            // DecodeManufactureDate turns that pair back into an empty date.
            SetByte((byte)CodeSource.qj(17), CodeSource.qj(2), ref outputBytes);
            SetByte((byte)CodeSource.qj(17), CodeSource.qj(3), ref outputBytes);
            return;
        }

        // Year and week are fixed-width substrings of the date text, so a shorter or non-numeric
        // string throws here instead of being rejected.
        yearIdentifier = Convert.ToByte(date.Substring(CodeSource.qj(2), CodeSource.qj(6)));
        weeksIdentifier = Convert.ToByte(date.Substring(CodeSource.qj(6), CodeSource.qj(6)));

        SetByte(yearIdentifier, CodeSource.qj(2), ref outputBytes);
        SetByte(weeksIdentifier, CodeSource.qj(3), ref outputBytes);
    }

    /// <summary>
    /// Reads the year and week of manufacture from the input bytes
    /// </summary>
    /// <param name="input">Input bytes</param>
    /// <param name="model">Output parameters</param>
    private static void DecodeManufactureDate(byte[] input, OemTraceabilityViewModelData model)
    {
        int dateIdentifier = ReadUnsignedInt(input.Skip(CodeSource.qj(2)).Take(CodeSource.qj(3)).ToArray());
        int weeksIdentifier = ReadUnsignedInt(input.Skip(CodeSource.qj(3)).Take(CodeSource.qj(3)).ToArray());
        string year;
        string week;

        // Only when both bytes hold the marker is the whole date empty; if just one does, only
        // that part is left blank and padded.
        if (dateIdentifier == CodeSource.qj(17) && weeksIdentifier == CodeSource.qj(17))
        {
            model.LuminaireDateOfManufacture.Value = string.Empty;
            return;
        }

        if (dateIdentifier != CodeSource.qj(17))
        {
            year = dateIdentifier.ToString();
        }
        else
        {
            year = string.Empty;
        }

        if (weeksIdentifier != CodeSource.qj(17))
        {
            week = weeksIdentifier.ToString();
        }
        else
        {
            week = string.Empty;
        }

        // Each part is left-padded to a fixed width, so single-digit values come back at the same
        // width that EncodeManufactureDate slices.
        model.LuminaireDateOfManufacture.Value = year.PadLeft(CodeSource.qj(6), (char)CodeSource.qj(8)) + week.PadLeft(CodeSource.qj(6), (char)CodeSource.qj(8));
    }

    /// <summary>
    /// Builds the output bytes from the parameter values.
    /// </summary>
    /// <param name="model">Input parameters</param>
    /// <param name="toFeatureFile">If true a dynamic date is left empty for the feature file generation</param>
    /// <returns>Output bytes</returns>
    private byte[] CustomConvertToBytes(OemTraceabilityViewModelData model, bool toFeatureFile = true)
    {
        //// Initialize byte array of appropriate length
        byte[] outputBytes = new byte[model.AdditionalInfoLength];

        //// Copy from model to byte array
        this.EncodeBytes(ref outputBytes, model, toFeatureFile);

        //// Copy additional info
        if (Convert.ToInt32(model.AdditionalInfo.Max) > CodeSource.qj(2))
        {
            // Additional info goes into the array sized by AdditionalInfoLength, after the fixed
            // fields, and only when the same maximum-length condition used by DecodeBytes holds.
            CopyWithEndianness(Encoding.ASCII.GetBytes(model.AdditionalInfo.Value), CodeSource.qj(30), ref outputBytes, CodeSource.qj(2) != 0);
        }

        //// Return byte array
        return outputBytes;
    }
}
