namespace Utility
{
    /// <summary>
    /// Fixed names of the LampSelection feature group; each value key reads as its own member name.
    /// </summary>
    public class LampSelectionFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "LampSelection"; }
        }

        public string LongName
        {
            get { return "LampSelection"; }
        }

        public string ShortName
        {
            get { return "LampSelection"; }
        }

        public string SelectedLamp
        {
            get { return "SelectedLamp"; }
        }

        public string AvailableLamps
        {
            get { return "AvailableLamps"; }
        }
    }
}
