/*
 * Supplies constant string keys for a burn-in feature: the current level and time, an enable flag,
 * and default values for level and time, plus long and short names. Every property returns a fixed
 * literal and the class holds no state.
 */
using Utility;

namespace Utility
{
    public class BurnInFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "24565"; }
        }

        public string BurnInLevel
        {
            get { return "24574"; }
        }

        public string BurnInTime
        {
            get { return "24610"; }
        }

        public string BurnInEnabled
        {
            get { return "24599"; }
        }

        public string DefaultBurnInLevel
        {
            get { return "24601"; }
        }

        public string DefaultBurnInTime
        {
            get { return "24630"; }
        }

        public string LongName
        {
            get { return "24676"; }
        }

        public string ShortName
        {
            get { return "24663"; }
        }
    }
}
