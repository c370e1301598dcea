/*
 * Checks and repairs the parameters of a Dali102DCViewModelData model that has two channels: one
 * set of unsuffixed properties and one set ending in _2, each handled by the same rules. Validate
 * leaves the values as they are and marks offending parameters with Warning status and a localized
 * message. Normalize rewrites the offending values instead. Both methods throw ArgumentException
 * unless given that model type. Both run their checks at most once, and only while IsValid reports
 * false.
 */
using FeatureGenerics.ViewModel;
using System;

namespace FeatureDali102DC
{
    /// <summary>
    /// Class containing methods for validating and adjusting the parameters of a 'Dali102DC' feature.
    /// </summary>
    public static class Dali102DCModelValidator
    {
        /// <summary>
        /// Method for validating the parameters of the 'Dali102DC' feature's model.
        /// </summary>
        /// <param name="viewModel">Model containing parameters to validate against.</param>
        internal static void Validate(FeatureViewModel viewModel)
        {
            // A null argument or a model of another type makes this null, and both cases end in
            // the ArgumentException below.
            Dali102DCViewModelData data = viewModel as Dali102DCViewModelData;
            if (data == null)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(Dali102DCViewModelData)));
            }

            // The break at the end means this body runs no more than once; it is skipped entirely
            // when the model is already valid.
            while (!data.IsValid)
            {
                // Addresses above ConstantTable.nf(29) are flagged, except the single value
                // ConstantTable.nf(30), which is let through.
                if (data.ShortAddress.Value > ConstantTable.nf(29) &&
                    data.ShortAddress.Value != ConstantTable.nf(30))
                {
                    // This only raises warnings; parameters that pass keep whatever Status they
                    // already had.
                    data.ShortAddress.Status = ParameterStatus.Warning;
                    data.ShortAddress.StatusMessage = Strings.LocalizedText07;
                }

                // Zero is exempt; any other value below ConstantTable.nf(31) is flagged.
                if (data.OperatingMode.Value < ConstantTable.nf(31) &&
                    data.OperatingMode.Value != 0)
                {
                    data.OperatingMode.Status = ParameterStatus.Warning;
                    data.OperatingMode.StatusMessage = Strings.LocalizedText06;
                }

                // This and the next check test the same inequality from each side, so MinLevel and
                // MaxLevel are always flagged together.
                if (data.MinLevel.Value > data.MaxLevel.Value)
                {
                    data.MinLevel.Status = ParameterStatus.Warning;
                    data.MinLevel.StatusMessage = Strings.LocalizedText11;
                }
                
                if (data.MaxLevel.Value < data.MinLevel.Value)
                {
                    data.MaxLevel.Status = ParameterStatus.Warning;
                    data.MaxLevel.StatusMessage = Strings.LocalizedText09;
                }

                // The second channel repeats the first channel's rules with the same messages.
                if (data.ShortAddress_2.Value > ConstantTable.nf(29) &&
                    data.ShortAddress_2.Value != ConstantTable.nf(30))
                {
                    data.ShortAddress_2.Status = ParameterStatus.Warning;
                    data.ShortAddress_2.StatusMessage = Strings.LocalizedText07;
                }

                if (data.OperatingMode_2.Value < ConstantTable.nf(31) &&
                    data.OperatingMode_2.Value != 0)
                {
                    data.OperatingMode_2.Status = ParameterStatus.Warning;
                    data.OperatingMode_2.StatusMessage = Strings.LocalizedText06;
                }

                if (data.MinLevel_2.Value > data.MaxLevel_2.Value)
                {
                    data.MinLevel_2.Status = ParameterStatus.Warning;
                    data.MinLevel_2.StatusMessage = Strings.LocalizedText11;
                }
                
                if (data.MaxLevel_2.Value < data.MinLevel_2.Value)
                {
                    data.MaxLevel_2.Status = ParameterStatus.Warning;
                    data.MaxLevel_2.StatusMessage = Strings.LocalizedText09;
                }

                break;
            }
        }
        
        /// <summary>
        /// Method adjusting 'Dali102DC' feature parameters that are invalid.
        /// </summary>
        /// <param name="viewModel">Model containing parameters to adjust.</param>
        internal static void Normalize(FeatureViewModel viewModel)
        {
            Dali102DCViewModelData data = viewModel as Dali102DCViewModelData;
            if (data == null)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(Dali102DCViewModelData)));
            }

            while (!data.IsValid)
            {
                // Values above ConstantTable.nf(29) are clamped down to it, while
                // ConstantTable.nf(30) is kept unchanged.
                if (data.ShortAddress.Value > ConstantTable.nf(29))
                {
                    if (data.ShortAddress.Value != ConstantTable.nf(30))
                    {
                        data.ShortAddress.Value = (byte)ConstantTable.nf(29);
                        // The repaired value's status is reset here, so a Warning left by Validate
                        // is cleared.
                        data.ShortAddress.Status = ParameterStatus.Valid;
                        data.ShortAddress.StatusMessage = string.Empty;
                    }
                }

                // A nonzero mode below ConstantTable.nf(31) is raised to that bound, and zero is
                // left alone.
                if (data.OperatingMode.Value < ConstantTable.nf(31) &&
                    data.OperatingMode.Value != 0)
                {
                    data.OperatingMode.Value = (byte)ConstantTable.nf(31);
                    data.OperatingMode.Status = ParameterStatus.Valid;
                    data.OperatingMode.StatusMessage = string.Empty;
                }

                // An inverted range is repaired by raising MaxLevel to MinLevel; for example, Min
                // 200 and Max 100 give Max 200 before Clip runs. Unlike the address and mode
                // repairs, Status and StatusMessage are not touched here.
                if (data.MinLevel.Value > data.MaxLevel.Value)
                {
                    data.MaxLevel.Value = data.MinLevel.Value;
                    data.MaxLevel.Clip();
                }
                
                // This check fires only if Clip left MaxLevel below MinLevel; MinLevel is then
                // lowered to match.
                if (data.MaxLevel.Value < data.MinLevel.Value)
                {
                    data.MinLevel.Value = data.MaxLevel.Value;
                    data.MinLevel.Clip();
                }

                // The second channel is repaired with the same rules, in the same order.
                if (data.ShortAddress_2.Value > ConstantTable.nf(29))
                {
                    if (data.ShortAddress_2.Value != ConstantTable.nf(30))
                    {
                        data.ShortAddress_2.Value = (byte)ConstantTable.nf(29);
                        data.ShortAddress_2.Status = ParameterStatus.Valid;
                        data.ShortAddress_2.StatusMessage = string.Empty;
                    }
                }

                if (data.OperatingMode_2.Value < ConstantTable.nf(31) &&
                    data.OperatingMode_2.Value != 0)
                {
                    data.OperatingMode_2.Value = (byte)ConstantTable.nf(31);
                    data.OperatingMode_2.Status = ParameterStatus.Valid;
                    data.OperatingMode_2.StatusMessage = string.Empty;
                }

                if (data.MinLevel_2.Value > data.MaxLevel_2.Value)
                {
                    data.MaxLevel_2.Value = data.MinLevel_2.Value;
                    data.MaxLevel_2.Clip();
                }
                
                if (data.MaxLevel_2.Value < data.MinLevel_2.Value)
                {
                    data.MinLevel_2.Value = data.MaxLevel_2.Value;
                    data.MinLevel_2.Clip();
                }

                // The method leaves after one pass even if IsValid is still false.
                break;
            }
        }
    }
}
