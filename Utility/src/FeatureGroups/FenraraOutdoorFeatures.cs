namespace Utility
{
    /// <summary>
    /// Fixed names of the FenraraOutdoor feature group; each value key reads as its own member name.
    /// </summary>
    public class FenraraOutdoorFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "FenraraOutdoor"; }
        }

        public string LongName
        {
            get { return "FenraraOutdoor"; }
        }

        public string ShortName
        {
            get { return "FenraraOutdoor"; }
        }

        public string SelectedResistance
        {
            get { return "SelectedResistance"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
