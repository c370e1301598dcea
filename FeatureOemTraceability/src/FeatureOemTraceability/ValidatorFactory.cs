/*
 * Maps a format identifier to a newly created validator. OemTraceabilityRules calls it twice per
 * validation: once with -1 for the shared checks, then with the model's format.
 */
namespace FeatureOemTraceability
{
    internal static class ValidatorFactory
    {
        internal static IFormatValidator GetValidatorForFormat( int formatIdentifier )
        {
            // Formats 0 and 2 share AdditionalInfoValidator with every unmatched identifier.
            switch ( formatIdentifier )
            {
                case -1:
                    return new GeneralFieldsValidator();
                case 1:
                    return new LuminaireDataApplier();
                case 3:
                    return new OemTraceabilityValidator();
                case 0:
                case 2:
                    return new AdditionalInfoValidator();
                default:
                    // Only an identifier equal to this computed value gets
                    // IdentificationNumberValidator.
                    if ( formatIdentifier == CodeSource.qj( 38 ) )
                        return new IdentificationNumberValidator();
                    return new AdditionalInfoValidator();
            }
        }
    }
}
