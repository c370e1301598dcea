/*
 * Checks each field of a traceability model by passing it to a matching check from the base
 * validator, which records its result on that parameter. The manufacture date is checked against
 * the model's format identifier only when a fixed date is entered. With a dynamic date, that check
 * is skipped and the date's status is set directly.
 */
using FeatureGenerics.ViewModel;

using FeatureOemTraceability;

/// <summary>
/// Validates the oem traceability parameters.
/// </summary>
internal class OemTraceabilityValidator : ParameterValidator, IFormatValidator
{
    public void ValidateModel(OemTraceabilityViewModelData model)
    {
        // The text fields go to the text overloads of these validators.
        ValidateMaxAcVoltage(model.AdditionalInfo);
        ValidateMinAcVoltage(model.LuminaireColor);
        ValidateMinAcVoltage(model.LuminaireIdentification);

        // A dynamic date is filled in from the current timestamp, or left empty, when the bytes
        // are built, so there is no entered text to check here.
        if (!model.UseDynamicDateIndicator.Value)
        {
            ValidateDateOfManufacture(model.LuminaireDateOfManufacture, model.FormatIdentifier.Value);
        }
        else
        {
            // This replaces any status and message left from an earlier check of an entered date.
            model.LuminaireDateOfManufacture.Status = (ParameterStatus)CodeSource.qj(3);
            model.LuminaireDateOfManufacture.StatusMessage = string.Empty;
        }

        ValidateMinAcVoltage(model.MinAcMainsVoltage);
        ValidateMaxAcVoltage(model.MaxAcMainsVoltage);
        ValidateDistributionType(model.DistributionType);
        ValidateColorTemperature(model.Cct);
        ValidateLightOutput(model.NominalLightOutput);
        ValidateNominalInputPower(model.NominalInputPower);
        ValidateLuminaireColorCode(model.LuminaireColorCode);
        ValidateLuminaireLightSource(model.LuminaireLightSource);
        ValidateInputPowerAtPhysical(model.InputPowerAtPhysicalMinLevel);
        ValidateInputPowerAtNominal(model.InputPowerAtNominalInputPower);
        ValidateDaliDimLevelPointEight(model.DaliDimLevelPfZeroDotEight);
        ValidateDaliDimLevelPointNine(model.DaliDimLevelPfZeroDotNine);
        ValidateDaliDimLevelPointSeven(model.DaliDimLevelPfZeroDotSeven);
    }
}
