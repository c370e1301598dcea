namespace Utility
{
    /// <summary>
    /// Fixed names of the FenraraIndoor feature group; each value key reads as its own member name.
    /// </summary>
    public class FenraraIndoorFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "FenraraIndoor"; }
        }

        public string LongName
        {
            get { return "FenraraIndoor"; }
        }

        public string ShortName
        {
            get { return "FenraraIndoor"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string Resistance
        {
            get { return "Resistance"; }
        }

        public string SelectedNtcSetting
        {
            get { return "SelectedNtcSetting"; }
        }

        public string TempValues
        {
            get { return "TempValues"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string LedLightEnginesEnabled
        {
            get { return "LedLightEnginesEnabled"; }
        }

        public string DimLevel
        {
            get { return "DimLevel"; }
        }

        public string BetaValue
        {
            get { return "BetaValue"; }
        }

        public string Beta
        {
            get { return "Beta"; }
        }

        public string MinimumDimLevel
        {
            get { return "MinimumDimLevel"; }
        }

        public string MeasuredResistance
        {
            get { return "MeasuredResistance"; }
        }

        public string FenraraIndoorBank1
        {
            get { return "FenraraIndoorBank1"; }
        }

        public string AlphaCoeffecient
        {
            get { return "AlphaCoeffecient"; }
        }

        public string ResistanceValue
        {
            get { return "ResistanceValue"; }
        }

        public string ResistanceBeta
        {
            get { return "ResistanceBeta"; }
        }

        public string Fenrara
        {
            get { return "Fenrara"; }
        }
    }
}
