/*
 * Exposes a fixed set of string keys for one feature. Each get-only property returns the same
 * literal on every call and the class holds no state, so any number of instances can be created
 * and read in any order. It inherits the empty OwpExtendedShortName default from BaseFeatures and
 * can be used wherever IFeatures is expected.
 */
using Utility;

namespace Utility
{
    public class ActiLumeGarraNixeneralFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "25384"; }
        }

        public string Values
        {
            get { return "25376"; }
        }

        public string LongName
        {
            get { return "25417"; }
        }

        public string ShortName
        {
            get { return "25400"; }
        }

        public string Region
        {
            get { return "25408"; }
        }

        public string Mode
        {
            get { return "25193"; }
        }

        public string CalibratedSetpoint
        {
            get { return "25204"; }
        }

        public string IrChannel
        {
            get { return "25185"; }
        }

        public string BurnIn
        {
            get { return "25223"; }
        }

        public string SetpointCorrectionFactor
        {
            get { return "25209"; }
        }

        public string OccupancyModeOverride
        {
            get { return "25264"; }
        }
    }
}
