using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureLcu2070
{
    /// <summary>
    /// Checks the Lcu2070 view model: each group setting must be one of the supported values.
    /// </summary>
    public static class Lcu2070ModelValidator
    {
        public static void ValidateModel(FeatureViewModel viewModel)
        {
            Lcu2070ViewModelData model = viewModel as Lcu2070ViewModelData;

            if (model == null)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, "Lcu2070ModelValidator"));

            CheckGroupSetting(model.RedGroupSettings);
            CheckGroupSetting(model.PurpleGroupSettings);
            CheckGroupSetting(model.GreenGroupSettings);
            CheckGroupSetting(model.YellowGroupSettings);
        }

        public static void CorrectModel(FeatureViewModel viewModel)
        {
            ValidateModel(viewModel);
        }

        private static void CheckGroupSetting(Parameter<byte> parameter)
        {
            if (!Lcu2070ViewModelDefaults.GroupSettings.ContainsKey(parameter.Value))
            {
                parameter.Status = ParameterStatus.Invalid;
            }
        }
    }
}
