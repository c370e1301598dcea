namespace Utility
{
    /// <summary>
    /// Fixed names of the CodedMains feature group; each value key reads as its own member name.
    /// </summary>
    public class CodedMainsFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "CodedMains"; }
        }

        public string LongName
        {
            get { return "CodedMains"; }
        }

        public string ShortName
        {
            get { return "CodedMains"; }
        }

        public string FadeTime
        {
            get { return "FadeTime"; }
        }

        public string PowerOnLevel
        {
            get { return "PowerOnLevel"; }
        }

        public string FastFadeTime
        {
            get { return "FastFadeTime"; }
        }

        public string FallbackDetectionTime
        {
            get { return "FallbackDetectionTime"; }
        }

        public string Scene9
        {
            get { return "Scene9"; }
        }

        public string Scene8
        {
            get { return "Scene8"; }
        }

        public string Scene7
        {
            get { return "Scene7"; }
        }

        public string Scene6
        {
            get { return "Scene6"; }
        }

        public string Scene5
        {
            get { return "Scene5"; }
        }

        public string Scene4
        {
            get { return "Scene4"; }
        }

        public string Scene3
        {
            get { return "Scene3"; }
        }

        public string Scene2
        {
            get { return "Scene2"; }
        }

        public string Scene12
        {
            get { return "Scene12"; }
        }

        public string Scene11
        {
            get { return "Scene11"; }
        }

        public string Scene10
        {
            get { return "Scene10"; }
        }

        public string Scene1
        {
            get { return "Scene1"; }
        }

        public string Scene0
        {
            get { return "Scene0"; }
        }

        public string Override
        {
            get { return "Override"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string HasOverride
        {
            get { return "HasOverride"; }
        }
    }
}
