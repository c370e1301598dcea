/*
 * Checks and repairs the settings of a UART control view model. ValidateModel marks out-of-range
 * values as Warning with a message and leaves the values as they are. NormalizeModel clamps the
 * same values to their limits, resets their status to Valid and trims leading zeros from numeric
 * text. Both public entry points first cast to UARTViewModelData, throwing if that fails, and do
 * nothing while the model is not IsValid. After the top-level fields, each hands the six channel
 * containers to a private overload of the same name.
 */
using System;
using System.Linq;
using System.Text;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using static FeatureCommonData.PowerManagement.DeviceCogsPowerManagementConstants;

namespace FeatureUARTControlInterface
{
    public static class UARTModelValidator
    {
        /// <summary>
        /// Text written back when a numeric string is made of zeros only, so "000" becomes "0" and
        /// not the empty string that TrimStart('0') would leave.
        /// </summary>
        private const string DEFAULT_MIN_VALUE = "0";

        /// <summary>
        /// Upper limit for a channel address, applied to the int value of each channel entry.
        /// </summary>
        private const int MASK_value = 0xFF;

        private const int MAX_value = 100;

        /// <summary>
        /// Upper limit for the failure detection timeout, which is held as text and compared after
        /// parsing.
        /// </summary>
        private const int FailureDetectionTimeout_Value = 240;

        /// <summary>
        /// Upper limit for the slave address, also held as text.
        /// </summary>
        private const int CHANNEL_ADDRESS_MAX_VALUE = 65535;


        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            var model = viewModel as UARTViewModelData;

            if (model == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, viewModel));
            }

            if (model.IsValid)
            {
                // Text that does not parse as an int is skipped here and raises no warning.
                if (int.TryParse(model.FailureDetectionTimeout.Value, out int timeout))
                {
                    // For example, "300" exceeds 240 and is flagged, while "240" passes.
                    if (timeout > FailureDetectionTimeout_Value)
                    {
                        model.FailureDetectionTimeout.Status = ParameterStatus.Warning;
                        model.FailureDetectionTimeout.StatusMessage = Strings.Failure_detection_timeout_Range_range;
                    }
                }

                if (int.TryParse(model.SlaveAddress.Value, out int SlaveAddress))
                {
                    if (SlaveAddress > CHANNEL_ADDRESS_MAX_VALUE)
                    {
                        model.SlaveAddress.Status = ParameterStatus.Warning;
                        model.SlaveAddress.StatusMessage = Strings.Slave_Address_can_not_be_greater_then_65535;
                    }
                }

                // Valid counts run from 1 up to the model's own MaxNumberOfChannels. With a
                // maximum of 4, both 0 and 5 are flagged.
                if ((model.NumberOfActiveChannels.Value < 1) || (model.NumberOfActiveChannels.Value > model.MaxNumberOfChannels))
                {
                    model.NumberOfActiveChannels.StatusMessage = Strings.valid_channel_range;
                    model.NumberOfActiveChannels.Status = ParameterStatus.Warning;
                }

                if (model.ControlProtocol.Value > 3)
                {
                    model.ControlProtocol.Status = ParameterStatus.Warning;
                    model.ControlProtocol.StatusMessage = Strings.Invalid_Control_protocol;
                }

                // Each channel container is checked separately and gets its own aggregated
                // warning.
                ValidateModel(model.ChannelOneSettings);
                ValidateModel(model.ChannelTwoSettings);
                ValidateModel(model.ChannelThreeSettings);
                ValidateModel(model.ChannelFourSettings);
                ValidateModel(model.ChannelFiveSettings);
                ValidateModel(model.ChannelSixSettings);
            }
        }

        internal static void NormalizeModel(FeatureViewModel viewModel)
        {
            var model = viewModel as UARTViewModelData;

            if (model == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, viewModel));
            }

            if (model.IsValid)
            {
                if (int.TryParse(model.FailureDetectionTimeout.Value, out int timeout))
                {
                    if (timeout > FailureDetectionTimeout_Value)
                    {
                        // For example, "300" is replaced by "240", and the warning ValidateModel
                        // would set is cleared.
                        model.FailureDetectionTimeout.Value = FailureDetectionTimeout_Value.ToString();
                        model.FailureDetectionTimeout.Status = ParameterStatus.Valid;
                        model.FailureDetectionTimeout.StatusMessage = string.Empty;
                    }
                    else
                    {
                        // Zero-only text such as "000" becomes DEFAULT_MIN_VALUE. Other text loses
                        // its leading zeros, so "0012" becomes "12".
                        if (model.FailureDetectionTimeout.Value.All(c => c == '0'))
                        {
                            model.FailureDetectionTimeout.Value = DEFAULT_MIN_VALUE;
                        }
                        else
                        {
                            model.FailureDetectionTimeout.Value = model.FailureDetectionTimeout.Value.TrimStart('0');
                        }
                    }
                }

                // Follows the same clamp-and-trim steps as the timeout, with 65535 as the limit.
                // NumberOfActiveChannels and ControlProtocol are not normalized, so any warnings
                // on them stay.
                if (int.TryParse(model.SlaveAddress.Value, out int SlaveAddress))
                {
                    if (SlaveAddress > CHANNEL_ADDRESS_MAX_VALUE)
                    {
                        model.SlaveAddress.Value = CHANNEL_ADDRESS_MAX_VALUE.ToString();
                        model.SlaveAddress.Status = ParameterStatus.Valid;
                        model.SlaveAddress.StatusMessage = string.Empty;
                    }
                    else
                    {
                        if (model.SlaveAddress.Value.All(c => c == '0'))
                        {
                            model.SlaveAddress.Value = DEFAULT_MIN_VALUE;
                        }
                        else
                        {
                            model.SlaveAddress.Value = model.SlaveAddress.Value.TrimStart('0');
                        }
                    }
                }

                NormalizeModel(model.ChannelOneSettings);
                NormalizeModel(model.ChannelTwoSettings);
                NormalizeModel(model.ChannelThreeSettings);
                NormalizeModel(model.ChannelFourSettings);
                NormalizeModel(model.ChannelFiveSettings);
                NormalizeModel(model.ChannelSixSettings);
            }
        }

        /// <summary>
        /// Checks every entry in one container. The container is marked as Warning only when at
        /// least one entry failed, and its message joins all entry messages with no separator.
        /// </summary>
        private static void ValidateModel(ContainerParameter<UARTViewModelData.UARTChannels> channel)
        {
            if (channel.IsValid)
            {
                StringBuilder errorMessage = new StringBuilder();

                foreach (var ch in channel.Parameters)
                {
                    // A level is flagged when it is above TWO, with ZERO explicitly excluded.
                    if ((ch.PoweronLevel.Value != (int)MaskCoGSLevel.ZERO) && (ch.PoweronLevel.Value > (int)MaskCoGSLevel.TWO))
                    {
                        ch.PoweronLevel.StatusMessage = string.Format(Strings.UART_PowerOnLevelRange_range);
                        ch.PoweronLevel.Status = ParameterStatus.Warning;
                        errorMessage.Append(string.Format(Strings.UART_PowerOnLevelRange_range));
                    }

                    if ((ch.SystemFailureLevel.Value != (int)MaskCoGSLevel.ZERO) && (ch.SystemFailureLevel.Value > (int)MaskCoGSLevel.TWO))
                    {
                        ch.SystemFailureLevel.StatusMessage = string.Format(Strings.UART_SysFailureLevelRange_range);
                        ch.SystemFailureLevel.Status = ParameterStatus.Warning;
                        errorMessage.Append(string.Format(Strings.UART_SysFailureLevelRange_range));
                    }

                    if (ch.ChannelAddress.Value > MASK_value)
                    {
                        ch.ChannelAddress.StatusMessage = string.Format(Strings.UART_Channel_Address_cannot_be_greater_then_255);
                        ch.ChannelAddress.Status = ParameterStatus.Warning;
                        errorMessage.Append(string.Format(Strings.UART_Channel_Address_cannot_be_greater_then_255));
                    }
                }

                // A non-empty builder means at least one entry or field failed.
                if (errorMessage.Length > Generic.ZERO)
                {
                    channel.StatusMessage = errorMessage.ToString();
                    channel.Status = ParameterStatus.Warning;
                }
            }
        }

        /// <summary>
        /// Unlike the validating overload, this runs whether or not the container is IsValid, and
        /// it leaves the container's own status and message untouched.
        /// </summary>
        private static void NormalizeModel(ContainerParameter<UARTViewModelData.UARTChannels> channel)
        {
            foreach (var ch in channel.Parameters)
            {
                if ((ch.PoweronLevel.Value != (int)MaskCoGSLevel.ZERO) && (ch.PoweronLevel.Value > (int)MaskCoGSLevel.TWO))
                {
                    // Out-of-range levels are clamped to TWO and marked Valid. StatusMessage is
                    // not cleared here.
                    ch.PoweronLevel.Value = (int)MaskCoGSLevel.TWO;
                    ch.PoweronLevel.Status = ParameterStatus.Valid;
                }

                if ((ch.SystemFailureLevel.Value != (int)MaskCoGSLevel.ZERO) && (ch.SystemFailureLevel.Value > (int)MaskCoGSLevel.TWO))
                {
                    ch.SystemFailureLevel.Value = (int)MaskCoGSLevel.TWO;
                    ch.SystemFailureLevel.Status = ParameterStatus.Valid;
                }

                // The int address is turned into text and parsed back, so the same clamp-and-trim
                // steps as the text fields apply.
                var pin = ch.ChannelAddress.Value.ToString();
                if (int.TryParse(pin, out var portPin))
                {
                    if (portPin > MASK_value)
                    {
                        // For example, 300 becomes 255, and its status and message are reset.
                        ch.ChannelAddress.Value = MASK_value;
                        ch.ChannelAddress.Status = ParameterStatus.Valid;
                        ch.ChannelAddress.StatusMessage = string.Empty;
                    }
                    else
                    {
                        // An int's text form never has leading zeros, so 0 takes this branch. Any
                        // other value up to 255 is written back unchanged by the else branch.
                        if (pin.All(c => c == '0'))
                        {
                            ch.ChannelAddress.Value = Generic.ZERO;
                        }
                        else
                        {
                            ch.ChannelAddress.Value = Convert.ToInt32(pin.TrimStart('0'));
                        }
                    }
                }
            }
        }
    }
}
