#region Using directives

using FeatureGenerics.ViewModel;
using System;

#endregion

namespace FeatureDali102
{
    /// <summary>
    /// Feature specific validator class that validates the correctness of the model object.
    /// </summary>
    public static class Dali102ModelValidator
    {
        /// <summary>
        /// Method that will check the parameter values against their valid range and set the parameter 
        /// status value to Error 
        /// </summary>
        /// <param name="viewModel">Feature specific model object</param>
        /// <exception cref="ArgumentException">Exception is thrown when the model is not of the correct type
        /// and the correct type is the Dali102 View Model Data Object</exception>
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            // A failed cast yields null instead of throwing, so the null check below catches both
            // a null argument and a model of the wrong type.
            Dali102ViewModelData dali102Model = viewModel as Dali102ViewModelData;

            // Check whether the viewmodel is not null that is the model is of the correct type 
            // and is the Dali102 View Model Data Object, if not throw an Exception
            if (dali102Model == null)
            {
                throw new ArgumentException(
                    string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided,
                                    Strings.Dali102Feature));
            }

            // if the model is valid then return
            if (!dali102Model.IsValid)
            {
                // Check the Parameter property values against the valid max and min value
                if (dali102Model.ShortAddress.Value > dali102Model.ShortAddress.Max &&
                    dali102Model.ShortAddress.Value != 255)
                {
                    // The value 255 is exempt from the range check, so it stays accepted even
                    // though it is above the maximum.
                    dali102Model.ShortAddress.Status = ParameterStatus.Error;
                    dali102Model.ShortAddress.StatusMessage = Strings.LocalizedMessage07;
                }

                // An operating mode of 0 is exempt from the minimum check, so it is never flagged.
                if (dali102Model.OperatingMode.Value < dali102Model.OperatingMode.Min &&
                    dali102Model.OperatingMode.Value != 0)
                {
                    dali102Model.OperatingMode.Status = ParameterStatus.Error;
                    dali102Model.OperatingMode.StatusMessage = Strings.LocalizedMessage06;
                }

                // Check for min less than max
                if (dali102Model.MinLevel.Value > dali102Model.MaxLevel.Value)
                {
                    // This check and the one below test the same condition, so an inverted pair
                    // flags both MinLevel and MaxLevel at once, each with its own message.
                    dali102Model.MinLevel.Status = ParameterStatus.Error;
                    dali102Model.MinLevel.StatusMessage = Strings.LocalizedMessage11;
                }

                if (dali102Model.MaxLevel.Value < dali102Model.MinLevel.Value)
                {
                    dali102Model.MaxLevel.Status = ParameterStatus.Error;
                    dali102Model.MaxLevel.StatusMessage = Strings.LocalizedMessage09;
                }
            }
        }

        /// <summary>
        /// Method that will clip the parameter values within its max and min range value and set the parameter 
        /// status value to Valid 
        /// </summary>
        /// <param name="viewModel">Feature specific model object</param>
        /// <exception cref="ArgumentException">Exception is thrown when the model is not of the correct type
        /// and the correct type is the Dali102 View Model Data Object</exception>
        internal static void NormalizeModel(FeatureViewModel viewModel)
        {
            // This follows the same type rule as ValidateModel. Any null or foreign model throws
            // before anything is modified.
            Dali102ViewModelData dali102Model = viewModel as Dali102ViewModelData;

            // Check whether the viewmodel is not null that is the model is of the correct type 
            // and is the Dali102 View Model Data Object, if not throw an Exception
            if (dali102Model == null)
            {
                throw new ArgumentException(
                    string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided,
                                    Strings.Dali102Feature));
            }

            // if the model is valid then return
            if (!dali102Model.IsValid)
            {
                // Clip the Parameter property values to valid max and min value
                if (dali102Model.ShortAddress.Value > dali102Model.ShortAddress.Max &&
                    dali102Model.ShortAddress.Value != 255)
                {
                    // This uses the same exemption as ValidateModel: 255 is left untouched, and
                    // any other value above the maximum is lowered to it.
                    dali102Model.ShortAddress.Value = dali102Model.ShortAddress.Max;
                    dali102Model.ShortAddress.Status = ParameterStatus.Valid;
                    dali102Model.ShortAddress.StatusMessage = string.Empty;
                }

                // A mode of 0 passes through unchanged, matching the exemption in ValidateModel.
                if (dali102Model.OperatingMode.Value < dali102Model.OperatingMode.Min)
                {
                    if (dali102Model.OperatingMode.Value != 0)
                    {
                        dali102Model.OperatingMode.Value = dali102Model.OperatingMode.Min;
                        dali102Model.OperatingMode.Status = ParameterStatus.Valid;
                        dali102Model.OperatingMode.StatusMessage = string.Empty;
                    }
                }

                // Check for min less than max
                if (dali102Model.MinLevel.Value > dali102Model.MaxLevel.Value)
                {
                    // MaxLevel is raised to MinLevel first, and Clip may then pull it back inside
                    // its own range. For example, with MinLevel 200, MaxLevel 100 and a MaxLevel
                    // range ending at 150, MaxLevel becomes 200 and is then clipped to 150.
                    dali102Model.MaxLevel.Value = dali102Model.MinLevel.Value;
                    dali102Model.MaxLevel.Clip();
                }

                // This runs after the block above because Clip may have left MaxLevel below
                // MinLevel. In the example above, MinLevel is then lowered to 150, so the pair
                // ends up ordered.
                if (dali102Model.MaxLevel.Value < dali102Model.MinLevel.Value)
                {
                    dali102Model.MinLevel.Value = dali102Model.MaxLevel.Value;
                    dali102Model.MinLevel.Clip();
                }
            }
        }
    }
}
