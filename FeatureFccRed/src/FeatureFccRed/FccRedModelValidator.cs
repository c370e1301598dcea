/*
 * Checks an FccRed view model and records problems on its parameters instead of throwing. A null
 * or wrongly typed model raises ArgumentException, but a bad wireless interface, test id or
 * channel only sets that parameter's Status to Error with a message. A passing check leaves the
 * status untouched, and all three checks run every time, so one model can carry several errors.
 */
using FeatureGenerics.ViewModel;
using System;
using Utility;

namespace FeatureFccRed
{

    public static class FccRedModelValidator{

        /// <summary>
        /// The channel check reads the interface value on its own, whether or not that value passed
        /// the wireless interface check.
        /// </summary>
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            if (viewModel == null)
                throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
            var fccRedViewModel = viewModel as FccRedViewModelData;
            if (fccRedViewModel == null)
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(FccRedViewModelData)));
            ValidateWirlessInterface(fccRedViewModel);
            ValidateFRTTestId(fccRedViewModel);
            ValidateChannel(fccRedViewModel);
        }


        /// <summary>
        /// Performs the same null and type guards, then hands the model to ValidateModel, which
        /// performs them again before the parameter checks.
        /// </summary>
        internal static void ValidateFccRedModel(FeatureViewModel viewModel)
        {
            if (viewModel == null)
                throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
            var fccRedVM = viewModel as FccRedViewModelData;
            if (fccRedVM == null)
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(FccRedViewModelData)));
            ValidateModel(fccRedVM);
        }

        private static void ValidateWirlessInterface(FccRedViewModelData viewModel)
        {

            // The interface value is the bit position and SupportedWirelessInterfaces is the mask,
            // the same argument order used for test ids. For example, interface 1 against a mask
            // with only bit 0 set gives an error.
            if (!Calculation.IsBitSet(viewModel.WirelessInterface.Value, viewModel.SupportedWirelessInterfaces))
            {
                viewModel.WirelessInterface.Status = ParameterStatus.Error;
                viewModel.WirelessInterface.StatusMessage = Strings.ResourceStringFifteen;
            }
        }

        private static void ValidateFRTTestId(FccRedViewModelData viewModel)
        {
            var isValid = true;
            // Each mask covers 8 test ids. For example, id 27 maps to mask index 3 and bit 3.
            var maskIndex = viewModel.FrtTestId.Value / 8;
            // With no mask list, or an empty one, isValid stays true and any test id passes.
            if (viewModel.SupportedTestMaskIds != null &&
                viewModel.SupportedTestMaskIds.Count > 0)
            {
                if (maskIndex < viewModel.SupportedTestMaskIds.Count)
                {
                    var mask = viewModel.SupportedTestMaskIds[maskIndex];
                    var bit = viewModel.FrtTestId.Value % 8;
                    isValid = Calculation.IsBitSet(bit, mask);
                }
                else
                {
                    // An id beyond the listed masks fails: with two masks, id 20 gives index 2,
                    // which is past the end.
                    isValid = false;
                }
            }
            if (!isValid)
            {
                viewModel.FrtTestId.Status = ParameterStatus.Error;
                viewModel.FrtTestId.StatusMessage = Strings.ResourceStringSixteen;
            }
        }

        private static void ValidateChannel(FccRedViewModelData viewModel)
        {
            var wirelessInterface = viewModel.WirelessInterface.Value;
            // Interface 0 allows only channels 11 to 13 inclusive, so channel 14 is an error.
            if (wirelessInterface == 0)
            {
                if (viewModel.Channel.Value < 11 || viewModel.Channel.Value > 13)
                {
                    viewModel.Channel.Status = ParameterStatus.Error;
                    viewModel.Channel.StatusMessage = string.Format(Strings.ResourceStringSix, Strings.ResourceStringEighteen, 11, 13);
                }
            }
            // Interface 1 checks only the upper bound, 14, and an interface other than 0 or 1 gets
            // no channel check.
            if (viewModel.WirelessInterface.Value == 1)
            { if (viewModel.Channel.Value > 14)

                {
                    viewModel.Channel.Status = ParameterStatus.Error;
                    viewModel.Channel.StatusMessage = string.Format(Strings.ResourceStringSix, Strings.ResourceStringOne, 0, 14);
                }
            }
        }
    }
}
