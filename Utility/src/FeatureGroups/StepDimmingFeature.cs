namespace Utility
{
    /// <summary>
    /// Fixed names of the StepDimming feature group; each value key reads as its own member name.
    /// </summary>
    public class StepDimmingFeature : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "StepDimming"; }
        }

        public string LongName
        {
            get { return "StepDimming"; }
        }

        public string ShortName
        {
            get { return "StepDimming"; }
        }

        public string TriLevelLine2ActiveDimLevel
        {
            get { return "TriLevelLine2ActiveDimLevel"; }
        }

        public string TriLevelLine1ActiveDimLevel
        {
            get { return "TriLevelLine1ActiveDimLevel"; }
        }

        public string Mode
        {
            get { return "Mode"; }
        }

        public string BiLevelActiveDimLevel
        {
            get { return "BiLevelActiveDimLevel"; }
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
