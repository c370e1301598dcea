using System;
using System.Collections.Generic;
using System.Linq;

using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureDeviceInfo
{
    /// <summary>
    /// Helper class for Device Info validation.
    /// </summary>
    internal static class DeviceInfoValidator
    {
        /// <summary>
        /// Validates data for Device Info feature.
        /// </summary>
        /// <param name="viewModel">ViewModel for validation</param>
        internal static void ValidateDeviceInfo(FeatureViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            // Any other FeatureViewModel type is rejected with an ArgumentException, the same
            // exception used for null.
            DeviceInfoViewModelData deviceInfoViewModel = viewModel as DeviceInfoViewModelData;
            if (deviceInfoViewModel == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(DeviceInfoViewModelData)));
            }

            // if there is a validation error from the parser, that should take precedence, so skip this
            if (!deviceInfoViewModel.IsValid)
            {
                // Fields are left untouched here, so parser messages are not overwritten.
                return;
            }

            // These five fields share one rule: every character must lie in 0x20 to 0x7E,
            // printable ASCII including space.
            List<Parameter<string>> parametersToBeValidated = new List<Parameter<string>>();
            parametersToBeValidated.Add(deviceInfoViewModel.DeviceModel);
            parametersToBeValidated.Add(deviceInfoViewModel.DeviceLabel);
            parametersToBeValidated.Add(deviceInfoViewModel.LedRefBinCode);
            parametersToBeValidated.Add(deviceInfoViewModel.LedColorCode);
            parametersToBeValidated.Add(deviceInfoViewModel.LedBinCode);

            parametersToBeValidated.ForEach(x =>
            {
                // A field that fails is marked, and a field that passes keeps its current status,
                // so an earlier error is never cleared here.
                if (!IsValidInput(x.Value))
                {
                    x.Status = ParameterStatus.Error;
                    x.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
                }
            });

            // OrderCode is checked apart from the list because it has a second rule: printable
            // ASCII first, then digits only. An empty order code passes both checks.
            if (IsValidInput(deviceInfoViewModel.OrderCode.Value))
            {
                // Runs only when every character is printable ASCII, so this message is never set
                // together with the invalid-character one; for "12A4" the 'A' fails and the error
                // is raised.
                if (!deviceInfoViewModel.OrderCode.Value.All(char.IsDigit))
                {
                    deviceInfoViewModel.OrderCode.Status = ParameterStatus.Error;
                    deviceInfoViewModel.OrderCode.StatusMessage = Strings.ReservedText;
                }
            }
            else
            {
                deviceInfoViewModel.OrderCode.Status = ParameterStatus.Error;
                deviceInfoViewModel.OrderCode.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
            }
        }

        /// <summary>
        /// Invokes ValidateDeviceInfo.
        /// </summary>
        /// <param name="viewModel">ViewModel for validation</param>
        internal static void ValidateViewModel(FeatureViewModel viewModel)
        {
            ValidateDeviceInfo(viewModel);
        }

        /// <summary>
        /// Determines whether input string is valid.
        /// </summary>
        /// <param name="inputStr">String to be checked</param>
        /// <returns>A value indicating whether input string is valid</returns>
        private static bool IsValidInput(string inputStr)
        {
            // we need to allow space character for this case
            return inputStr.All(c => ((c >= 0x20) && (c <= 0x7E)));
        }
    }
}
