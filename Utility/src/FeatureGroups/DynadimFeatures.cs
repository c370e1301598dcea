namespace Utility
{
    /// <summary>
    /// Fixed names of the Dynadim feature group; each value key reads as its own member name.
    /// </summary>
    public class DynadimFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Dynadim"; }
        }

        public string LongName
        {
            get { return "Dynadim"; }
        }

        public string ShortName
        {
            get { return "Dynadim"; }
        }

        public string Scenes
        {
            get { return "Scenes"; }
        }

        public string Override
        {
            get { return "Override"; }
        }

        public string Enabled
        {
            get { return "Enabled"; }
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

        public string NumberOfScenes
        {
            get { return "NumberOfScenes"; }
        }

        public string FriendlyName
        {
            get { return "FriendlyName"; }
        }

        public string ScheduleCctPower
        {
            get { return "ScheduleCctPower"; }
        }

        public string Scenes_Component_Minute
        {
            get { return "Scenes_Component_Minute"; }
        }

        public string Scenes_Component_Hour
        {
            get { return "Scenes_Component_Hour"; }
        }

        public string Scenes_Component_Fade
        {
            get { return "Scenes_Component_Fade"; }
        }

        public string Scenes_Component_DimLevel
        {
            get { return "Scenes_Component_DimLevel"; }
        }

        public string Scene_Minute
        {
            get { return "Scene_Minute"; }
        }

        public string Scene_Hour
        {
            get { return "Scene_Hour"; }
        }

        public string Scene_Fade
        {
            get { return "Scene_Fade"; }
        }

        public string Scene_DimLevel
        {
            get { return "Scene_DimLevel"; }
        }

        public string LightLevel
        {
            get { return "LightLevel"; }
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
            public string SceneScriptId
            {
                get { return "SceneScriptId"; }
            }

            public string ColorTempScriptId
            {
                get { return "ColorTempScriptId"; }
            }

            public string FadeControlScriptId
            {
                get { return "FadeControlScriptId"; }
            }

            public string ScheduleScriptId
            {
                get { return "ScheduleScriptId"; }
            }
        }
    }
}
