/*
 * Checks the model's luminaire text fields, then checks the manufacture date against the format
 * identifier unless a dynamic date is in use.
 */
using FeatureGenerics.ViewModel;
using FeatureOemTraceability;

class LuminaireDataApplier : ParameterValidator, IFormatValidator
{
    public void ValidateModel(OemTraceabilityViewModelData model)
    {
        ValidateMinAcVoltage(model.LuminaireIdentification);
        ValidateMinAcVoltage(model.LuminaireManufacturerName);
        ValidateMinAcVoltage(model.LuminaireStyle);
        // With a dynamic date indicator the stored date is not checked, and any earlier error
        // status is cleared.
        if (model.UseDynamicDateIndicator.Value)
        {
            model.LuminaireDateOfManufacture.Status = ParameterStatus.Unchecked;
            model.LuminaireDateOfManufacture.StatusMessage = string.Empty;
        }
        else
        {
            ValidateDateOfManufacture(model.LuminaireDateOfManufacture, model.FormatIdentifier.Value);
        }
    }
}
