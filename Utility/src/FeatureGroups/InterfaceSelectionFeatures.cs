namespace Utility
{
    /// <summary>
    /// Fixed names of the InterfaceSelection feature group; each value key reads as its own member name.
    /// </summary>
    public class InterfaceSelectionFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "InterfaceSelection"; }
        }

        public string LongName
        {
            get { return "InterfaceSelection"; }
        }

        public string ShortName
        {
            get { return "InterfaceSelection"; }
        }

        public string SelectedInterface
        {
            get { return "SelectedInterface"; }
        }

        public string DaliDimmingCurve
        {
            get { return "DaliDimmingCurve"; }
        }
    }
}
