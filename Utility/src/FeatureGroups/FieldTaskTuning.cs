namespace Utility
{
    /// <summary>
    /// Fixed names of the FieldTaskTuning feature group; each value key reads as its own member name.
    /// </summary>
    public class FieldTaskTuning : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "FieldTaskTuning"; }
        }

        public string LongName
        {
            get { return "FieldTaskTuning"; }
        }

        public string ShortName
        {
            get { return "FieldTaskTuning"; }
        }
    }
}
