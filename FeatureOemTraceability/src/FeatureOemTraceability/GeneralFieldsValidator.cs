/*
 * Runs the checks that apply to every content format on an OEM traceability view model. It
 * corrects values in place and sets each field's Status and StatusMessage. It first moves the
 * format identifier onto a supported key, then checks the GTIN's length and digits against a limit
 * read from its Max. Last, it normalizes or rejects the identification number. Nothing is
 * returned, so callers read the outcome from the model, and the format-specific validator that
 * runs next sees the corrected format identifier.
 */
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using System.Linq;

namespace FeatureOemTraceability
{
    internal class GeneralFieldsValidator : ParameterValidator, IFormatValidator
    {
        public void ValidateModel( OemTraceabilityViewModelData model )
        {
            Dictionary<ushort, string> supportedFormats = model.SupportedContentFormat;
            // An unknown identifier is not reported as an error; it is replaced by the smallest
            // supported key and marked valid. For example, with keys {1, 3}, a value of 7 becomes
            // 1. An empty SupportedContentFormat makes Min throw InvalidOperationException.
            if ( !supportedFormats.ContainsKey( model.FormatIdentifier.Value ) )
            {
                model.FormatIdentifier.Value = model.SupportedContentFormat.Keys.Min();
                model.FormatIdentifier.Status = ParameterStatus.Valid;
                model.FormatIdentifier.StatusMessage = string.Empty;
            }

            // Max holds the GTIN limit as text, and the required length is one less than it. For
            // example, a Max of "14" requires exactly 13 characters. A non-numeric Max makes
            // int.Parse throw.
            int gtinLength = int.Parse( model.Gtin.Max ) - 1;
            model.Gtin.Value = OemTraceabilityRules.NormalizeGtin( model.Gtin );
            // NormalizeGtin turns null or empty into the placeholder "0", which is accepted as
            // valid. A value of the right length with only digits keeps whatever Status it already
            // had.
            if ( model.Gtin.Value != OemTraceabilityRules.EmptyGtinPlaceholder )
            {
                if ( model.Gtin.Value.Length > 0 && model.Gtin.Value.Length != gtinLength )
                {
                    model.Gtin.Status = ParameterStatus.Invalid;
                    model.Gtin.StatusMessage = Strings.ValueNotValid;
                }
                else if ( model.Gtin.Value.Length > 0 && !IsDigitsOnly( model.Gtin.Value ) )
                {
                    model.Gtin.Status = ParameterStatus.Invalid;
                    model.Gtin.StatusMessage = Strings.OnlyDigitsAllowed;
                }
            }
            else
            {
                model.Gtin.Status = ParameterStatus.Valid;
                model.Gtin.StatusMessage = string.Empty;
            }

            // With UseDeviceUid set or nothing entered, the field is overwritten with the table
            // value and the method stops before the numeric checks.
            if ( model.UseDeviceUid.Value || string.IsNullOrEmpty( model.IdentificationNumber.Value ) )
            {
                model.IdentificationNumber.Value = FormatStringTable.qg( 36080 );
                model.IdentificationNumber.Status = ParameterStatus.Valid;
                model.IdentificationNumber.StatusMessage = string.Empty;
                return;
            }

            // Text that ulong cannot parse, such as letters or values above 18446744073709551615,
            // is rejected and left as typed.
            if ( !ulong.TryParse( model.IdentificationNumber.Value, out ulong _ ) )
            {
                model.IdentificationNumber.Status = ParameterStatus.Invalid;
                model.IdentificationNumber.StatusMessage = Strings.ValueNotValid;
                return;
            }

            // Leading zeros are stripped, so "000123" becomes "123", and an all-zero entry such as
            // "000" becomes an empty string.
            model.IdentificationNumber.Value = model.IdentificationNumber.Value.TrimStart( '0' );
            model.IdentificationNumber.Status = ParameterStatus.Valid;
            model.IdentificationNumber.StatusMessage = string.Empty;
        }

        /// <summary>
        /// char.IsDigit also accepts Unicode decimal digits from other scripts, not only ASCII 0 to
        /// 9.
        /// </summary>
        private bool IsDigitsOnly( string inputString )
        {
            return inputString.All( char.IsDigit );
        }
    }
}
