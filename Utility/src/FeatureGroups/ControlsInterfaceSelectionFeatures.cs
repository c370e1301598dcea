namespace Utility
{
    /// <summary>
    /// Fixed names of the ControlsInterfaceSelection feature group; each value key reads as its own member name.
    /// </summary>
    public class ControlsInterfaceSelectionFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "ControlsInterfaceSelection"; }
        }

        public string LongName
        {
            get { return "ControlsInterfaceSelection"; }
        }

        public string ShortName
        {
            get { return "ControlsInterfaceSelection"; }
        }

        public string SelectedInterface
        {
            get { return "SelectedInterface"; }
        }

        public string OverrideInterfaces
        {
            get { return "OverrideInterfaces"; }
        }

        public string Values
        {
            get { return "Values"; }
        }
    }
}
