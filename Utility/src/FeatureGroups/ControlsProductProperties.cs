namespace Utility
{
    /// <summary>
    /// Fixed names of the ControlsIndoorProp feature group; each value key reads as its own member name.
    /// </summary>
    public class ControlsProductProperties : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "ControlsIndoorProp"; }
        }

        public string LongName
        {
            get { return "ControlsIndoorProp"; }
        }

        public string ShortName
        {
            get { return "ControlsIndoorProp"; }
        }
    }
}
