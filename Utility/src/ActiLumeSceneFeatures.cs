/*
 * Supplies constant string keys for a scene feature, covering per-group dim level, daylight enable
 * and daylight override, plus a reset key. Each property returns a fixed literal and the class
 * keeps no state.
 */
using Utility;

namespace Utility
{
    public class ActiLumeSceneFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "24944"; }
        }

        public string Values
        {
            get { return "25550"; }
        }

        public string LongName
        {
            get { return "25559"; }
        }

        public string ShortName
        {
            get { return "25540"; }
        }

        public string GroupDimLevel
        {
            get { return "25334"; }
        }

        public string GroupEnableDaylight
        {
            get { return "25304"; }
        }

        public string GroupOverrideDaylight
        {
            get { return "25364"; }
        }

        public string Reset
        {
            get { return "25390"; }
        }
    }
}
