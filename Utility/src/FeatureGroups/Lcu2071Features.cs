namespace Utility
{
    /// <summary>
    /// Fixed names of the Lcu2071 feature group; each value key reads as its own member name.
    /// </summary>
    public class Lcu2071Features : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Lcu2071"; }
        }

        public string LongName
        {
            get { return "Lcu2071"; }
        }

        public string ShortName
        {
            get { return "Lcu2071"; }
        }

        public string SceneValues
        {
            get { return "SceneValues"; }
        }

        public string RedSceneSettings
        {
            get { return "RedSceneSettings"; }
        }

        public string PurpleSceneSettings
        {
            get { return "PurpleSceneSettings"; }
        }

        public string GreenSceneSettings
        {
            get { return "GreenSceneSettings"; }
        }

        public string YellowSceneSettings
        {
            get { return "YellowSceneSettings"; }
        }
    }
}
