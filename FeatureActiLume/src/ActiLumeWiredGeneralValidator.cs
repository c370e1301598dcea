/*
 * Checks a wired general view model in place and throws ArgumentException for any other type or
 * null. Three independent checks each mark only their own parameter with a warning and a message.
 * One call can therefore flag the mode, the sensitivity and the night prolong time together.
 */
using System;
using FeatureActiLume;
using FeatureActiLume.ViewModel;
using FeatureGenerics.ViewModel;

internal static class ActiLumeWiredGeneralValidator
{
    internal static void Validate(FeatureViewModel viewModel)
    {
        if (!(viewModel is ActiLumeWiredGeneralViewModelData value))
        {
            throw new ArgumentException(string.Format(
                FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided,
                "ActiLumeWiredGeneralViewModel"));
        }

        // Unlike the non-wired general check, an empty AvailableModes list flags every mode.
        if (!value.AvailableModes.Contains(value.Mode.Value))
        {
            value.Mode.Status = ParameterStatus.Warning;
            value.Mode.StatusMessage =
                Strings.ParameterValueNotCurrentlyAccepted;
        }

        if (value.PresenceSensorSensitivity.Value == 1)
        {
            value.PresenceSensorSensitivity.Status = ParameterStatus.Warning;
            value.PresenceSensorSensitivity.StatusMessage =
                Strings.PresenceEnabledReduced;
        }

        // The bounds are exclusive, so a value equal to either limit is accepted.
        if (value.NightModeProlongTime.Value > ConstantTable.arr(10) &&
            value.NightModeProlongTime.Value < ConstantTable.arr(20))
        {
            value.NightModeProlongTime.Status = ParameterStatus.Warning;
            value.NightModeProlongTime.StatusMessage = Strings.OverMaxValue;
        }
    }

    internal static void ValidateModel(FeatureViewModel viewModel)
    {
        Validate(viewModel);
    }
}
