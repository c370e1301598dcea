namespace Utility
{
    /// <summary>
    /// Fixed names of the DynadimLed feature group; each value key reads as its own member name.
    /// </summary>
    public class DynadimLedFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DynadimLed"; }
        }

        public string LongName
        {
            get { return "DynadimLed"; }
        }

        public string ShortName
        {
            get { return "DynadimLed"; }
        }

        public string Override
        {
            get { return "Override"; }
        }

        public string Scenes
        {
            get { return "Scenes"; }
        }

        public string TimeBased
        {
            get { return "TimeBased"; }
        }

        public string MidnightLine
        {
            get { return "MidnightLine"; }
        }

        public string MinDimLevel
        {
            get { return "MinDimLevel"; }
        }

        /// <summary>
        /// Identifiers of the scripts this feature group runs.
        /// </summary>
        public ScriptIds Script
        {
            get { return new ScriptIds(); }
        }

        public class ScriptIds
        {
            public string DimControlScriptId
            {
                get { return "DimControlScriptId"; }
            }
        }
    }
}
