namespace Utility
{
    /// <summary>
    /// Fixed names of the CorridorMode feature group; each value key reads as its own member name.
    /// </summary>
    public class CorridorModeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "CorridorMode"; }
        }

        public string LongName
        {
            get { return "CorridorMode"; }
        }

        public string ShortName
        {
            get { return "CorridorMode"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string FadeDelayTime
        {
            get { return "FadeDelayTime"; }
        }

        public string ActivationTime
        {
            get { return "ActivationTime"; }
        }

        public string ProlongTime
        {
            get { return "ProlongTime"; }
        }

        public string NormalLevel
        {
            get { return "NormalLevel"; }
        }

        public string FadeTime
        {
            get { return "FadeTime"; }
        }

        public string BackgroundLevel
        {
            get { return "BackgroundLevel"; }
        }

        public string MinimumProlongTime
        {
            get { return "MinimumProlongTime"; }
        }

        public string MinimumFadeTime
        {
            get { return "MinimumFadeTime"; }
        }

        public string MinimumActivationTime
        {
            get { return "MinimumActivationTime"; }
        }

        // No file gives the corridor time limits: each is the full range of the byte the script
        // writes.
        public int MaximumFadeTime
        {
            get { return 255; }
        }

        public int MaximumProlongTime
        {
            get { return 255; }
        }

        public int MaximumActivationTime
        {
            get { return 255; }
        }
    }
}
