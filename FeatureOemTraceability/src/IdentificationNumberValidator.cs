/*
 * Validates the text fields of an OEM traceability model and normalises its identification number
 * in place. Results go to each parameter's Status and StatusMessage rather than being thrown.
 */
using FeatureGenerics.ViewModel;
using FeatureOemTraceability;

class IdentificationNumberValidator : ParameterValidator, IFormatValidator
{
    public const string MASK_IDENTIFICATION_VALUE = "18446744073709551615";

    public void ValidateModel(OemTraceabilityViewModelData model)
    {
        ValidateMaxAcVoltage(model.AdditionalInfo);
        ValidateMinAcVoltage(model.ServiceTag);
        ValidateMinAcVoltage(model.LuminaireDesignation);

        // When the device UID is used or no number was entered, the number is set to the mask
        // value (the largest value a ulong holds), its status is cleared, and parsing is skipped.
        if (model.UseDeviceUid.Value || string.IsNullOrEmpty(model.IdentificationNumber.Value))
        {
            model.IdentificationNumber.Value = MASK_IDENTIFICATION_VALUE;
            model.IdentificationNumber.Status = ParameterStatus.Unchecked;
            model.IdentificationNumber.StatusMessage = string.Empty;
            return;
        }
        ulong uidValue;

        // Text that is not an unsigned 64-bit decimal is flagged as an error and left unchanged.
        // This includes text that overflows past the mask value.
        if (!ulong.TryParse(model.IdentificationNumber.Value, out uidValue))
        {
            model.IdentificationNumber.Status = ParameterStatus.Error;
            model.IdentificationNumber.StatusMessage = FeatureOemTraceability.Strings.InvalidHexStringCharacter;
            return;
        }
        char[] trimChars = new char[CodeSource.qj(3)];
        trimChars[CodeSource.qj(2)] = (char)CodeSource.qj(8);
        // A number that parses is written back with leading trimChars removed, and its status is
        // cleared.
        model.IdentificationNumber.Value = model.IdentificationNumber.Value.TrimStart(trimChars);
        model.IdentificationNumber.Status = ParameterStatus.Unchecked;
        model.IdentificationNumber.StatusMessage = string.Empty;
    }
}
