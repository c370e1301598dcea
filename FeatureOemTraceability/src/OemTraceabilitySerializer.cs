using FeatureOemTraceability;
using System;
using System.Collections;
using System.Linq;
using System.Text;
using Utility;

/// <summary>
/// Implements the conversion between the byte[] and a string pass by the C++ layer.
/// </summary>
internal class OemTraceabilitySerializer : TraceabilityFormat
{
    /// <summary>
    /// Converts the specified input.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <param name="model">The model.</param>
    public override void LoadFromText(string input, OemTraceabilityViewModelData model)
    {
        byte[] bytesArray = Conversion.ParseHexStringToByteArray(input);
        ReadAllFields(bytesArray, model);
    }

    /// <summary>
    /// Converts the specified model.
    /// </summary>
    /// <param name="model">The model.</param>
    /// <returns>
    /// The model as a hexadecimal string.
    /// </returns>
    public override string SaveToText(OemTraceabilityViewModelData model)
    {
        return Conversion.ParseByteArrayToHexString(this.BuildBytes(model));
    }

    /// <summary>
    /// Converts the specified byte array to View Model.
    /// </summary>
    /// <param name="input">The byte array</param>
    /// <param name="model">The view model.</param>
    public override void LoadFromBytes(byte[] input, OemTraceabilityViewModelData model)
    {
        ReadAllFields(input, model);
    }

    /// <summary>
    /// Converts the specified model to byte[].
    /// </summary>
    /// <param name="model">The model.</param>
    /// <returns>
    /// The model in byte[] format.
    /// </returns>
    public override byte[] SaveToBytes(OemTraceabilityViewModelData model)
    {
        return this.BuildBytes(model, false);
    }

    /// <summary>
    /// Reverses the byte order if requested and writes the contents into output from the given location.
    /// </summary>
    /// <param name="input">The input byte array to write to the output byte array</param>
    /// <param name="location">The first index of the output byte array to start writing the input byte array to</param>
    /// <param name="output">The output byte array to write to from the specified location in the function</param>
    /// <param name="reverse">If true, the bytes of the input are reversed. Else, the byte array is directly written</param>
    internal static void CopyWithEndianness(byte[] input, int location, ref byte[] output, bool reverse = true)
    {
        // reversedBytes is the same array as input, so reversing it also reverses the caller's
        // array; pass a fresh array each time.
        byte[] reversedBytes = input;

        // BitConverter yields host order, so on little endian hosts the bytes are flipped to put
        // the most significant byte first; reverse set to false keeps text and date bytes in the
        // order given.
        if (BitConverter.IsLittleEndian && reverse)
        {
            Array.Reverse(reversedBytes);
        }

        // A value of other than two bytes written at this offset keeps only the bytes after the
        // first two, so a four byte light output lands as its low order part in the slot
        // ReadFeatureFields reads back with the same width.
        if (location == CodeSource.qj(9) && input.Length != CodeSource.qj(6))
        {
            for (int i = 0; i < reversedBytes.Length - CodeSource.qj(6); i++)
            {
                output[location + i] = reversedBytes[i + CodeSource.qj(6)];
            }

            return;
        }

        // No bounds check is made here; an input longer than the space left in output throws
        // IndexOutOfRangeException, and a shorter one leaves the rest of the field as it was.
        for (int i = 0; i < reversedBytes.Length; i++)
        {
            output[location + i] = reversedBytes[i];
        }
    }

    /// <summary>
    /// Builds the byte array from the active values in the model
    /// </summary>
    /// <param name="model">The model to extract the values from</param>
    /// <param name="toFeatureFile">If true, a dynamic date is left empty</param>
    /// <returns>The active values encoded to a byte array</returns>
    private byte[] BuildBytes(OemTraceabilityViewModelData model, bool toFeatureFile = true)
    {
        // The buffer length comes from the model, so every offset written below must fall inside
        // AdditionalInfoLength or the write throws.
        byte[] outputBytes = new byte[model.AdditionalInfoLength];

        // Fixed numeric fields are written first and the free text last, so text longer than its
        // slot runs into later bytes rather than earlier ones.
        this.WriteFields(ref outputBytes, model);

        WriteLuminaireFields(ref outputBytes, model, toFeatureFile);

        // Additional info fills from its offset to the end of the buffer; any unused tail stays
        // zero and is trimmed off again by ReadAsciiText.
        CopyWithEndianness(Encoding.ASCII.GetBytes(model.AdditionalInfo.Value), CodeSource.qj(18), ref outputBytes, false);

        return outputBytes;
    }

    #region Parse A2

    /// <summary>
    /// Extracts the int value for an array of bytes
    /// </summary>
    /// <param name="input">Array of bytes</param>
    /// <returns>The value for the array of bytes</returns>
    protected static int ReadUnsignedInt(byte[] input)
    {
        // The length of the slice chooses the width: two and three byte fields are read most
        // significant byte first, any other length returns only the first byte.
        if (input.Length == CodeSource.qj(6))
        {
            return (input[0] << CodeSource.qj(11)) + input[1];
        }

        if (input.Length == CodeSource.qj(5))
        {
            return (input[0] << CodeSource.qj(15)) | (input[1] << CodeSource.qj(11)) | input[CodeSource.qj(6)];
        }

        return input[0];
    }

    #endregion Parse A2

    /// <summary>
    /// Converts the byte array to a string
    /// </summary>
    /// <param name="input">The input array</param>
    /// <returns>The input array as a string</returns>
    protected static string ReadAsciiText(byte[] input)
    {
        // Only NUL characters are trimmed, so zero padding in a fixed width text field vanishes
        // while spaces are kept.
        return Encoding.ASCII.GetString(input).Trim(new char[] { '\0' });
    }

    #region Write A2

    /// <summary>
    /// Converts the string to a byte array
    /// </summary>
    /// <param name="input">The input string</param>
    /// <returns>The byte array with the bytes of the string</returns>
    protected static byte[] EncodeAscii(string input)
    {
        return Encoding.ASCII.GetBytes(input);
    }

    /// <summary>
    /// Writes a byte to a specific location of an output byte array
    /// </summary>
    /// <param name="input">The input byte</param>
    /// <param name="location">The location to write the input to in the output byte</param>
    /// <param name="output">The output byte array.</param>
    protected static void SetByte(byte input, int location, ref byte[] output)
    {
        output[location] = input;
    }

    #endregion Write A2

    #region Write A3

    /// <summary>
    /// Converts the date string to a big endian two byte value
    /// </summary>
    /// <param name="input">The input date as string</param>
    /// <returns>The input string as a two byte array</returns>
    protected static byte[] ConvertDateToBytes(string input)
    {
        int length = input.Length;
        // Any text whose length differs from the padded date width returns an empty array, which
        // writes nothing and leaves the date bytes as they were.
        if (length != CodeSource.qj(0))
        {
            return new byte[0];
        }

        // This marker pair is returned for a blank date of the padded width.
        byte[] emptyArray = new byte[CodeSource.qj(6)];
        emptyArray[0] = (byte)CodeSource.qj(17);
        emptyArray[1] = (byte)CodeSource.qj(17);

        if (string.IsNullOrWhiteSpace(input))
        {
            return emptyArray;
        }

        // The date must parse as an unsigned 16 bit number; anything else, such as a value over
        // 65535, gives an empty array and no bytes are written.
        bool asInt = ushort.TryParse(input, out ushort data);

        if (!asInt)
        {
            return new byte[0];
        }

        byte[] bytes = BitConverter.GetBytes(data);
        // Reversed unconditionally so the bytes come out most significant first, which is why the
        // caller passes reverse set to false.
        Array.Reverse(bytes);
        return bytes;
    }

    /// <summary>
    /// Converts the byte array with the date data to a string
    /// </summary>
    /// <param name="input">The data to convert</param>
    /// <returns>The date string, or empty when both bytes are zero</returns>
    protected static string ConvertBytesToDate(byte[] input)
    {
        // Two zero bytes mean no date, and an empty string is returned instead of a padded number.
        if (input[0] == 0x00 && input[1] == 0x00)
        {
            return string.Empty;
        }

        // Read as a big endian 16 bit value to match ConvertDateToBytes; for example 0x01 0x2C
        // gives 300, then padded on the left.
        ushort data = (ushort)((input[0] << 8) | input[1]);
        return data.ToString().PadLeft(CodeSource.qj(0), (char)CodeSource.qj(8));
    }

    #endregion Write A3

    #region Break down functions

    /// <summary>
    /// Extracts all the data from the input and populates the model
    /// </summary>
    /// <param name="input">Bytes to extract the values from</param>
    /// <param name="model">Model to populate</param>
    private static void ReadAllFields(byte[] input, OemTraceabilityViewModelData model)
    {
        // The order matters only for the model; all reads take fixed offsets and none of them
        // change the input.
        ReadFeatureFields(input, model);
        ReadLuminaireFields(input, model);
        model.AdditionalInfo.Value = ReadAsciiText(input.Skip(CodeSource.qj(18)).ToArray());
    }

    /// <summary>
    /// Extracts the power, voltage and light output data from the input and populates the model
    /// </summary>
    /// <param name="input">Bytes to extract a value from</param>
    /// <param name="model">Model to populate</param>
    internal static void ReadFeatureFields(byte[] input, OemTraceabilityViewModelData model)
    {
        model.NominalInputPower.Value = ReadUnsignedInt(input.Take(CodeSource.qj(6)).ToArray());
        model.MinAcMainsVoltage.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(6)).Take(CodeSource.qj(6)).ToArray());
        model.MaxAcMainsVoltage.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(0)).Take(CodeSource.qj(6)).ToArray());
        model.InputPowerAtNominalInputPower.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(4)).Take(1).ToArray());
        model.InputPowerAtPhysicalMinLevel.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(10)).Take(1).ToArray());
        model.DaliDimLevelPfZeroDotNine.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(11)).Take(1).ToArray());
        model.DaliDimLevelPfZeroDotEight.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(12)).Take(1).ToArray());
        model.DaliDimLevelPfZeroDotSeven.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(13)).Take(1).ToArray());
        // Both sensor flags share one byte: bit 0 holds the occupancy sensor and bit 1 the ZENMETIX
        // device.
        BitArray data23Bits = new BitArray(input.Skip(CodeSource.qj(14)).Take(1).ToArray());
        model.IndependentOccupancySensorPresent.Value = data23Bits.Get(0);
        model.ZenmetixDevicePresent.Value = data23Bits.Get(1);
        model.NominalLightOutput.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(9)).Take(CodeSource.qj(6)).ToArray());
        model.Cct.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(15)).Take(CodeSource.qj(6)).ToArray());
        model.DistributionType.Value = ReadUnsignedInt(input.Skip(CodeSource.qj(16)).Take(1).ToArray());
    }

    /// <summary>
    /// Extracts the luminaire data from the input and populates the model
    /// </summary>
    /// <param name="input">Bytes to extract a value from</param>
    /// <param name="model">Model to populate</param>
    private static void ReadLuminaireFields(byte[] input, OemTraceabilityViewModelData model)
    {
        model.LuminaireLightSource.Value = input.Skip(CodeSource.qj(19)).First();
        model.LuminaireColorCode.Value = input.Skip(CodeSource.qj(7)).First();
        // Both branches decode the same bytes, so the result does not depend on the current value
        // of the date.
        if (model.LuminaireDateOfManufacture.Value == string.Empty)
        {
            ReadDateOfManufacture(input, model);
        }
        else
        {
            model.LuminaireDateOfManufacture.Value = ConvertBytesToDate(input.Skip(CodeSource.qj(20)).Take(CodeSource.qj(6)).ToArray());
        }

        model.LuminaireManufacturerName.Value = ReadAsciiText(input.Skip(CodeSource.qj(21)).Take(CodeSource.qj(10)).ToArray());
        model.LuminaireStyle.Value = ReadAsciiText(input.Skip(CodeSource.qj(22)).Take(CodeSource.qj(5)).ToArray());
    }

    /// <summary>
    /// Extract the date of manufacture bytes
    /// </summary>
    /// <param name="input">Array of bytes</param>
    /// <param name="model">The model</param>
    private static void ReadDateOfManufacture(byte[] input, OemTraceabilityViewModelData model)
    {
        model.LuminaireDateOfManufacture.Value = ConvertBytesToDate(input.Skip(CodeSource.qj(20)).Take(CodeSource.qj(6)).ToArray());
    }

    /// <summary>
    /// Setup the power, voltage and light output bytes
    /// </summary>
    /// <param name="outputBytes">The output bytes</param>
    /// <param name="model">The model</param>
    internal void WriteFields(ref byte[] outputBytes, OemTraceabilityViewModelData model)
    {
        // Convert.ToUInt16 and Convert.ToByte throw OverflowException for values outside their
        // range instead of truncating.
        CopyWithEndianness(BitConverter.GetBytes(Convert.ToUInt16(model.NominalInputPower.Value)), 0, ref outputBytes);
        CopyWithEndianness(BitConverter.GetBytes(Convert.ToUInt16(model.MinAcMainsVoltage.Value)), CodeSource.qj(6), ref outputBytes);
        CopyWithEndianness(BitConverter.GetBytes(Convert.ToUInt16(model.MaxAcMainsVoltage.Value)), CodeSource.qj(0), ref outputBytes);
        SetByte(Convert.ToByte(model.InputPowerAtNominalInputPower.Value), CodeSource.qj(4), ref outputBytes);
        SetByte(Convert.ToByte(model.InputPowerAtPhysicalMinLevel.Value), CodeSource.qj(10), ref outputBytes);
        SetByte(Convert.ToByte(model.DaliDimLevelPfZeroDotNine.Value), CodeSource.qj(11), ref outputBytes);
        SetByte(Convert.ToByte(model.DaliDimLevelPfZeroDotEight.Value), CodeSource.qj(12), ref outputBytes);
        SetByte(Convert.ToByte(model.DaliDimLevelPfZeroDotSeven.Value), CodeSource.qj(13), ref outputBytes);
        // The bit array is sized to one whole byte, so CopyTo fills exactly the flag byte and
        // clears its unused bits.
        BitArray data23Bits = new BitArray(CodeSource.qj(11));
        data23Bits.Set(0, model.IndependentOccupancySensorPresent.Value);
        data23Bits.Set(1, model.ZenmetixDevicePresent.Value);
        data23Bits.CopyTo(outputBytes, CodeSource.qj(14));
        // The light output is converted to four bytes and CopyWithEndianness keeps only the last
        // part of the big endian form at this offset.
        CopyWithEndianness(BitConverter.GetBytes(Convert.ToUInt32(model.NominalLightOutput.Value)), CodeSource.qj(9), ref outputBytes);
        CopyWithEndianness(BitConverter.GetBytes(Convert.ToUInt16(model.Cct.Value)), CodeSource.qj(15), ref outputBytes);
        SetByte(Convert.ToByte(model.DistributionType.Value), CodeSource.qj(16), ref outputBytes);
    }

    /// <summary>
    /// Setup the luminaire bytes from the model
    /// </summary>
    /// <param name="outputBytes">The output bytes</param>
    /// <param name="model">The model</param>
    /// <param name="toFeatureFile">If true, a dynamic date is left empty instead of being set to the current date</param>
    private static void WriteLuminaireFields(ref byte[] outputBytes, OemTraceabilityViewModelData model, bool toFeatureFile)
    {
        byte LuminaireLightSource = Convert.ToByte(model.LuminaireLightSource.Value);
        SetByte(LuminaireLightSource, CodeSource.qj(19), ref outputBytes);
        byte luminaireColorCode = Convert.ToByte(model.LuminaireColorCode.Value);
        SetByte(luminaireColorCode, CodeSource.qj(7), ref outputBytes);
        // When the dynamic date is used, a feature file gets an empty string, which fails the
        // width check in ConvertDateToBytes and writes no date bytes; device output gets the
        // current timestamp. A fixed date is left padded to the date width before conversion.
        string dom = model.UseDynamicDateIndicator.Value ? (toFeatureFile ? string.Empty : TimestampFormatter.FormatCurrentTimestamp()) : model.LuminaireDateOfManufacture.Value.PadLeft(CodeSource.qj(0), (char)CodeSource.qj(8));
        CopyWithEndianness(ConvertDateToBytes(dom), CodeSource.qj(20), ref outputBytes, false);
        // Names are written as raw ASCII with no length limit; characters outside ASCII become '?'
        // and text longer than the slot spills into the next field.
        CopyWithEndianness(EncodeAscii(model.LuminaireManufacturerName.Value), CodeSource.qj(21), ref outputBytes, false);
        CopyWithEndianness(EncodeAscii(model.LuminaireStyle.Value), CodeSource.qj(22), ref outputBytes, false);
    }

    #endregion Break down functions
}
