/*
 * Chooses which bin-range strategy object to return from a bin set number and a V1 flag; bin set
 * 1, 2 or 3 maps to its own strategy, and 0, null or any other value gets the default one.
 */
using FeatureDiagnostics;

internal static class BinRangesStrategyFactory
{
    public static IDiagnosticsBinRangesStrategy CreateBinRangesStrategy(int? binSet = 0, bool isDiagnosticsLedScriptV1 = false)
    {
        // When the V1 flag is set, bin sets 2 and 3 still get their own strategies, while every
        // other value (1, 0 or null) gets the V1 strategy.
        if (isDiagnosticsLedScriptV1 && binSet != 2 && binSet != 3)
        {
            return new DiagnosticsBinRangesStrategyLedScriptV1();
        }

        switch (binSet)
        {
            case 1:
                return new StandardBinRangesStrategy();
            case 2:
                return new AlternateBinRangesStrategy();
            case 3:
                return new ExtendedBinRangesStrategy();
            default:
                return new DefaultBinRangesStrategy();
        }
    }
}
