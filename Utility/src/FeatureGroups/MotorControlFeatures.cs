namespace Utility
{
    /// <summary>
    /// Fixed names of the MotorControl feature group; each value key reads as its own member name.
    /// </summary>
    public class MotorControlFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "MotorControl"; }
        }

        public string LongName
        {
            get { return "MotorControl"; }
        }

        public string ShortName
        {
            get { return "MotorControl"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
