/*
 * Validation for FactoryLinkViewModelData, installed as both its validate and correct delegates.
 * It checks each value's characters against bounds taken from FlagReader, then requires the
 * Luminaire/LuminaireVersion pair to appear in the Luminaires list, or, when that list is null,
 * requires both values to be empty. Failures are recorded in the parameters' Status and
 * StatusMessage rather than thrown.
 */
using System;
using System.Linq;
using FeatureEcoFactoryLink;
using FeatureGenerics.ViewModel;

internal static class FactoryLinkValidator
{
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        FactoryLinkViewModelData concreteViewModel = viewModel as FactoryLinkViewModelData;

        if (concreteViewModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(FactoryLinkViewModelData)));
        }

        // A model already marked invalid is left as it is, so no further errors are added on top.
        if (!concreteViewModel.IsValid)
        {
            return;
        }

        if (!HasOnlyValidCharacters(concreteViewModel.Luminaire.Value))
        {
            concreteViewModel.Luminaire.Status = ParameterStatus.Error;
            concreteViewModel.Luminaire.StatusMessage = FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
        }

        if (!HasOnlyValidCharacters(concreteViewModel.LuminaireVersion.Value))
        {
            concreteViewModel.LuminaireVersion.Status = ParameterStatus.Error;
            concreteViewModel.LuminaireVersion.StatusMessage = FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
        }

        // A list mismatch here overwrites any character error message already set on Luminaire.
        // Example: with Luminaires [("A","1")], the values "A" and "2" match no entry, so
        // Luminaire gets the error; a non-null empty list rejects every pair, even two empty
        // values.
        if (concreteViewModel.Luminaires != null)
        {
            if (concreteViewModel.Luminaires.Any(x => x.Item1 == concreteViewModel.Luminaire.Value && x.Item2 == concreteViewModel.LuminaireVersion.Value))
            {
                return;
            }

            concreteViewModel.Luminaire.Status = ParameterStatus.Error;
            concreteViewModel.Luminaire.StatusMessage = Strings.LocalizedTextThird;
            return;
        }

        if (string.IsNullOrEmpty(concreteViewModel.Luminaire.Value))
        {
            if (string.IsNullOrEmpty(concreteViewModel.LuminaireVersion.Value))
            {
                return;
            }
        }

        concreteViewModel.Luminaire.Status = ParameterStatus.Error;
        concreteViewModel.Luminaire.StatusMessage = Strings.LocalizedTextThird;
    }

    /// <summary>
    /// Performs no correction beyond rerunning validation.
    /// </summary>
    internal static void CorrectViewModel(FeatureViewModel viewModel)
    {
        ValidateViewModel(viewModel);
    }

    private static bool HasOnlyValidCharacters(string inputStr)
    {
        return !inputStr.Any(c => c > FlagReader.lg(3) || c < FlagReader.lg(4));
    }
}
