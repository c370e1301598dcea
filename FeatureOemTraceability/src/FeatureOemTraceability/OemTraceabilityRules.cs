/*
 * Holds the OEM traceability rules that link the validators. ApplyIdentificationRules resets
 * statuses and fills placeholders on a valid model, then hands it to ValidateGtinByFormat. That
 * method runs the shared GeneralFieldsValidator first and then the validator the factory picks for
 * the model's format. The order matters because the general pass can rewrite FormatIdentifier, and
 * the second lookup must see the rewritten value. GeneralFieldsValidator also uses NormalizeGtin
 * and the GTIN placeholder.
 */
using FeatureGenerics.ViewModel;
using System;

namespace FeatureOemTraceability
{
    internal static class OemTraceabilityRules
    {
        /// <summary>
        /// Matches the -1 case in ValidatorFactory that yields GeneralFieldsValidator, so a change
        /// here needs the same change there.
        /// </summary>
        private const int GENERAL_FIELDS_FORMAT = -1;

        #region Public methods

        internal static void ValidateGtinByFormat(FeatureGenerics.ViewModel.FeatureViewModel viewModel)
        {
            // Any other FeatureViewModel type is rejected with an ArgumentException that names the
            // expected type.
            if (!(viewModel is OemTraceabilityViewModelData model))
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(OemTraceabilityViewModelData)));
            // general common fields format validations
            ValidatorFactory.GetValidatorForFormat(GENERAL_FIELDS_FORMAT).ValidateModel(model);
            // supported format specific validations
            ValidatorFactory.GetValidatorForFormat(model.FormatIdentifier.Value).ValidateModel(model);
        }
        /// <summary>
        /// GTIN number default should be "0"
        /// </summary>
        internal static string NormalizeGtin( FeatureGenerics.ViewModel.Parameter<string> value )
        {
            // A null Parameter, a null Value and an empty string all map to the placeholder, while
            // whitespace is kept as entered.
            if ( value?.Value == null ||
                value.Value == string.Empty )
                return EmptyGtinPlaceholder;

            return value.Value;
        }
        /// <summary>
        /// IdentificationNumber default with 0
        /// </summary>
        internal static string NormalizeIdentificationNumber( FeatureGenerics.ViewModel.Parameter<string> value )
        {
            if ( value?.Value == null || 
                value.Value == string.Empty )
                return EmptyIdentificationPlaceholder;

            return value.Value;
        }

        internal static void ApplyIdentificationRules( FeatureGenerics.ViewModel.FeatureViewModel viewModel )
        {
            if ( !( viewModel is OemTraceabilityViewModelData model ) )
                throw new ArgumentException( string.Format( FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof( OemTraceabilityViewModelData ) ) );

            // An invalid model is left untouched: no status is reset and no format validation
            // runs.
            if ( model.IsValid )
            {
                // Statuses are set to Valid here, so that only the errors set by the format
                // validation at the end remain.
                model.Gtin.Value = NormalizeGtin( model.Gtin );
                model.Gtin.Status = ParameterStatus.Valid;
                model.Gtin.StatusMessage = string.Empty;
                // Without HasUseDeviceUid, the identification number is neither normalized nor
                // reset.
                if ( model.HasUseDeviceUid )
                {
                    if ( model.UseDeviceUid.Value )
                    {
                        model.IdentificationNumber.Value = NormalizeIdentificationNumber( model.IdentificationNumber );
                        model.IdentificationNumber.Status = ParameterStatus.Valid;
                        model.IdentificationNumber.StatusMessage = string.Empty;
                    }
                    else
                    {
                        // An empty number stays empty here instead of becoming "0";
                        // GeneralFieldsValidator replaces it later in the same call.
                        if ( string.IsNullOrEmpty( model.IdentificationNumber.Value ) )
                        {
                            model.IdentificationNumber.Status = ParameterStatus.Valid;
                            model.IdentificationNumber.StatusMessage = string.Empty;
                        }
                        else
                        {
                            model.IdentificationNumber.Value = NormalizeIdentificationNumber( model.IdentificationNumber );
                            model.IdentificationNumber.Status = ParameterStatus.Valid;
                            model.IdentificationNumber.StatusMessage = string.Empty;
                        }
                    }
                }

                // With the dynamic date indicator on, any earlier error on the manufacture date is
                // cleared.
                if ( model.UseDynamicDateIndicator.Value )
                {
                    model.LuminaireDateOfManufacture.Status = ParameterStatus.Valid;
                    model.LuminaireDateOfManufacture.StatusMessage = string.Empty;
                }

                // Runs last so that the validators' results override the Valid statuses set above.
                ValidateGtinByFormat( model );
            }
        }
        #endregion  Public methods

        internal static string EmptyGtinPlaceholder
        {
            get
            {
                return "0";
            }
        }

        internal static string EmptyIdentificationPlaceholder
        {
            get
            {
                return "0";
            }
        }

        internal static int FieldWidthLimit
        {
            get
            {
                return 13;
            }
        }

        internal static int MinimumFieldWidth
        {
            get
            {
                return 3;
            }
        }
    }
}
