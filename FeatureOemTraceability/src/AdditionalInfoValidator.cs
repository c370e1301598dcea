using FeatureOemTraceability;

/// <summary>
/// Validates the additional info of the OEM traceability data.
/// </summary>
internal class AdditionalInfoValidator : ParameterValidator, IFormatValidator
{
    public void ValidateModel(OemTraceabilityViewModelData model)
    {
        // Additional info is checked only through ValidateMaxAcVoltage.
        this.ValidateMaxAcVoltage(model.AdditionalInfo);
    }
}
