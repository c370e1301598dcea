namespace Utility
{
    /// <summary>
    /// Fixed names of the Lcu2070 feature group; each value key reads as its own member name.
    /// </summary>
    public class Lcu2070Features : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Lcu2070"; }
        }

        public string LongName
        {
            get { return "Lcu2070"; }
        }

        public string ShortName
        {
            get { return "Lcu2070"; }
        }

        public string GroupValues
        {
            get { return "GroupValues"; }
        }

        public string RedGroupSettings
        {
            get { return "RedGroupSettings"; }
        }

        public string PurpleGroupSettings
        {
            get { return "PurpleGroupSettings"; }
        }

        public string GreenGroupSettings
        {
            get { return "GreenGroupSettings"; }
        }

        public string YellowGroupSettings
        {
            get { return "YellowGroupSettings"; }
        }
    }
}
