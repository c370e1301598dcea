namespace FeatureOemTraceability
{
    /// <summary>
    /// Validation of the view model fields of one traceability format; ValidatorFactory picks the
    /// implementation by format identifier.
    /// </summary>
    internal interface IFormatValidator
    {
        void ValidateModel( OemTraceabilityViewModelData model );
    }
}
