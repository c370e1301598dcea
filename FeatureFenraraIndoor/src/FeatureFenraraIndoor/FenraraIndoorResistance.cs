/*
 * Holds one NTC option with its beta value, resistance, series resistor and read-only flag, for
 * list boxes offering resistance equivalences; all five values are given to the constructor.
 */
namespace FeatureFenraraIndoor
{
    /// <summary>
    /// Data class for listboxes that need resistance equivalences
    /// </summary>
    public class FenraraIndoorResistance
    {

        public FenraraIndoorResistance(FENRARAIndoorViewModelData.NtcOptions name, int betaValue, int resistanceValue, int seriesResistor, bool readOnly)
        {
            Name = name;
            BetaValue = betaValue;
            ResistanceValue = resistanceValue;
            SeriesResistor = seriesResistor;
            ReadOnly = readOnly;
        }
        public FENRARAIndoorViewModelData.NtcOptions Name { get; set; }
        public int BetaValue { get; set; }
        public int ResistanceValue { get; set; }
        public int SeriesResistor { get; set; }
        /// <summary>
        /// Only the constructor can set ReadOnly, so it stays fixed per instance while the other
        /// four properties remain writable.
        /// </summary>
        public bool ReadOnly { get; private set; }
    }
}
