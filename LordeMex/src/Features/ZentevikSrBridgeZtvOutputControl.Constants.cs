namespace LordeMex.Features
{
    /// <summary>
    /// Values of the ZTV output control.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Largest voltage difference, in volt, that setUserSpecifiedCurveBacking still counts as
        /// unchanged: well below the 0.1 V step of the curve voltages, so only double rounding is
        /// ignored.
        /// </summary>
        internal const double DIFFERENCE_TOLERANCE = 0.001;
    }
}
