namespace Utility
{
    /// <summary>
    /// Fixed names of the ResetModulesValuesCommand feature group; each value key reads as its own member name.
    /// </summary>
    public class ResetModulesValuesCommandFeature : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "ResetModulesValuesCommand"; }
        }

        public string LongName
        {
            get { return "ResetModulesValuesCommand"; }
        }

        public string ShortName
        {
            get { return "ResetModulesValuesCommand"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string SetLampUpTime
        {
            get { return "SetLampUpTime"; }
        }

        public string ResetEnabled
        {
            get { return "ResetEnabled"; }
        }
    }
}
