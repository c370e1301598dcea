using System;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureCctMultiChannel
{
    /// <summary>
    /// CCT multi channel data validator
    /// </summary>
    internal static class CctViewModelValidator
    {
        #region Public Methods

        /// <summary>
        /// Validates the min and max CCT values, the CCT value and the active curves.
        /// </summary>
        /// <param name="viewModel">The viewModel as base type to validate</param>
        internal static void Validate(FeatureViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            var concreteViewModel = viewModel as CctMultiChannelViewModelData;
            if (concreteViewModel == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(CctMultiChannelViewModelData)));
            }
            //If the view model data is not valid, exit
            if (!concreteViewModel.IsValid)
            {
                // When the data is marked invalid, no status messages are set at all, including
                // when called from ClampValues.
                return;
            }
            //Check that the min value is not greater than the max value
            if (concreteViewModel.MinCctValue.Value > concreteViewModel.MaxCctValue.Value)
            {
                concreteViewModel.MinCctValue.StatusMessage = Strings.LocalizedString11;
                concreteViewModel.MaxCctValue.StatusMessage = Strings.LocalizedString10;
                concreteViewModel.MinCctValue.Status = ParameterStatus.Invalid;
                concreteViewModel.MaxCctValue.Status = ParameterStatus.Invalid;
            }
            //Check that the overall CCT value is in range. If not, set the status message.
            if (concreteViewModel.CctValue.Value < concreteViewModel.MinCctValue.Value ||
                concreteViewModel.CctValue.Value > concreteViewModel.MaxCctValue.Value)
            {
                concreteViewModel.CctValue.StatusMessage = Strings.LocalizedString9;
                //Set the status code so the control is updated to show new status
                concreteViewModel.CctValue.Status = ParameterStatus.Invalid;
            }
            //Check values in active curves only
            ValidateCurvePercentages(concreteViewModel);
            // This runs after the range check, so a point that is both out of range and out of
            // order keeps the ordering message.
            ValidateCurveValues(concreteViewModel);
        }

        /// <summary>
        /// Brings the min and CCT values back into range and validates the result.
        /// </summary>
        /// <param name="viewModel">The viewModel as base type to validate</param>
        internal static void ClampValues(FeatureViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            var concreteViewModel = viewModel as CctMultiChannelViewModelData;
            if (concreteViewModel == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(CctMultiChannelViewModelData)));
            }

            if (concreteViewModel.MinCctValue.Value > concreteViewModel.MaxCctValue.Value)
            {
                // Only the minimum is reset, to its lower bound; the maximum keeps its value. This
                // happens before the CCT checks so that they compare against the corrected
                // minimum.
                concreteViewModel.MinCctValue.Value = concreteViewModel.MinCctValue.Min;
                concreteViewModel.MinCctValue.Status = ParameterStatus.Invalid;
                concreteViewModel.MaxCctValue.Status = ParameterStatus.Invalid;
            }
            // The minimum is applied first, so if the minimum still exceeds the maximum the CCT
            // value ends at the maximum.
            if (concreteViewModel.CctValue.Value < concreteViewModel.MinCctValue.Value)
            {
                concreteViewModel.CctValue.Value = concreteViewModel.MinCctValue.Value;
                concreteViewModel.CctValue.Status = ParameterStatus.Invalid;
            }
            if (concreteViewModel.CctValue.Value > concreteViewModel.MaxCctValue.Value)
            {
                concreteViewModel.CctValue.Value = concreteViewModel.MaxCctValue.Value;
                concreteViewModel.CctValue.Status = ParameterStatus.Invalid;
            }
            // The clamping only sets statuses, so messages for the corrected and any remaining
            // faults come from this call.
            Validate(concreteViewModel);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Validates the curve percentages and the curve values against the min and max CCT values.
        /// </summary>
        /// <param name="concreteViewModel">The view model data.</param>
        private static void ValidateCurvePercentages(CctMultiChannelViewModelData concreteViewModel)
        {
            ParameterList<CctCurves> allCurves = concreteViewModel.CctCurves.Parameters;
            // This assumes the curve list holds at least NumberOfActiveCurves entries. Inactive
            // curves beyond that count are never checked.
            for (int curveIndex = 0; curveIndex < concreteViewModel.NumberOfActiveCurves.Value; curveIndex++)
            {
                CctCurves curve = allCurves[curveIndex];

                //Check if cold and warm percentages add up to more than 100. If so update status message.
                if ((curve.ColdPercentageParameter.Value + curve.WarmPercentageParameter.Value) > 100)
                {
                    curve.WarmPercentageParameter.StatusMessage
                        = curve.ColdPercentageParameter.StatusMessage
                        = Strings.LocalizedString16;

                    curve.WarmPercentageParameter.Status = curve.ColdPercentageParameter.Status = ParameterStatus.Invalid;
                }
                //validate against min cct value
                if (curve.CctCurveValueParameter.Value < concreteViewModel.MinCctValue.Value)
                {
                    curve.CctCurveValueParameter.StatusMessage = Strings.LocalizedString8;
                    curve.CctCurveValueParameter.Status = ParameterStatus.Invalid;
                }
                //validate against max cct value
                else if (curve.CctCurveValueParameter.Value > concreteViewModel.MaxCctValue.Value)
                {
                    curve.CctCurveValueParameter.StatusMessage = Strings.LocalizedString7;
                    curve.CctCurveValueParameter.Status = ParameterStatus.Invalid;
                }
            }
        }

        /// <summary>
        /// Validates that the curve values are in ascending order.
        /// </summary>
        /// <param name="concreteViewModel">The view model data.</param>
        private static void ValidateCurveValues(CctMultiChannelViewModelData concreteViewModel)
        {
            // With no active curves there is no order to check.
            if (concreteViewModel.NumberOfActiveCurves.Value < 1)
            {
                return;
            }
            // Starting at 0 means the first active curve value must be above 0. Equal neighbours
            // also count as out of order: 3000, 3000 flags the second.
            int maxCurveValue = 0;
            ParameterList<CctCurves> allCurves = concreteViewModel.CctCurves.Parameters;

            for (int curveIndex = 0; curveIndex < concreteViewModel.NumberOfActiveCurves.Value; curveIndex++)
            {
                CctCurves curve = allCurves[curveIndex];

                //Validate if value is not greater than last value. If so update status message.
                if (curve.CctCurveValueParameter.Value <= maxCurveValue)
                {
                    curve.CctCurveValueParameter.StatusMessage = Strings.LocalizedString3;
                    curve.CctCurveValueParameter.Status = ParameterStatus.Invalid;
                }
                maxCurveValue = Math.Max(curve.CctCurveValueParameter.Value, maxCurveValue);
            }
        }

        #endregion
    }
}
