/*
 * Validates and repairs the channel settings of a multichannel LANRALIN view model. Both entry
 * points accept only a LanralinMultiChannelViewModelData and throw ArgumentException for null or
 * any other model type. ValidateActiveChannels only flags problems: it warns when the active
 * channel count is out of range, then hands off to ValidateCurrents to check the summed current.
 * ApplyChannelLimits changes values instead, forcing the count and the channel currents back into
 * range and clearing the collection's fault status.
 */
using System;
using FeatureGenerics.ViewModel;

namespace FeatureLanralinMultiChannel
{
    /// <summary>
    /// Checks and normalises the active channel count and the summed channel current of a
    /// multichannel LANRALIN view model, marking or clearing fault status.
    /// </summary>
    internal static class LanralinChannelValidator
    {
        /// <summary>
        /// Reports faults without changing any value, so the user can still see and edit what was
        /// entered.
        /// </summary>
        internal static void ValidateActiveChannels(FeatureViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            var model = viewModel as LanralinMultiChannelViewModelData;

            if (model == null)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(LanralinMultiChannelViewModelData)));
            }

            // The count is out of range below 1, above MaxNumberOfChannels, or above the number of
            // current parameters the collection actually holds.
            if (model.NumberOfActiveChannels.Value < 1
                || model.NumberOfActiveChannels.Value > model.MaxNumberOfChannels
                || model.NumberOfActiveChannels.Value > model.Currents.Parameters.Count)
            {
                model.Currents.StatusMessage = Strings.ResourceStringOne;
                model.Currents.Status = ParameterStatus.Warning;
            }

            // Runs even after the count warning above.
            ValidateCurrents(model);
        }

        /// <summary>
        /// Corrects the model rather than flagging it.
        /// </summary>
        internal static void ApplyChannelLimits(FeatureViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            var model = viewModel as LanralinMultiChannelViewModelData;

            if (model == null)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(LanralinMultiChannelViewModelData)));
            }

            if (model.NumberOfActiveChannels.Value < 1
                || model.NumberOfActiveChannels.Value > model.MaxNumberOfChannels
                || model.NumberOfActiveChannels.Value > model.Currents.Parameters.Count)
            {
                // An out-of-range count is replaced by MaxNumberOfChannels, not clamped to the
                // nearer bound, so both 0 and 9 become 4 when the maximum is 4.
                model.NumberOfActiveChannels.Value = model.MaxNumberOfChannels;
                model.NumberOfActiveChannels.Status = ParameterStatus.Valid;
                model.NumberOfActiveChannels.StatusMessage = string.Empty;
            }

            var sumOfCurrents = 0;

            for (var index = 0; index < model.NumberOfActiveChannels.Value; index++)
            {
                sumOfCurrents += model.Currents.Parameters[index].Channel.Value;
            }

            // Only the first NumberOfActiveChannels currents are summed. For example, 3 active
            // channels at 40, 40 and 30 with SumMaxValue 100 give 110, so each of those three is
            // reset to its own Min.
            if (sumOfCurrents > model.SumMaxValue || sumOfCurrents < model.SumMinValue)
            {
                for (var index = 0; index < model.NumberOfActiveChannels.Value; index++)
                {
                    model.Currents.Parameters[index].Channel.Value = model.Currents.Parameters[index].Channel.Min;
                    model.Currents.Parameters[index].Channel.Status = ParameterStatus.Valid;
                    model.Currents.Parameters[index].Channel.StatusMessage = string.Empty;
                }
            }

            // The collection status is cleared whether or not any value was changed.
            model.Currents.StatusMessage = string.Empty;
            model.Currents.Status = ParameterStatus.Valid;
        }

        private static void ValidateCurrents(LanralinMultiChannelViewModelData viewModel)
        {
            // Skips the sum check when the collection is not valid.
            if (!viewModel.Currents.IsValid)
            {
                return;
            }

            var sumOfCurrents = 0;

            for (var index = 0; index < viewModel.NumberOfActiveChannels.Value; index++)
            {
                sumOfCurrents += viewModel.Currents.Parameters[index].Channel.Value;
            }

            var dependencyFault = false;
            var dependecyFaultMessage = string.Empty;

            if (sumOfCurrents > viewModel.SumMaxValue)
            {
                dependencyFault = true;
                dependecyFaultMessage = Strings.ResourceStringTwo;
            }

            // This check runs after the maximum check, so if SumMinValue exceeded SumMaxValue, the
            // below-minimum message would win.
            if (sumOfCurrents < viewModel.SumMinValue)
            {
                dependencyFault = true;
                dependecyFaultMessage = Strings.ResourceStringThree;
            }

            if (!dependencyFault) return;

            // The warning is set on every parameter in the collection, including inactive channels
            // that were not part of the sum.
            foreach (var lanralinChannel in viewModel.Currents.Parameters)
            {
                lanralinChannel.StatusMessage = dependecyFaultMessage;
                lanralinChannel.Status = ParameterStatus.Warning;
            }

            viewModel.Currents.StatusMessage = dependecyFaultMessage;
            viewModel.Currents.Status = ParameterStatus.Warning;
        }
    }
}
