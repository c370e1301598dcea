namespace Utility
{
    /// <summary>
    /// Fixed names of the CodedMainsReceiver feature group; each value key reads as its own member name.
    /// </summary>
    public class CodedMainsReceiverFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "CodedMainsReceiver"; }
        }

        public string LongName
        {
            get { return "CodedMainsReceiver"; }
        }

        public string ShortName
        {
            get { return "CodedMainsReceiver"; }
        }

        public string ControlOutput
        {
            get { return "ControlOutput"; }
        }
    }
}
