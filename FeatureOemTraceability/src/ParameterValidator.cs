/*
 * Checks user-entered parameter values and records the result on the Parameter object itself. Each
 * check sets Status to Valid or Invalid and sets StatusMessage to an empty string or a localized
 * error text. Integer parameters go through the shared inclusive IsWithinRange check, and some
 * first get a special-value shortcut that accepts a value even outside Min..Max. String parameters
 * first pass the printable-character test in CharactersMatch, and the date of manufacture then
 * goes through IsValidDate, which picks a padded or an unpadded parsing path by format identifier.
 * The Validate methods return nothing, so callers read Status and StatusMessage afterwards.
 */
using FeatureGenerics.ViewModel;
using System.Linq;

internal class ParameterValidator
{
    private const int ONE_BYTE_MASK = 0xff;
    private const int TWO_BYTE_MASK = 0xffff;

    /// <summary>
    /// With allDigits set, every character must be '0' to '9'. Otherwise every character must lie
    /// in 0x20..0x7f, which is printable ASCII plus DEL. An empty string passes either test because
    /// All is true on no elements, and a null string makes All throw ArgumentNullException.
    /// </summary>
    protected bool CharactersMatch(string inputStr, bool allDigits = false)
    {
        return allDigits ? inputStr.All(c => c >= '0' && c <= '9') : inputStr.All(c => c >= 0x20 && c <= 0x7f);
    }

    /// <summary>
    /// The character check runs first, so non-printable input gets the generic message. Only
    /// printable input reaches IsValidDate. Its failure message depends on whether formatIdentifier
    /// equals CodeSource.qj(5), the same value that sends IsValidDate down the padded path.
    /// </summary>
    protected void ValidateDateOfManufacture(Parameter<string> dateOfManufacture, int formatIdentifier)
    {
        // The do/while(false) wrapper lets each failed check break out before the final Valid
        // assignment. Each path writes one Status/StatusMessage pair, replacing whatever an
        // earlier call left there.
        do
        {
            if ( !CharactersMatch(dateOfManufacture.Value) ) 
            {
                dateOfManufacture.Status = ParameterStatus.Invalid;
                dateOfManufacture.StatusMessage = FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            if ( !IsValidDate(dateOfManufacture.Value, formatIdentifier) )
            {
                dateOfManufacture.Status = ParameterStatus.Invalid;
                dateOfManufacture.StatusMessage = 
                    formatIdentifier == CodeSource.qj(5) ? FeatureOemTraceability.Strings.dateOfManufacture_Format1_InvalidMessage : FeatureOemTraceability.Strings.dateOfManufacture_Format2_InvalidMessage; 
                break;
            }

            dateOfManufacture.Status = ParameterStatus.Valid;
            dateOfManufacture.StatusMessage = string.Empty;
        } while ( false );
    }

    /// <summary>
    /// The range is inclusive at both ends: with minimum 0 and maximum 100, the values 0 and 100
    /// pass while -1 and 101 fail. If minimum exceeds maximum, no input passes.
    /// </summary>
    protected bool IsWithinRange(int input, int minimum, int maximum)
    {
        if ( input < minimum )
        {
            return false;
        }

        return input <= maximum;
    }

    protected void ValidateMinAcVoltage(Parameter<int> minacVoltage)
    {
        do
        {
            // The value CodeSource.qj(31) is accepted before the range check, so it stays Valid
            // even when it lies outside Min..Max. ValidateMaxAcVoltage and
            // ValidateColorTemperature accept the same value.
            if ( minacVoltage.Value == CodeSource.qj(31) )
            {
                minacVoltage.StatusMessage = string.Empty;
                minacVoltage.Status = ParameterStatus.Valid;
                break;
            }

            // An out-of-range number gets the generic invalid-character message, not a
            // range-specific one, and the same holds for every integer validator below.
            if (!IsWithinRange(minacVoltage.Value, minacVoltage.Min, minacVoltage.Max))
            {
                minacVoltage.Status = ParameterStatus.Invalid;
                minacVoltage.StatusMessage = FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            minacVoltage.Status = ParameterStatus.Valid;
            minacVoltage.StatusMessage = string.Empty;
        } while (false);
    }

    protected void ValidateMaxAcVoltage(Parameter<int> maxacVoltage)
    {
        do
        {
            if ( maxacVoltage.Value == CodeSource.qj(31) )
            {
                maxacVoltage.StatusMessage = string.Empty;
                maxacVoltage.Status = ParameterStatus.Valid;
                break;
            }

            if ( !IsWithinRange(maxacVoltage.Value, maxacVoltage.Min, maxacVoltage.Max) )
            {
                maxacVoltage.Status = ParameterStatus.Invalid;
                maxacVoltage.StatusMessage = 
                    FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            maxacVoltage.Status = ParameterStatus.Valid;
            maxacVoltage.StatusMessage = string.Empty;

        } while ( false );
    }

    /// <summary>
    /// There is no special value here: the Parameter's own Min and Max bound the value directly.
    /// The light output, light source, color code, input power and DALI dim-level validators follow
    /// the same single range check.
    /// </summary>
    protected void ValidateNominalInputPower(Parameter<int> nominalInputPower)
    {
        do
        {
            if ( !IsWithinRange(
                nominalInputPower.Value,
                nominalInputPower.Min,
                nominalInputPower.Max) )
            {
                nominalInputPower.Status = ParameterStatus.Invalid;
                nominalInputPower.StatusMessage = 
                    FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            nominalInputPower.Status = ParameterStatus.Valid;
            nominalInputPower.StatusMessage = string.Empty;

        } while ( false );
    }

    protected void ValidateLightOutput(Parameter<int> lightOutput)
    {
        do
        {
            if ( !IsWithinRange(
                lightOutput.Value,
                lightOutput.Min,
                lightOutput.Max) )
            {
                lightOutput.Status = ParameterStatus.Invalid;
                lightOutput.StatusMessage = FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            lightOutput.Status = ParameterStatus.Valid;
            lightOutput.StatusMessage = string.Empty;

        } while ( false );
    }

    protected void ValidateLuminaireLightSource(Parameter<int> luminairelightsource)
    {
        do
        {
            if ( !IsWithinRange(
                luminairelightsource.Value,
                luminairelightsource.Min,
                luminairelightsource.Max) )
            {
                luminairelightsource.Status = ParameterStatus.Invalid;
                luminairelightsource.StatusMessage =
                    FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            luminairelightsource.Status = ParameterStatus.Valid;
            luminairelightsource.StatusMessage = string.Empty;

        } while ( false );
    }

    protected void ValidateLuminaireColorCode(Parameter<int> luminairecolorcode)
    {
        do
        {
            if ( !IsWithinRange(
                luminairecolorcode.Value,
                luminairecolorcode.Min,
                luminairecolorcode.Max) )
            {
                luminairecolorcode.Status = ParameterStatus.Invalid;
                luminairecolorcode.StatusMessage =
                    FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            luminairecolorcode.Status = ParameterStatus.Valid;
            luminairecolorcode.StatusMessage = string.Empty;

        } while ( false );
    }

    protected void ValidateColorTemperature(Parameter<int> cct)
    {
        do
        {
            // Two values, CodeSource.qj(32) and CodeSource.qj(31), skip the range check. Any other
            // value must lie within Min..Max inclusive.
            if ( cct.Value == CodeSource.qj(32) || cct.Value == CodeSource.qj(31) )
            {
                cct.Status = ParameterStatus.Valid;
                cct.StatusMessage = string.Empty;
                break;
            }

            if ( !IsWithinRange(
                cct.Value,
                cct.Min,
                cct.Max) )
            {
                cct.Status = ParameterStatus.Invalid;
                cct.StatusMessage = FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            cct.Status = ParameterStatus.Valid;
            cct.StatusMessage = string.Empty;

        } while ( false );
    }

    protected void ValidateDistributionType(Parameter<int> distributiontype)
    {
        do
        {
            // CodeSource.qj(17) is accepted regardless of Min and Max. All other values must fall
            // in range.
            if ( distributiontype.Value == CodeSource.qj(17) )
            {
                distributiontype.Status = ParameterStatus.Valid;
                distributiontype.StatusMessage = string.Empty;
                break;
            }

            if ( !IsWithinRange(
                distributiontype.Value,
                distributiontype.Min,
                distributiontype.Max) )
            {
                distributiontype.Status = ParameterStatus.Invalid;
                distributiontype.StatusMessage =
                    FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            distributiontype.Status = ParameterStatus.Valid;
            distributiontype.StatusMessage = string.Empty;

        } while ( false );
    }

    protected void ValidateInputPowerAtNominal(Parameter<int> inputpoweratnominalinputpower)
    {
        do
        {
            if ( !IsWithinRange(
                inputpoweratnominalinputpower.Value,
                inputpoweratnominalinputpower.Min,
                inputpoweratnominalinputpower.Max) )
            {
                inputpoweratnominalinputpower.Status = ParameterStatus.Invalid;
                inputpoweratnominalinputpower.StatusMessage =
                    FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            inputpoweratnominalinputpower.Status = ParameterStatus.Valid;
            inputpoweratnominalinputpower.StatusMessage = string.Empty;

        } while ( false );
    }

    protected void ValidateInputPowerAtPhysical(Parameter<int> inputpoweratphysicalinputpower)
    {
        do
        {
            if ( !IsWithinRange(
                inputpoweratphysicalinputpower.Value,
                inputpoweratphysicalinputpower.Min,
                inputpoweratphysicalinputpower.Max) )
            {
                inputpoweratphysicalinputpower.Status = ParameterStatus.Invalid;
                inputpoweratphysicalinputpower.StatusMessage =
                    FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            inputpoweratphysicalinputpower.Status = ParameterStatus.Valid;
            inputpoweratphysicalinputpower.StatusMessage = string.Empty;

        } while ( false );
    }

    protected void ValidateDaliDimLevelPointNine(Parameter<int> dalidimLevelpfzerodotNine)
    {
        do
        {
            if ( !IsWithinRange(
                dalidimLevelpfzerodotNine.Value,
                dalidimLevelpfzerodotNine.Min,
                dalidimLevelpfzerodotNine.Max) )
            {
                dalidimLevelpfzerodotNine.Status = ParameterStatus.Invalid;
                dalidimLevelpfzerodotNine.StatusMessage =
                    FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            dalidimLevelpfzerodotNine.Status = ParameterStatus.Valid;
            dalidimLevelpfzerodotNine.StatusMessage = string.Empty;

        } while ( false );
    }
    protected void ValidateDaliDimLevelPointSeven(Parameter<int> dalidimLevelpfzerodotSeven)
    {
        do
        {
            if ( !IsWithinRange(
                dalidimLevelpfzerodotSeven.Value,
                dalidimLevelpfzerodotSeven.Min,
                dalidimLevelpfzerodotSeven.Max) )
            {
                dalidimLevelpfzerodotSeven.Status = ParameterStatus.Invalid;
                dalidimLevelpfzerodotSeven.StatusMessage =
                    FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            dalidimLevelpfzerodotSeven.Status = ParameterStatus.Valid;
            dalidimLevelpfzerodotSeven.StatusMessage = string.Empty;

        } while ( false );
    }
    protected void ValidateDaliDimLevelPointEight(Parameter<int> dalidimLevelpfzerodoteight)
    {
        do
        {
            if ( !IsWithinRange(
                dalidimLevelpfzerodoteight.Value,
                dalidimLevelpfzerodoteight.Min,
                dalidimLevelpfzerodoteight.Max) )
            {
                dalidimLevelpfzerodoteight.Status = ParameterStatus.Invalid;
                dalidimLevelpfzerodoteight.StatusMessage =
                    FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            dalidimLevelpfzerodoteight.Status = ParameterStatus.Valid;
            dalidimLevelpfzerodoteight.StatusMessage = string.Empty;

        } while ( false );
    }

    /// <summary>
    /// This overload for a string-typed parameter is chosen over the int version by the Parameter
    /// type argument. It applies only the printable-ASCII test, so an empty string is Valid and no
    /// length limit is checked.
    /// </summary>
    protected void ValidateMinAcVoltage(Parameter<string> parameter)
    {
        do
        {
            if ( !CharactersMatch(parameter.Value) )
            {
                parameter.Status = ParameterStatus.Invalid;
                parameter.StatusMessage = FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            parameter.Status = ParameterStatus.Valid;
            parameter.StatusMessage = string.Empty;

        } while ( false );
    }

    protected void ValidateMaxAcVoltage(Parameter<string> parameter)
    {
        do
        {
            if ( !CharactersMatch(parameter.Value) )
            {
                parameter.Status = ParameterStatus.Invalid;
                parameter.StatusMessage = FeatureGenerics.FeatureGenericStrings.Validator_InvalidInputCharacter;
                break;
            }

            // The length limit is Max parsed as an integer: a Max of "10" accepts up to ten
            // characters, and eleven get the product identifier length message. int.Parse throws
            // FormatException if Max is not numeric text.
            if ( parameter.Value.Length <= int.Parse(parameter.Max) )
            {
                parameter.Status = ParameterStatus.Valid;
                parameter.StatusMessage = string.Empty;
                break;
            }

            parameter.Status = ParameterStatus.Invalid;
            parameter.StatusMessage = FeatureOemTraceability.Strings.productIdentifier_Length_InvalidMessage;

        } while ( false );
    }

    /// <summary>
    /// An empty or null date counts as numeric, leaving the decision to IsValidDate's later steps.
    /// Otherwise every character must be '0' to '9'.
    /// </summary>
    private bool IsDateNumeric(string completeDate)
    {
        if ( string.IsNullOrEmpty(completeDate) )
        {
            return true;
        }

        return completeDate.All(c => c >= '0' && c <= '9');
    }

    /// <summary>
    /// Digits are checked first, so both paths parse only numeric text. On the unpadded path, the
    /// first four characters form two two-digit fields and anything after the fourth character is
    /// ignored. For example, "2312" and "231299" both give first 23 and second 12.
    /// </summary>
    private bool IsValidDate(string completeDate, int formatIdentifier)
    {
        if ( !IsDateNumeric(completeDate) )
        {
            return false;
        }

        if ( formatIdentifier == CodeSource.qj(5) )
        {
            return IsValidPaddedDate(completeDate);
        }

        // On the unpadded path, empty input is accepted. A non-empty value shorter than four
        // characters, such as "231", is rejected before any substring is taken.
        if ( string.IsNullOrEmpty(completeDate) )
        {
            return true;
        }

        if ( completeDate.Length < 4 )
        {
            return false;
        }

        byte first;
        byte second;
        if ( !byte.TryParse(completeDate.Substring(0, 2), out first) ||
             !byte.TryParse(completeDate.Substring(2, 2), out second) )
        {
            return false;
        }

        // first is capped at CodeSource.qj(33) and second at CodeSource.qj(34), the same bounds
        // the padded path applies.
        if ( first > CodeSource.qj(33) )
        {
            return false;
        }

        // second may be 0 only when formatIdentifier is 1. So "2300" passes under format 1 but
        // fails under any other unpadded format.
        if ( formatIdentifier != 1 && second < 1 )
        {
            return false;
        }

        return second <= CodeSource.qj(34);
    }

    private bool IsValidPaddedDate(string completeDate)
    {
        // Input shorter than four characters is left-padded with the character CodeSource.qj(35)
        // up to length four, rather than being rejected as on the unpadded path. Longer input is
        // not truncated, so only its first four characters are parsed below.
        completeDate = completeDate.PadLeft(4, (char)CodeSource.qj(35));

        // A padded result that is empty or all whitespace is accepted without any parsing.
        if ( string.IsNullOrWhiteSpace(completeDate) )
        {
            return true;
        }

        byte first;
        if ( !byte.TryParse(completeDate.Substring(0, 2), out first) )
        {
            return false;
        }

        byte second;
        if ( !byte.TryParse(completeDate.Substring(2, 2), out second) )
        {
            return false;
        }

        // Here second must be at least 1 for every input, unlike the unpadded path, where format 1
        // allows 0.
        return first <= CodeSource.qj(33) && second >= 1 && second <= CodeSource.qj(34);
    }
}
