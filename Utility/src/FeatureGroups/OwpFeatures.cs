namespace Utility
{
    /// <summary>
    /// Fixed names of the Owp feature group; each value key reads as its own member name.
    /// </summary>
    public class OwpFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Owp"; }
        }

        public string LongName
        {
            get { return "Owp"; }
        }

        public string ShortName
        {
            get { return "Owp"; }
        }

        public string EnabledFeatures
        {
            get { return "EnabledFeatures"; }
        }

        public string Password
        {
            get { return "Password"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }
    }
}
