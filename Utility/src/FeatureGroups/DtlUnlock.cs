namespace Utility
{
    /// <summary>
    /// Fixed names of the DtlUnlock feature group; each value key reads as its own member name.
    /// </summary>
    public class DtlUnlock : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "DtlUnlock"; }
        }

        public string LongName
        {
            get { return "DtlUnlock"; }
        }

        public string ShortName
        {
            get { return "DtlUnlock"; }
        }

        public string UnlockCommand
        {
            get { return "UnlockCommand"; }
        }

        public string LockStatus
        {
            get { return "LockStatus"; }
        }
    }
}
