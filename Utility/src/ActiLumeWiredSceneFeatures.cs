/*
 * Gives constant string keys for a wired scene feature: an identifier, values, long and short
 * names, and per-group dim behavior and dim level. Each getter returns one fixed literal and the
 * class keeps no state.
 */
using Utility;

namespace Utility
{
    public class ActiLumeWiredSceneFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "26181"; }
        }

        public string Values
        {
            get { return "26226"; }
        }

        public string LongName
        {
            get { return "26235"; }
        }

        public string ShortName
        {
            get { return "26216"; }
        }

        public string GroupDimBehavior
        {
            get { return "26270"; }
        }

        public string GroupDimLevel
        {
            get { return "26253"; }
        }
    }
}
