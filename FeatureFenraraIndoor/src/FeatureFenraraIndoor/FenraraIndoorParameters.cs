/*
 * Supplies fixed string keys for the FENRARA indoor settings through static read-only properties,
 * each returning a literal. The schedule uses four of them, RStartDim, RStopDim, RTurnOff and
 * DimLevel, to register and look up its sub-parameters.
 */
namespace FeatureFenraraIndoor
{
    /// <summary>
    /// These strings are the dictionary keys used by FENRARAIndoorSchedule. Changing one changes the
    /// key under which that parameter is stored and looked up.
    /// </summary>
    public class FENRARAIndoorParameters
    {
        public static string Betavalue
        {
            get { return "BetaValue"; }
        }
        public static string Resistancevalue
        {
            get { return "ResistanceValue"; }
        }
        public static string Schedule
        {
            get { return "Schedule"; }
        }
        /// <summary>
        /// The property is named MinValueDistance but its key string is MinValue, so any code
        /// matching the literal must use MinValue.
        /// </summary>
        public static string MinValueDistance
        {
            get { return "MinValue"; }
        }
        public static string HasTurnOffPoint
        {
            get { return "HasTurnOffPoint"; }
        }
        /// <summary>
        /// These four key values contain underscores that their property names lack, such as
        /// R_StartDim for RStartDim.
        /// </summary>
        public static string RStartDim
        {
            get { return "R_StartDim"; }
        }
        public static string RStopDim
        {
            get { return "R_StopDim"; }
        }
        public static string RTurnOff
        {
            get { return "R_TurnOff"; }
        }
        public static string DimLevel
        {
            get { return "DimLevel"; }
        }
        public static string LedLightEnginesEnabled
        {
            get { return "LedLightEnginesEnabled"; }
        }
        public static string SelectedResistance
        {
            get { return "SelectedResistance"; }
        }
    }
}
