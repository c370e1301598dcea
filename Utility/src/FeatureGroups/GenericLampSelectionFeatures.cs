namespace Utility
{
    /// <summary>
    /// Fixed names of the GenericLampSelection feature group; each value key reads as its own member name.
    /// </summary>
    public class GenericLampSelectionFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "GenericLampSelection"; }
        }

        public string LongName
        {
            get { return "GenericLampSelection"; }
        }

        public string ShortName
        {
            get { return "GenericLampSelection"; }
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
