namespace Utility
{
    /// <summary>
    /// Fixed names of the EcoFactoryLink feature group; each value key reads as its own member name.
    /// </summary>
    public class EcoFactoryLinkFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "EcoFactoryLink"; }
        }

        public string LongName
        {
            get { return "EcoFactoryLink"; }
        }

        public string ShortName
        {
            get { return "EcoFactoryLink"; }
        }

        public string LuminaireVersion
        {
            get { return "LuminaireVersion"; }
        }

        public string Luminaire
        {
            get { return "Luminaire"; }
        }
    }
}
